/*
 * Records cache usage only while Enabled, which starts out false. Each notification first updates
 * the totals kept by the base class, then the statistics for the cached type, which are created on
 * first use. The key's parameters and the product are then each offered the event, and any of them
 * that implements ICacheListener is called back. PrintAll reports the totals followed by one line
 * per type.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Collections.Concurrent;

namespace Welnevan.ProductModeling.Utils
{
    public class CacheStats : HasLookupStats
    {
        private readonly ConcurrentDictionary<Type, TypeStats> _allTypeStats = new ConcurrentDictionary<Type, TypeStats>();
        private readonly IObjectCache _cache;

        public bool Enabled { get; set; }

        public CacheStats(IObjectCache cache)
        {
            _cache = cache;
            Enabled = false;
        }
        public IEnumerable<TypeStats> AllTypeStats { get { return _allTypeStats.Values; } }

        public TypeStats GetTypeStats(Type type)
        {
            TypeStats stats;
            if (!_allTypeStats.TryGetValue(type, out stats))
            {
                stats = new TypeStats(type);
                _allTypeStats[type] = stats;
            }
            return stats;
        }

        public void Notify(CacheUsageEntryType usageType, Type type, BasicObjectCache.Key parameters, object product = null)
        {
			if (Enabled)
			{
				Notify(usageType);

				TypeStats stats;
				if (!_allTypeStats.TryGetValue(type, out stats))
				{
					stats = new TypeStats(type);
					_allTypeStats[type] = stats;
				}

				stats.Notify(usageType, parameters, product);

				// Both the key's parameter object and the product may be listeners; each is called
				// separately, so one object in both roles is called twice.
				TryCallCacheListener(usageType, parameters.Parameters, product, parameters);
				TryCallCacheListener(usageType, product, product, parameters);
			}
        }

		private void TryCallCacheListener(CacheUsageEntryType usageType, object target, object product, BasicObjectCache.Key p)
		{
			var listener = target as ICacheListener;
			if (listener != null)
			{
				// Store and Hit have their own callbacks; every other usage type is reported as a
				// miss, and the miss callback receives no product.
				if (usageType == CacheUsageEntryType.Store)
				{
					listener.AddedToFuckingCache(_cache, product, p.Id, p.Parameters);
				}
				else if (usageType == CacheUsageEntryType.Hit)
				{
					listener.FoundInFuckingCache(_cache, product, p.Id, p.Parameters);
				}
				else
				{
					listener.MissedInFuckingCache(_cache, p.Id, p.Parameters);
				}
			}
		}

        public void Clear()
        {
            // Empties only the per-type table; this method does not reset the totals held by the
            // base class.
            _allTypeStats.Clear();
        }

        public string PrintAll()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Total cache stats:");
            sb.AppendLine(ToString());
            sb.AppendLine("Stats per type:");

            foreach (var typeStats in _allTypeStats.Values)
            {
                sb.AppendLine(typeStats.ToString());
            }

            return sb.ToString();
        }
    }
}
