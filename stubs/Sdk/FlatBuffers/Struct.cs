// Stand-in for the FlatBuffers 1.x C# API's Struct: base of a struct read in place from a buffer.
namespace FlatBuffers
{
    public abstract class Struct
    {
        protected int bb_pos;
        protected ByteBuffer bb;
    }
}
