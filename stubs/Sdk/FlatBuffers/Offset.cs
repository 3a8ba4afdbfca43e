// Stand-in for the FlatBuffers 1.x C# API's Offset<T>: the offset of a table or struct of type T in a builder.
namespace FlatBuffers
{
    public struct Offset<T> where T : class
    {
        public int Value;

        public Offset(int value)
        {
            Value = value;
        }
    }
}
