/*
 * Reads and writes an inline 16-byte struct of four floats, X through W at offsets 0, 4, 8 and 12.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class Vector4 : Struct {
  public Vector4 __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public float X { get { return bb.GetFloat(bb_pos + 0); } }
  public float Y { get { return bb.GetFloat(bb_pos + 4); } }
  public float Z { get { return bb.GetFloat(bb_pos + 8); } }
  public float W { get { return bb.GetFloat(bb_pos + 12); } }
  public UnityEngine.Vector4 vector { get { return new UnityEngine.Vector4(X, Y, Z, W); } }

  public static Offset<Vector4> CreateVector4(FlatBufferBuilder builder, float X, float Y, float Z, float W) {
    // Aligns to 4 and reserves 16 bytes, then writes W down to X because the builder fills
    // backward, so X lands at offset 0.
    builder.Prep(4, 16);
    builder.PutFloat(W);
    builder.PutFloat(Z);
    builder.PutFloat(Y);
    builder.PutFloat(X);
    return new Offset<Vector4>(builder.Offset);
  }
}


}
