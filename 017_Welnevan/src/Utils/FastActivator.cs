/*
 * Builds the factory for each type T once, when Cache<T> is first used, and stores it in that
 * class's static field, so every later call only invokes a delegate.
 */
using System;
using System.Linq.Expressions;

namespace Welnevan.Utils
{
    /// <summary>
    /// Creates instances through a compiled constructor call, built once per type.
    /// </summary>
    public static class FastActivator
    {
        public static T CreateInstance<T>()
        {
            return Cache<T>.Create();
        }

        private static class Cache<T>
        {
            public static readonly Func<T> Create = Build();

            private static Func<T> Build()
            {
                // GetConstructor with Type.EmptyTypes finds only a public parameterless
                // constructor; value types always qualify.
                if (typeof(T).IsValueType || typeof(T).GetConstructor(Type.EmptyTypes) != null)
                    return Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();
                // Any other type falls back to Activator with nonPublic true on every call, which
                // throws MissingMethodException when there is no parameterless constructor at all.
                return () => (T)Activator.CreateInstance(typeof(T), true);
            }
        }
    }
}
