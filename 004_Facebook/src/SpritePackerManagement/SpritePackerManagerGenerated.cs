using UnityEngine;

namespace SpritePackerManagement
{
    /// <summary>
    /// Generated sprite table of the atlases. No atlas is packed here, so every sprite is null.
    /// </summary>
    public static class SpritePackerManagerGenerated
    {
        public static Sprite atlas_common_sprite_smith_arrows;
        public static Sprite atlas_common_sprite_smith_message_normal_small;
        public static Sprite atlas_common_sprite_healing_potion;
    }
}
