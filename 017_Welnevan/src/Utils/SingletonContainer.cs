using System;
using System.Collections.Generic;

namespace Welnevan.Utils
{
    /// <summary>
    /// Holds at most one instance per type, created on first request.
    /// </summary>
    public class SingletonContainer
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public T GetOrCreate<T>() where T : new()
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance))
            {
                instance = new T();
                _instances[typeof(T)] = instance;
            }
            return (T)instance;
        }
    }
}
