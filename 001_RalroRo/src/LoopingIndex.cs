using System;

/// <summary>
/// Index kept within 0..Capacity-1 that wraps on overflow, while currentUnclampedIndex tracks the
/// raw running total.
/// </summary>
[Serializable]
public struct LoopingIndex
{
    private int current;

    public int Capacity;
    public int currentUnclampedIndex { get; private set; }

    public LoopingIndex next
    {
        get
        {
            var result = new LoopingIndex(this.Capacity);
            result.Set(this.NextIndex(1));

            return result;
        }
    }

    public LoopingIndex previous
    {
        get
        {
            var result = new LoopingIndex(this.Capacity);
            result.Set(this.PreviousIndex(1));

            return result;
        }
    }

    public LoopingIndex(int capacity)
    {
        this.current = 0;
        this.Capacity = capacity;
        currentUnclampedIndex = 0;
    }

    public static implicit operator int(LoopingIndex li)
    {
        return li.current;
    }

    /// <summary>
    /// A positive i steps forward, a negative one backward. Only the resulting int is returned; li
    /// is not changed.
    /// </summary>
    public static int operator +(LoopingIndex li, int i)
    {
        if (i > 0)
            return li.NextIndex(i);
        return li.PreviousIndex(-i);
    }

    public static int operator -(LoopingIndex li, int i)
    {
        if (i < 0)
            return li.NextIndex(-i);
        return li.PreviousIndex(i);
    }

    /// <summary>
    /// Wraps only once: with Capacity 5, Set(7) gives 2, but Set(12) gives 7, which is out of
    /// range. Negative input is stored unchanged.
    /// </summary>
    public void Set(int index)
    {
        if (index < this.Capacity)
        {
            this.current = index;
        }
        else
        {
            this.current = index - Capacity;
        }

        currentUnclampedIndex = index;
    }

    /// <summary>
    /// Like Set, this subtracts Capacity only once, so steps of Capacity or more can leave current
    /// out of range.
    /// </summary>
    public void Next(int i = 1)
    {
        if ((current + i) < this.Capacity)
        {
            this.current += i;
        }
        else
        {
            this.current = (current + i) - Capacity;
        }

        currentUnclampedIndex += i;
    }

    public void Previous()
    {
        if (this.current > 0)
        {
            this.current--;
        }
        else
        {
            this.current = this.Capacity - 1;
        }

        currentUnclampedIndex--;
    }

    public int NextIndex(int i = 1)
    {
        if ((this.current + i) < this.Capacity)
        {
            return this.current + i;
        }

        return (this.current + i) - this.Capacity;
    }

    /// <summary>
    /// Wraps one lap backwards: current 1, i 3, Capacity 5 gives 3.
    /// </summary>
    public int PreviousIndex(int i = 1)
    {
        if (this.current - i >= 0)
        {
            return this.current - i;
        }

        return this.Capacity + (this.current - i);
    }

    public override string ToString()
    {
        return string.Format("[{0}, ({1})]", current, Capacity);
    }
}
