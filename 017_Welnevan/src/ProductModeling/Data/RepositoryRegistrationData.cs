/*
 * Collects repository registrations: each internal AddRepositoryInfo call appends an entity type
 * with an optional display name, and Entries exposes them in insertion order.
 */
using System.Collections.Generic;

namespace Welnevan.ProductModeling.Data
{
    public class RepositoryRegistrationData
    {
        public IEnumerable<RepositoryInfo> Entries { get { return _entries; } }

        private readonly List<RepositoryInfo> _entries = new List<RepositoryInfo>();

        internal void AddRepositoryInfo(System.Type entityType, string displayName = null)
        {
            _entries.Add(new RepositoryInfo(entityType, displayName));
        }
    }
}
