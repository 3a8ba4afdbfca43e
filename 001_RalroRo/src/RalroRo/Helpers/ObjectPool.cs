/*
 * Reuses objects: Get hands out a released object or a new one, Release takes it back; onGet runs
 * on every object handed out and onRelease on every object taken back.
 */
using System;
using System.Collections.Generic;

namespace RalroRo.Helpers
{
    public class ObjectPool<T> where T : new()
    {
        private readonly Stack<T> pool = new Stack<T>();
        private readonly Action<T> onGet;
        private readonly Action<T> onRelease;

        public ObjectPool(Action<T> onGet, Action<T> onRelease)
        {
            this.onGet = onGet;
            this.onRelease = onRelease;
        }

        public T Get()
        {
            T element = pool.Count > 0 ? pool.Pop() : new T();
            onGet(element);
            return element;
        }

        public void Release(T element)
        {
            onRelease(element);
            pool.Push(element);
        }
    }
}
