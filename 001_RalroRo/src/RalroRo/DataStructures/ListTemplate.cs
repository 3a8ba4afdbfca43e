/*
 * Growable array list whose size and backing array are marked SerializeField so Unity can store
 * them as fields. Add grows the array by doubling, and the private Capacity setter reallocates and
 * copies the live items. Clear, TrimExcess and Trim keep or shrink the array around size.
 */
using System;
using UnityEngine;

namespace RalroRo.DataStructures
{
    public class ListTemplate<T>
    {
        protected const int _defaultCapacity = 4;
        [SerializeField] protected int size;
        [SerializeField] protected T[] array = new T[0];

        /// <summary>
        /// Shared zero-length array used whenever capacity drops to zero, so no new empty array is
        /// allocated.
        /// </summary>
        protected static T[] emptyArray = new T[0];
        public int Count => size;

        public void Add(T item)
        {
            // Grows only when the array is full: a length of 0 becomes 4, then 4 becomes 8 and 8
            // becomes 16. The fallback to size + 1 applies only if doubling gave less.
            if (size == array.Length)
            {
                var required = size + 1;
                var length = array.Length;
                if (length < required)
                {
                    var newCapacity = length == 0 ? 4 : length * 2;
                    if (newCapacity < required)
                        newCapacity = required;
                    Capacity = newCapacity;
                }
            }

            array[size++] = item;
        }

        private int Capacity
        {
            get => array.Length;
            // Copies only the first size items into the new array, so live items keep their
            // indexes; 0 or less switches to the shared empty array. Callers here pass only size
            // or more, since a smaller value would make Array.Copy throw.
            set
            {
                if (value == array.Length)
                    return;
                if (value > 0)
                {
                    var destinationArray = new T[value];
                    if (size > 0)
                    {
                        int start = 0;
                        if (size - start > 0)
                            Array.Copy(array, start, destinationArray, 0, size - start);
                    }

                    array = destinationArray;
                }
                else
                    array = emptyArray;
            }
        }

        /// <summary>
        /// Bounds are those of the backing array, not Count, so an index between Count and Capacity
        /// reaches a spare slot.
        /// </summary>
        public T this[int index]
        {
            get => array[index];
            set => array[index] = value;
        }

        public void Clear()
        {
            if (size <= 0)
                return;
            // Resets only the used slots to default values, dropping references while keeping
            // capacity.
            Array.Clear(array, 0, size);
            size = 0;
        }

        public void TrimExcess()
        {
            // Shrinks only when less than 90% full: with length 10 the threshold is 9, so size 8
            // shrinks the array to 8 while size 9 leaves it at 10.
            var trimmedSize128Percent = (int) (array.Length * 0.9);
            if (size >= trimmedSize128Percent)
                return;
            Capacity = size;
        }

        public void Trim()
        {
            // Unlike TrimExcess, shrinks whenever any spare slot exists.
            if (size >= array.Length)
                return;
            Capacity = size;
        }
    }
}
