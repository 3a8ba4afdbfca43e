/*
 * Describes one sprite atlas: its elements, how to order them, and a bundle object whose prefab
 * holds the runtime sprite array. RuntimeScript loads that prefab on first use and caches its
 * SpritePackerAtlasBehaviour; the indexer and each element's Sprite read from its Sprites. Order
 * sorts Elements and writes each one's position into ArrayIndex. Initalize points every element
 * back at this atlas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpritePackerManagement
{
    [Serializable]
    public class SpritePackerAtlas
    {
        public string Name;

        public ElementOrderTypeEnum OrderType;
        public RuntimeLoadTypeEnum RuntimeLoadType;

        public enum ElementOrderTypeEnum
        {
            Path,
            Name,
            GUID
        }

        public enum RuntimeLoadTypeEnum
        {
            Default,
            DontDestroyOnLoad
        }

        /// <summary>
        /// Not serialized, so the cached behaviour is never saved with the data and is looked up
        /// again after loading.
        /// </summary>
        [NonSerialized]
        SpritePackerAtlasBehaviour m_RuntimeScript;

        internal SpritePackerAtlasBehaviour RuntimeScript
        {
            get
            {
                if(m_RuntimeScript == null)
                {
                    // If the prefab has no such component the field stays null and the load runs
                    // again on the next access.
                    m_RuntimeScript = BundleObject.LoadAsset<GameObject>().GetComponent<SpritePackerAtlasBehaviour>();
                }
                return m_RuntimeScript;
            }
        }

        public GameObject PrefabObject;

        public RalroRoBundleObject BundleObject;

        public List<SpritePackerAtlasElement> Elements = new List<SpritePackerAtlasElement>();

        internal void Initalize()
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                Elements[i].Atlas = this;
            }
        }

        public void Preload()
        {
            // Reading RuntimeScript forces the bundle load; the result is discarded.
            bool is_load = RuntimeScript != null;
        }
        

        public Sprite this[int index]
        {
            get
            {
                return RuntimeScript.Sprites[index];
            }
        }

        public void Order()
        {
            switch (OrderType)
            {
                case ElementOrderTypeEnum.Path:
                    OrderByPath();
                    break;
                case ElementOrderTypeEnum.Name:
                    OrderByName();
                    break;
                case ElementOrderTypeEnum.GUID:
                    OrderByGUID();
                    break;
                // An OrderType outside the enum sorts nothing, but indices are still renumbered
                // below.
                default:
                    break;
            }

            // Renumbered after every sort, so ArrayIndex always equals the element's position in
            // Elements.
            for (int i = 0; i < Elements.Count; i++)
            {
                Elements[i].ArrayIndex = i;
            }
        }

        void OrderByPath()
        {
            // A null Path throws during the sort.
            Elements.Sort((a, b) => a.Path.CompareTo(b.Path));
        }

        void OrderByGUID()
        {
            Elements.Sort((a, b) =>
            {
                int guidcompare = a.GUID.CompareTo(b.GUID);
                // Elements sharing a GUID are ordered by LocalIdentifier.
                return guidcompare == 0 ? a.LocalIdentifier.CompareTo(b.LocalIdentifier) : guidcompare;
            });
        }

        void OrderByName()
        {
            Elements.Sort((a, b) =>
            {
                // Shorter names come first, then names compare as text: "b" before "aa", and "a2"
                // before "a10".
                int namearray = a.Name.Length.CompareTo(b.Name.Length);
                return namearray == 0 ? a.Name.CompareTo(b.Name) : namearray;
            });
        }
    }
}
