/*
 * Keeps the list of atlases and resolves sprite references to sprites. Each element is keyed by
 * GUID plus local identifier; a static map from key to element is built once from Instance's
 * atlases on first lookup, and ResolveSpriteGUID goes through it to the element's Sprite. The
 * other members list, check or remove elements by the same key, or set up one atlas by index.
 */
using RalroRo;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace SpritePackerManagement
{
	public class SpritePackerManager : ScriptableObjectBase<SpritePackerManager>, IGUIDResolver
    {
        public List<SpritePackerAtlas> Atlases = new List<SpritePackerAtlas>();

		public static string CreateKeyFromReference(EditorFileReference reference) {
			// Lookups rely on this string equalling the element's Key, which builds the identifier
			// text with ToStringFast instead.
			return reference.GUID + reference.LocalIdentifier;
		}

		/// <summary>
		/// Builds a fresh list of plain references on every read.
		/// </summary>
		public List<RalroRoBaseRef> GetAllObject {
			get {
				var result = new List<RalroRoBaseRef>();
				for (int i = 0, len = Atlases.Count; i < len; i++) {
					for(int j =0, jlen = Atlases[i].Elements.Count; j < jlen; j++) {
						var item = Atlases[i].Elements[j];
						result.Add(new RalroRoBaseRef(){
							GUID = item.GUID,
							Path = item.Path,
							LocalIdentifier = item.LocalIdentifier
						});
					}
				}
				return result;
			}
		}


        public void RemoveGUID(EditorFileReference reference) {
            foreach (var a in Atlases) {
                // The reference key is rebuilt for each element compared.
                a.Elements.RemoveAll(p => p.Key == CreateKeyFromReference(reference));
            }
        }

        public bool IsValidGUID(UnityEngine.Object o, EditorFileReference reference)
        {
            // Linear scan over every element of every atlas; the error is logged against o only
            // when o is given.
            if (!Atlases.Any(p => p.Elements.Any(s => s.Key == CreateKeyFromReference(reference))))
            {
                if (o != null)
                {
                    Debug.LogError(o.name + " is not in any atlas!", o);
                }
                return false;
            }
            return true;
        }

        
        public Sprite ResolveSpriteGUID(EditorFileReference reference)
        {
            // An empty GUID returns null without logging.
            if (string.IsNullOrEmpty(reference.GUID)) return null;

			if (GUIDMap.TryGetValue(CreateKeyFromReference(reference), out SpritePackerAtlasElement value)) {
                return value.Sprite;
            }

			Debug.LogError("Atlas Manager cant find guid: " + CreateKeyFromReference(reference));
            return null;
        }

        public void Save()
        {
            SaveEditorAsset();
        }
        
        public static void SaveEditorAsset()
        {
        }
        
		public static void InitalizeAtlas(int index)
        {
            // Throws when index is outside Atlases.
            Instance.Atlases[index].Initalize();
        }


        /// <summary>
        /// Built once and never refreshed, so elements added or removed later, such as by
        /// RemoveGUID, are not seen here.
        /// </summary>
        static Dictionary<string, SpritePackerAtlasElement> s_GUIDMap;
        static Dictionary<string, SpritePackerAtlasElement> GUIDMap
        {
            get
            {
                if(s_GUIDMap == null)
                {
                    s_GUIDMap = new Dictionary<string, SpritePackerAtlasElement>();
                    var atlases = Instance.Atlases;
                    for (int i = 0, len = atlases.Count; i < len; i++)
                    {
                        for (int j = 0, jlen = atlases[i].Elements.Count; j < jlen; j++)
                        {
                            // Add throws if two elements in any atlases share a key.
                            s_GUIDMap.Add(atlases[i].Elements[j].Key, atlases[i].Elements[j]);
                        }
                    }
                }
                return s_GUIDMap;
            }
        }
    }
}
