using System;
using ProtoBuf;
using SpritePackerManagement;

/// <summary>
/// A reference to an asset that the app-global resolver turns into the asset at runtime.
/// </summary>
[Serializable][ProtoContract]
[ProtoInclude(2, typeof(RalroRoSpriteRef))]
public class RalroRoBaseRef : EditorFileReference
{
    [ProtoMember(1)] public string ResolverGUID;

    private static IGUIDResolver s_Resolver;

    /// <summary>
    /// The sprite packer's manager unless another resolver is set; the dummy one if there is none.
    /// </summary>
    public static IGUIDResolver Resolver
    {
        get
        {
            if (s_Resolver == null)
            {
                s_Resolver = SpritePackerManager.Instance;
                if (s_Resolver == null)
                {
                    s_Resolver = new DummyResolver();
                }
            }
            return s_Resolver;
        }
    }

    public virtual bool IsEmpty
    {
        get { return string.IsNullOrEmpty(GUID); }
    }
}
