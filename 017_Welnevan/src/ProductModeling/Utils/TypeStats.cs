/*
 * Keeps the lookup counts for one cached type through its base class and, when CollectUsageEntries
 * is true, a log of each usage entry. Collection is off by default, so Hits, Misses and Stores
 * stay empty until it is turned on. Each read of those properties filters the log into a new
 * array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.Utils
{
	public class TypeStats : HasLookupStats
	{
		private readonly List<CacheUsageEntry> _usageEntries = new List<CacheUsageEntry>();
		public bool CollectUsageEntries { get; set; }
		public IEnumerable<CacheUsageEntry> UsageEntries
		{
			get { return _usageEntries; }
		}
		public Type Type { get; private set; }
		public CacheUsageEntry[] Hits
		{
			get { return _usageEntries.Where(e => e.EntryType == CacheUsageEntryType.Hit).ToArray(); }
		}
		public CacheUsageEntry[] Misses
		{
			get { return _usageEntries.Where(e => e.EntryType == CacheUsageEntryType.Miss).ToArray(); }
		}
		public CacheUsageEntry[] Stores
		{
			get { return _usageEntries.Where(e => e.EntryType == CacheUsageEntryType.Store).ToArray(); }
		}

		public TypeStats(Type type)
		{
			Type = type;
		}

		public void Notify(CacheUsageEntryType usageType, BasicObjectCache.Key parameters, object product = null)
		{
			Notify(usageType);

			if (CollectUsageEntries)
			{
				var entry = new CacheUsageEntry(parameters, usageType, product);
				_usageEntries.Add(entry);
			}
		}

		public override string ToString()
		{
			// The type name is the sixth format argument but is printed first.
			return string.Format("([{5}] Store:{0} Lookup:{1} Hit:{2} Miss:{3} Ratio:{4})", StoreCount, LookupCount, HitCount,
				MissCount, HitRatio, Type.Name);
		}
	}
}
