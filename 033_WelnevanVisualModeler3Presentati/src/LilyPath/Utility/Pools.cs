/*
 * Keeps one shared Pool<T> per element type behind static methods that lock on that pool, so
 * obtaining and releasing objects from several threads runs one call at a time.
 */
using System.Collections.Generic;

namespace LilyPath.Utility {
    internal static class Pools<T> where T : new()
    {
        private static readonly Pool<T> _pool = new Pool<T>();

        public static Pool<T> Pool => _pool;

        public static T Obtain()
        {
            lock (_pool)
            {
                return _pool.Obtain();
            }
        }

        public static void Release(T obj)
        {
            lock (_pool)
            {
                _pool.Release(obj);
            }
        }

        /// <summary>
        /// Releases the whole list under one lock instead of taking the lock once per item.
        /// </summary>
        public static void Release(IList<T> objects)
        {
            lock (_pool)
            {
                _pool.Release(objects);
            }
        }
    }
}
