/*
 * Reads and builds one manifest entry table holding a load type, a path string, an optional nested
 * sprite table and a texture load type. Scalar getters fall back to fixed defaults when a field is
 * absent, and reference getters return null. Writers create the path string and the sprite table
 * first, then open the table with four slots and add the fields.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class RalroRoBundleManifestEntry : Table {
  public RalroRoBundleManifestEntry() { }
  public static RalroRoBundleManifestEntry GetRootAsRalroRoBundleManifestEntry(ByteBuffer _bb) { return GetRootAsRalroRoBundleManifestEntry(_bb, new RalroRoBundleManifestEntry()); }
  public static RalroRoBundleManifestEntry GetRootAsRalroRoBundleManifestEntry(ByteBuffer _bb, RalroRoBundleManifestEntry obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public RalroRoBundleManifestEntry __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// A missing field reads as Resources; the stored byte is cast straight to the enum, so an
  /// unknown value comes back as an unnamed enum value rather than an error.
  /// </summary>
  public RalroRoBundleLoadType LoadTypeInternal { get { int o = __offset(4); return o != 0 ? (RalroRoBundleLoadType)bb.GetSbyte(o + bb_pos) : RalroRoBundleLoadType.Resources; } }
  public string Path { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  public RalroRoBundleManifestSpriteEntry Sprite { get { return GetSprite(new RalroRoBundleManifestSpriteEntry()); } }
  /// <summary>
  /// The sprite field holds an offset relative to its own slot, which __indirect turns into the
  /// absolute position of the nested table.
  /// </summary>
  public RalroRoBundleManifestSpriteEntry GetSprite(RalroRoBundleManifestSpriteEntry obj) { int o = __offset(8); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public TextureLoadType TextureLoadTypeInternal { get { int o = __offset(10); return o != 0 ? (TextureLoadType)bb.GetSbyte(o + bb_pos) : TextureLoadType.Texture; } }

  public static Offset<RalroRoBundleManifestEntry> CreateRalroRoBundleManifestEntry(FlatBufferBuilder builder,
      RalroRoBundleLoadType LoadTypeInternal = RalroRoBundleLoadType.Resources,
      StringOffset Path = default(StringOffset),
      Offset<RalroRoBundleManifestSpriteEntry> Sprite = default(Offset<RalroRoBundleManifestSpriteEntry>),
      TextureLoadType TextureLoadTypeInternal = TextureLoadType.Texture) {
    // Fields go in by size, 4-byte offsets before 1-byte values, which keeps alignment padding
    // small; the call order does not change which slot each value lands in.
    builder.StartObject(4);
    RalroRoBundleManifestEntry.AddSprite(builder, Sprite);
    RalroRoBundleManifestEntry.AddPath(builder, Path);
    RalroRoBundleManifestEntry.AddTextureLoadTypeInternal(builder, TextureLoadTypeInternal);
    RalroRoBundleManifestEntry.AddLoadTypeInternal(builder, LoadTypeInternal);
    return RalroRoBundleManifestEntry.EndRalroRoBundleManifestEntry(builder);
  }

  public static void StartRalroRoBundleManifestEntry(FlatBufferBuilder builder) { builder.StartObject(4); }
  /// <summary>
  /// A value whose sbyte is 0 matches the default passed here and is not written, and readers then
  /// see the getter's default instead.
  /// </summary>
  public static void AddLoadTypeInternal(FlatBufferBuilder builder, RalroRoBundleLoadType LoadTypeInternal) { builder.AddSbyte(0, (sbyte)LoadTypeInternal, 0); }
  public static void AddPath(FlatBufferBuilder builder, StringOffset PathOffset) { builder.AddOffset(1, PathOffset.Value, 0); }
  public static void AddSprite(FlatBufferBuilder builder, Offset<RalroRoBundleManifestSpriteEntry> SpriteOffset) { builder.AddOffset(2, SpriteOffset.Value, 0); }
  public static void AddTextureLoadTypeInternal(FlatBufferBuilder builder, TextureLoadType TextureLoadTypeInternal) { builder.AddSbyte(3, (sbyte)TextureLoadTypeInternal, 0); }
  public static Offset<RalroRoBundleManifestEntry> EndRalroRoBundleManifestEntry(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<RalroRoBundleManifestEntry>(o);
  }
};


}
