/*
 * Points at one sprite in an atlas by atlas index and array index, and gives it a key built from
 * GUID and local identifier. Sprite wires the atlas back-reference on demand before reading from
 * the atlas's runtime array.
 */
using System;
using UnityEngine;

namespace SpritePackerManagement
{
    [Serializable]
    public class SpritePackerAtlasElement : EditorFileReference
    {
        [NonSerialized]
        internal SpritePackerAtlas Atlas;
        
        public int AtlasIndex;
        public int ArrayIndex;

        [NonSerialized]
        string key;
        public string Key
        {
            get
            {
                // In the editor the key is rebuilt on every read; elsewhere it is computed once
                // and kept in the non-serialized field.
                if (Application.isEditor)
                {
                    return GUID + LocalIdentifier.ToStringFast();
                }

                if(string.IsNullOrEmpty(key))
                {
                    key = GUID + LocalIdentifier.ToStringFast();
                }

                return key;
            }
        }

        public Sprite Sprite {
            get
            {
                if (Atlas == null)
                {
                    // InitalizeAtlas sets Atlas on every element in that atlas's list, which is
                    // how this element's reference gets filled.
                    SpritePackerManagement.SpritePackerManager.InitalizeAtlas(AtlasIndex);
                }
                return Atlas.RuntimeScript.Sprites[ArrayIndex];
            }
        }
    }
}
