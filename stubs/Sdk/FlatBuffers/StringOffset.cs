// Stand-in for the FlatBuffers 1.x C# API's StringOffset: the offset of a string in a builder.
namespace FlatBuffers
{
    public struct StringOffset
    {
        public int Value;
    }
}
