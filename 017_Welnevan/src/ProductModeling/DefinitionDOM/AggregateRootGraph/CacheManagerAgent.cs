/*
 * Clears cached objects for every root named in an invalidation message. It subscribes in its
 * constructor and unsubscribes on Dispose. Each entry is mapped to its aggregate-root base meta,
 * and every cached variant under the lower-cased id is removed.
 */
using System;
using CoreEvents;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	public class CacheManagerAgent : IHandle<AggregateRootsInvalidatedMessage>, IDisposable
	{	
		public CacheManagerAgent(IEventAggregator eventAggregator, ILibrary library)
		{
			_eventAggregator = eventAggregator;
			_library = library;
			_eventAggregator.Subscribe(this);
		}

		public void Handle(AggregateRootsInvalidatedMessage message)
		{
			foreach (var entry in message.AllEntries)
			{
				var meta = _library.MetaObjectRegistry.TryGetClassMeta(entry.EntityType).TryFindAggregateRootBaseMeta();
				// When storing in cache, keys are made lower case for case insensitiveness.
				if (meta != null)
					_library.Cache.RemoveAllVariantsOf(meta.InstanceClrType, entry.Id.LowerCaseInvariantValue, true);
			}
		}

		public void Dispose()
		{
			_eventAggregator.Unsubscribe(this);
		}

		readonly ILibrary _library;

		private readonly IEventAggregator _eventAggregator;
	}
}
