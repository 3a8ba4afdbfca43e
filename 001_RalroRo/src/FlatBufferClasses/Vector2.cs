/*
 * Reads and writes an inline 8-byte struct of two floats, X at offset 0 and Y at offset 4.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class Vector2 : Struct {
  public Vector2 __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public float X { get { return bb.GetFloat(bb_pos + 0); } }
  public float Y { get { return bb.GetFloat(bb_pos + 4); } }
  public UnityEngine.Vector2 vector { get { return new UnityEngine.Vector2(X, Y); } }

  public static Offset<Vector2> CreateVector2(FlatBufferBuilder builder, float X, float Y) {
    // Y is put first so that, with the buffer filling backward, X ends up at the lower address the
    // getter reads.
    builder.Prep(4, 8);
    builder.PutFloat(Y);
    builder.PutFloat(X);
    return new Offset<Vector2>(builder.Offset);
  }
}


}
