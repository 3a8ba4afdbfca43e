/*
 * Reads and builds a sprite settings table whose rectangle, pivot and border are fixed-size
 * structs stored inline, beside a float, an unsigned and a signed integer. There is no one-call
 * creator: a writer calls Start, then for each struct creates it and adds it at once, because
 * AddStruct needs the struct at the builder's current offset, then adds the scalars and calls End.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class RalroRoBundleManifestSpriteEntry : Table {
  public RalroRoBundleManifestSpriteEntry() { }
  public static RalroRoBundleManifestSpriteEntry GetRootAsRalroRoBundleManifestSpriteEntry(ByteBuffer _bb) { return GetRootAsRalroRoBundleManifestSpriteEntry(_bb, new RalroRoBundleManifestSpriteEntry()); }
  public static RalroRoBundleManifestSpriteEntry GetRootAsRalroRoBundleManifestSpriteEntry(ByteBuffer _bb, RalroRoBundleManifestSpriteEntry obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public RalroRoBundleManifestSpriteEntry __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Each property call allocates a new wrapper; GetRect with a reused object avoids that, and both
  /// return null when the field is absent.
  /// </summary>
  public Rect Rect { get { return GetRect(new Rect()); } }
  /// <summary>
  /// An inline struct needs no __indirect, unlike a nested table: its data starts at the field's
  /// own position.
  /// </summary>
  public Rect GetRect(Rect obj) { int o = __offset(4); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public Vector2 Pivot { get { return GetPivot(new Vector2()); } }
  public Vector2 GetPivot(Vector2 obj) { int o = __offset(6); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public float PixelsPerUnit { get { int o = __offset(8); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0; } }
  public uint Extrude { get { int o = __offset(10); return o != 0 ? bb.GetUint(o + bb_pos) : (uint)0; } }
  public int MeshTypeInternal { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public Vector4 Border { get { return GetBorder(new Vector4()); } }
  public Vector4 GetBorder(Vector4 obj) { int o = __offset(14); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }

  public static void StartRalroRoBundleManifestSpriteEntry(FlatBufferBuilder builder) { builder.StartObject(6); }
  public static void AddRect(FlatBufferBuilder builder, Offset<Rect> rectOffset) { builder.AddStruct(0, rectOffset.Value, 0); }
  public static void AddPivot(FlatBufferBuilder builder, Offset<Vector2> pivotOffset) { builder.AddStruct(1, pivotOffset.Value, 0); }
  /// <summary>
  /// A PixelsPerUnit of 0 equals the default and is skipped, so it reads back as 0 either way.
  /// </summary>
  public static void AddPixelsPerUnit(FlatBufferBuilder builder, float pixelsPerUnit) { builder.AddFloat(2, pixelsPerUnit, 0); }
  public static void AddExtrude(FlatBufferBuilder builder, uint extrude) { builder.AddUint(3, extrude, 0); }
  public static void AddMeshTypeInternal(FlatBufferBuilder builder, int meshTypeInternal) { builder.AddInt(4, meshTypeInternal, 0); }
  public static void AddBorder(FlatBufferBuilder builder, Offset<Vector4> borderOffset) { builder.AddStruct(5, borderOffset.Value, 0); }
  public static Offset<RalroRoBundleManifestSpriteEntry> EndRalroRoBundleManifestSpriteEntry(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<RalroRoBundleManifestSpriteEntry>(o);
  }
};


}
