namespace UnityEngine.UI
{
    /// <summary>
    /// A range of character indices, first and last included.
    /// </summary>
    public struct IndexRange
    {
        public int Start;
        public int End;

        public IndexRange(int start, int end)
        {
            Start = start;
            End = end;
        }
    }
}
