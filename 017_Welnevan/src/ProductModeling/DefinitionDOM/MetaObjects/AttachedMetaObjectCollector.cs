using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    /// <summary>
    /// Collects meta objects attached to those already registered, starting from a snapshot of the
    /// registry.
    /// </summary>
    class AttachedMetaObjectCollector
    {
        public IEnumerable<ClassMeta> AllMetaObjects => _found;

        private readonly HashSet<ClassMeta> _found;
        private readonly ClassMeta[] _initial;
        private readonly MetaObjectRegistry _registry;

        /// <summary>
        /// Registers the meta with the registry only when it was not already in the found set; a
        /// meta already found is not registered again.
        /// </summary>
        public bool Add(ClassMeta meta)
        {
            bool added = _found.Add(meta);
            if (added)
                _registry.Register(meta);
            return added;
        }

        internal AttachedMetaObjectCollector(MetaObjectRegistry registry)
        {
            _registry = registry;
            _initial = registry.MetaObjects.ToArray();
            _found = new HashSet<ClassMeta>(_initial);
        }
        internal void CollectAllAttachedMetaObjects()
        {
            // Only the initial snapshot is walked; metas added during collection are not traversed
            // further here.
            foreach (var metaObject in _initial)
                metaObject.CollectAttachedMetaObjects(this);
        }
    }
}
