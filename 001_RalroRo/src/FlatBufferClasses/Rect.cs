/*
 * Reads and writes a 16-byte struct of four floats that is stored inline inside a table rather
 * than reached through an offset.
 */
namespace FlatBufferClasses
{

using global::System;
using global::FlatBuffers;

public sealed class Rect : Struct {
  public Rect __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public float X { get { return bb.GetFloat(bb_pos + 0); } }
  public float Y { get { return bb.GetFloat(bb_pos + 4); } }
  public float Width { get { return bb.GetFloat(bb_pos + 8); } }
  public float Height { get { return bb.GetFloat(bb_pos + 12); } }
  public UnityEngine.Rect vector { get { return new UnityEngine.Rect(X, Y, Width, Height); } }

  public static Offset<Rect> CreateRect(FlatBufferBuilder builder, float X, float Y, float Width, float Height) {
    // Prep aligns to 4 bytes and reserves 16; since the builder grows toward the front, putting
    // Height first leaves X at offset 0, matching the getters.
    builder.Prep(4, 16);
    builder.PutFloat(Height);
    builder.PutFloat(Width);
    builder.PutFloat(Y);
    builder.PutFloat(X);
    return new Offset<Rect>(builder.Offset);
  }
}


}
