/*
 * Keeps the objects of this scope in a dictionary keyed by type, lower-cased id and parameters. On
 * a local miss it asks the parent container and then the library. The one-argument constructor
 * makes the library the parent as well, and GetObject skips the library step when the library is
 * this container or the parent, so the library is not asked twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// Holds objects by type, id and parameters. An object not held here is looked up in the
    /// parent container, then in the library.
    /// </summary>
    public class ObjectContainer : IObjectContainer
    {
        private readonly Dictionary<Tuple<Type, string, object>, object> _objects = new Dictionary<Tuple<Type, string, object>, object>();

        public ObjectContainer(ILibrary library, IObjectContainer parentContainer)
        {
            Library = library;
            ParentContainer = parentContainer;
        }

        public ObjectContainer(ILibrary library) : this(library, library)
        {
        }

        public ILibrary Library { get; protected set; }

        public IObjectContainer ParentContainer { get; }

        private static Tuple<Type, string, object> Key(Type type, string id, object parameters)
        {
            // ToLowerInvariant makes ids case-insensitive, so "Door" and "DOOR" share a key, and a
            // null id stays null; the tuple compares parameters by their own Equals.
            return Tuple.Create(type, id?.ToLowerInvariant(), parameters);
        }

        public virtual object GetObject(Type type, string id, object parameters = null, ICreationContext creationContext = null)
        {
            object result;
            // A locally stored null returns here without asking the parent or the library.
            if (_objects.TryGetValue(Key(type, id, parameters), out result))
                return result;
            result = ParentContainer?.GetObject(type, id, parameters, creationContext);
            if (result == null && Library != null && !ReferenceEquals(Library, this) && !ReferenceEquals(Library, ParentContainer))
                result = Library.GetObject(type, id, parameters, creationContext);
            return result;
        }

        public IObjectManager GetManager<T>()
        {
            return Library.GetManager(typeof(T));
        }

        public virtual void StoreObject(Type type, object obj, string id, object parameters = null)
        {
            _objects[Key(type, id, parameters)] = obj;
        }

        void IObjectContainer.ObjectIdChanged(IObjectManager manager, object obj, string prevId)
        {
            ObjectIdChanged(manager, obj, prevId);
        }

        /// <summary>
        /// Keeps the object findable under its new id.
        /// </summary>
        protected virtual void ObjectIdChanged(IObjectManager manager, object obj, string prevId)
        {
            // Only entries holding this exact object under prevId (compared lower-cased) move, and
            // the keys are copied with ToArray before the dictionary is changed.
            foreach (var key in _objects.Where(p => ReferenceEquals(p.Value, obj) && p.Key.Item2 == prevId?.ToLowerInvariant()).Select(p => p.Key).ToArray())
            {
                _objects.Remove(key);
                _objects[Key(key.Item1, manager.GetObjectId(obj), key.Item3)] = obj;
            }
        }
    }
}
