/*
 * Reuses lists: Get hands out a cleared list, Release takes it back.
 */
using System.Collections.Generic;

namespace RalroRo.Helpers
{
    public static class ListPool<T>
    {
        private static readonly Stack<List<T>> pool = new Stack<List<T>>();

        public static List<T> Get()
        {
            return pool.Count > 0 ? pool.Pop() : new List<T>();
        }

        public static void Release(List<T> list)
        {
            list.Clear();
            pool.Push(list);
        }
    }
}
