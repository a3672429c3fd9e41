using System.Collections.Generic;

namespace LilyPath.Utility
{
    /// <summary>
    /// Objects to reuse: Obtain hands out a released one, or a new one when none is left.
    /// Not thread-safe; Pools&lt;T&gt; locks around it.
    /// </summary>
    internal class Pool<T> where T : new()
    {
        private readonly Stack<T> _free = new Stack<T>();

        public int FreeCount => _free.Count;

        public T Obtain()
        {
            return _free.Count > 0 ? _free.Pop() : new T();
        }

        public void Release(T obj)
        {
            if (obj != null)
                _free.Push(obj);
        }

        public void Release(IList<T> objects)
        {
            foreach (var obj in objects)
                Release(obj);
        }
    }
}
