/*
 * A category id of up to four levels packed in an int, one byte per level: the lowest byte holds
 * the root's number (1-255), each next byte the child's index + 1 (0 marks an unused level).
 * Children are made by indexing their parent (Kill[0]); super strips the deepest level again.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace
[Serializable]
public struct ID4 : IEquatable<ID4>
{
    private const int LEVEL_BITS = 8;
    private const int LEVEL_MASK = 0xFF;
    private const int MAX_LEVELS = 4;

    [SerializeField]
    private int value;

    private ID4(int value)
    {
        this.value = value;
    }

    /// <summary>
    /// Number of levels in use: 1 for a root, up to 4.
    /// </summary>
    private int Depth
    {
        get
        {
            int depth = 0;
            while (depth < MAX_LEVELS && ((value >> (LEVEL_BITS * depth)) & LEVEL_MASK) != 0)
            {
                depth++;
            }
            return depth;
        }
    }

    public ID4 this[int childIndex]
    {
        get
        {
            return new ID4(value | ((childIndex + 1) << (LEVEL_BITS * Depth)));
        }
    }

    public bool hasSuper
    {
        get { return Depth > 1; }
    }

    /// <summary>
    /// The parent category; a root has none and gives the empty id.
    /// </summary>
    public ID4 super
    {
        get
        {
            int depth = Depth;
            return depth > 1 ? new ID4(value & ~(LEVEL_MASK << (LEVEL_BITS * (depth - 1)))) : default(ID4);
        }
    }

    public static explicit operator ID4(int value)
    {
        return new ID4(value);
    }

    public static explicit operator int(ID4 id)
    {
        return id.value;
    }

    public static bool operator ==(ID4 a, ID4 b)
    {
        return a.value == b.value;
    }

    public static bool operator !=(ID4 a, ID4 b)
    {
        return a.value != b.value;
    }

    public bool Equals(ID4 other)
    {
        return value == other.value;
    }

    public override bool Equals(object obj)
    {
        return obj is ID4 && Equals((ID4)obj);
    }

    public override int GetHashCode()
    {
        return value;
    }

    /// <summary>
    /// The root's number, then each child index: Kill_Goblin_Mage is "2.0.7".
    /// </summary>
    public override string ToString()
    {
        int depth = Depth;
        if (depth == 0)
        {
            return value.ToString();
        }
        string text = (value & LEVEL_MASK).ToString();
        for (int level = 1; level < depth; level++)
        {
            text += "." + (((value >> (LEVEL_BITS * level)) & LEVEL_MASK) - 1);
        }
        return text;
    }
}
