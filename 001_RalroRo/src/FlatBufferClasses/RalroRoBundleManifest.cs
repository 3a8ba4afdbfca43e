/*
 * Reads and builds a FlatBuffers table that maps string keys to entry tables through two parallel
 * vectors, so the key at index j belongs with the value at index j. Readers wrap a ByteBuffer at
 * the root offset and follow offsets only when a field is asked for. Writers build the key
 * strings, the entry tables and both vectors first, then open the table, add the two vector
 * offsets and finish the buffer with its file identifier.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class RalroRoBundleManifest : Table {
  public RalroRoBundleManifest() { }
  public static RalroRoBundleManifest GetRootAsRalroRoBundleManifest(ByteBuffer _bb) { return GetRootAsRalroRoBundleManifest(_bb, new RalroRoBundleManifest()); }
  /// <summary>
  /// The four bytes at the buffer's Position hold an unsigned offset to the root table, so the
  /// table starts at that value plus Position; passing obj lets a caller reuse one wrapper instead
  /// of allocating a new one.
  /// </summary>
  public static RalroRoBundleManifest GetRootAsRalroRoBundleManifest(ByteBuffer _bb, RalroRoBundleManifest obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  /// <summary>
  /// Compares the four identifier bytes that FinishRalroRoBundleManifestBuffer writes after the root
  /// offset.
  /// </summary>
  public static bool RalroRoBundleManifestBufferHasIdentifier(ByteBuffer _bb) { return Table.__has_identifier(_bb, "WHAT"); }
  public RalroRoBundleManifest __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// __offset(4) is the vtable slot of field 0 and returns 0 when the field was never written,
  /// giving null here and a length of 0 below; each vector element is a 4-byte offset, hence j * 4,
  /// and j is not range-checked.
  /// </summary>
  public string GetEntriesKeys(int j) { int o = __offset(4); return o != 0 ? __string(__vector(o) + j * 4) : null; }
  public int EntriesKeysLength { get { int o = __offset(4); return o != 0 ? __vector_len(o) : 0; } }
  public RalroRoBundleManifestEntry GetEntriesValues(int j) { return GetEntriesValues(new RalroRoBundleManifestEntry(), j); }
  /// <summary>
  /// Each value element is an offset relative to its own slot, which __indirect turns into the
  /// absolute position of the entry table.
  /// </summary>
  public RalroRoBundleManifestEntry GetEntriesValues(RalroRoBundleManifestEntry obj, int j) { int o = __offset(6); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int EntriesValuesLength { get { int o = __offset(6); return o != 0 ? __vector_len(o) : 0; } }

  /// <summary>
  /// Both vectors must be finished before this call, because StartObject opens the table and no
  /// other object may be built until EndObject closes it; a default VectorOffset of 0 equals the
  /// field default and is left out.
  /// </summary>
  public static Offset<RalroRoBundleManifest> CreateRalroRoBundleManifest(FlatBufferBuilder builder,
      VectorOffset EntriesKeys = default(VectorOffset),
      VectorOffset EntriesValues = default(VectorOffset)) {
    builder.StartObject(2);
    RalroRoBundleManifest.AddEntriesValues(builder, EntriesValues);
    RalroRoBundleManifest.AddEntriesKeys(builder, EntriesKeys);
    return RalroRoBundleManifest.EndRalroRoBundleManifest(builder);
  }

  public static void StartRalroRoBundleManifest(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddEntriesKeys(FlatBufferBuilder builder, VectorOffset EntriesKeysOffset) { builder.AddOffset(0, EntriesKeysOffset.Value, 0); }
  /// <summary>
  /// The builder writes from the end of the buffer toward the front, so elements are added last to
  /// first, which leaves data[0] at index 0.
  /// </summary>
  public static VectorOffset CreateEntriesKeysVector(FlatBufferBuilder builder, StringOffset[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartEntriesKeysVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddEntriesValues(FlatBufferBuilder builder, VectorOffset EntriesValuesOffset) { builder.AddOffset(1, EntriesValuesOffset.Value, 0); }
  public static VectorOffset CreateEntriesValuesVector(FlatBufferBuilder builder, Offset<RalroRoBundleManifestEntry>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartEntriesValuesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<RalroRoBundleManifest> EndRalroRoBundleManifest(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<RalroRoBundleManifest>(o);
  }
  /// <summary>
  /// Writes the root offset and the identifier that RalroRoBundleManifestBufferHasIdentifier checks.
  /// </summary>
  public static void FinishRalroRoBundleManifestBuffer(FlatBufferBuilder builder, Offset<RalroRoBundleManifest> offset) { builder.Finish(offset.Value, "WHAT"); }
};


}
