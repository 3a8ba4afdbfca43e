/*
 * Grows and shrinks arrays passed by ref, replacing the caller's reference with a new array, so
 * other references to the old array keep its old contents. Removals shift later elements left to
 * keep their order.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class ArrayUtility
{
    public static void Add<T>(ref T[] array, T element)
    {
        var oldSize = array.Length;
        // Resize keeps the old elements, so only the new last slot needs setting.
        Resize(ref array, oldSize + 1);
        array[oldSize] = element;
    }

    public static void AddRange<T>(ref T[] array, T[] elements)
    {
        var oldSize = array.Length;
        Resize(ref array, oldSize + elements.Length);

        for (int i = 0, n = elements.Length; i < n; i++)
        {
            array[oldSize + i] = elements[i];
        }
    }

    public static void Insert<T>(ref T[] array, int index, T element)
    {
        var oldSize = array.Length;

        // An index equal to the old length appends.
        if (index < 0 || index > oldSize)
        {
            throw new ArgumentOutOfRangeException("Argument is out of range!");
        }

        var tempArray = new T[oldSize + 1];

        if (index > 0)
        {
            array.Copy(0, tempArray, 0, index);
        }

        // Tail elements move one place right to free the index; an append has no tail.
        if (index <= oldSize - 1)
        {
            array.Copy(index, tempArray, index + 1, oldSize - index);
        }

        tempArray[index] = element;
        array = tempArray;
    }

    public static void Resize<T>(ref T[] array, int newSize)
    {
        T[] destinationArray = new T[newSize];
        // Copies as many elements as both sizes allow, so shrinking drops the end and new slots
        // hold default(T).
        array.Copy(destinationArray, Mathf.Min(newSize, array.Length));
        array = destinationArray;
    }

    public static void Remove<T>(ref T[] array, T element)
    {
        // Only the first equal element is removed.
        int index = Array.IndexOf<T>(array, element);
        if (index > -1)
        {
            RemoveAt(ref array, index);
        }
    }

    public static void RemoveAll<T>(ref T[] array, Predicate<T> predicate)
    {
        int oldSize = array.Length;
        int keptCount = 0;
        for (int i = 0; i < array.Length; i++)
        {
            if (!predicate(array[i]))
            {
                // Kept elements are compacted in order to the front, so removing evens from
                // {1,2,3,4} leaves {1,3}.
                array[keptCount] = array[i];
                keptCount++;
            }
        }
        Array.Clear(array, keptCount, oldSize - keptCount);
        Array.Resize<T>(ref array, keptCount);
    }

    public static void RemoveAt<T>(ref T[] array, int index)
    {
        int initialSize = array.Length - 1;
        array[index] = default(T);
        // Shifts everything after index one place left; the forward copy reads each slot before
        // overwriting it.
        array.Copy(index + 1, array, index, initialSize - index);
        Resize(ref array, initialSize);
    }
}
