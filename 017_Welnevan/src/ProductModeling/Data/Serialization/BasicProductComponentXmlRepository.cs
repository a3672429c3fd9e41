/*
 * Keeps every definition of one product component type as a child element of an XML root and
 * converts between elements and objects through the library's class metadata. Reads go through
 * TryGetSingle or GetAll into DeserializeDefinitionImpl, which builds each definition inside a
 * product context and, when entity caching is on, keeps it in a dictionary keyed by id. Saves and
 * removes run under one lock: they rewrite the element tree, update the cache, write the backing
 * stream and raise a change message. Invalidation messages from the event aggregator evict
 * matching ids from the cache, and Validate reports ids that occur more than once.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ModelMapping.Data.Xml;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.Data.Errors;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Log = Welnevan.Utils.Log;
using Welnevan.ModelMapping.Data;

namespace Welnevan.ProductModeling.Data.Serialization
{
	public sealed class BasicProductComponentXmlRepository<TDefinition> :
			XmlRepositoryBase, IRepository<TDefinition>,
			CoreEvents.IHandle<AggregateRootsInvalidatedMessage> where TDefinition : ProductComponentDefinition, ICanBeEntity
	{
		/// <summary>
		/// Receives deserialization and duplicate-id errors; LogExceptionAndReturnFalse checks its
		/// existing collections before reporting.
		/// </summary>
		readonly IRepositoryErrorAggregator _errorAggregator;
		readonly CoreEvents.IEventAggregator _eventAggregator;
		/// <summary>
		/// Guards the element tree and the cache. Save takes it again while already holding it,
		/// which a C# lock allows on the same thread.
		/// </summary>
		readonly object _syncLock = new object();
		/// <summary>
		/// Holds the deserialized or saved instances themselves, keyed by id, and is only read or
		/// written when EnableEntityCaching is set.
		/// </summary>
		readonly ConcurrentDictionary<EntityId, TDefinition> _cache = new ConcurrentDictionary<EntityId, TDefinition>();
		/// <summary>
		/// For a TDefinition named Foo the root element is named "FooRepository".
		/// </summary>
		protected override string RootName { get { return typeof(TDefinition).Name + "Repository"; } }
		readonly ProductComponentClassMeta _meta;

		public override Type Type { get { return typeof(TDefinition); } }

		/// <summary>
		/// For testing
		/// </summary>
		internal bool __CacheContains(EntityId id)
		{
			return _cache.ContainsKey(id);
		}

		public BasicProductComponentXmlRepository(ILibrary library, IStreamResolver streamResolver, CoreEvents.IEventAggregator eventAggregator, IRepositoryErrorAggregator errorAggregator) : base(library, streamResolver)
		{
			_eventAggregator = eventAggregator;
			_errorAggregator = errorAggregator;
			// Metadata of TDefinition itself, used as the fallback when a stub's class name is not
			// found in the registry.
			_meta = (ProductComponentClassMeta)library.GetClassMeta<TDefinition>();
		}
		private XElement TryGetElementWithId(EntityId key)
		{
			// Linear scan of the root's children; an element without an Id attribute passes null
			// to EntityId, and with duplicate ids the first match wins.
			return Root.Elements().FirstOrDefault(c => new EntityId(c.Attribute("Id")?.Value).Equals(key));
		}

		private TDefinition DuplicateIfNotFrozen(TDefinition definition)
		{
			// Read-only repositories hand out the cached instance; writable ones return
			// DuplicateWithARQPValues of it instead.
			return this.IsReadonly ? definition : definition.DuplicateWithARQPValues();
		}

		public TDefinition TryGetSingle(EntityId key, IProductContext customContext = null)
		{
			// Null or null-id keys are rejected before anything is loaded.
			if (key == null || key.IsNullId) throw new System.ArgumentException("key");
			EnsureLoaded();
			TDefinition definition;
			if (EnableEntityCaching && _cache.TryGetValue(key, out definition))
			{
				return this.DuplicateIfNotFrozen(definition);
			}

			var element = TryGetElementWithId(key);
			// An unknown id yields null here, whereas Remove throws MissingEntityException for the
			// same case.
			return element == null ? null : DeserializeDefinitionImpl(element, customContext);
		}

		public EntityStub TryGetEntityStub(EntityId key)
		{
			// Builds stubs for the whole repository and searches them linearly, so each call
			// unmaps every element's stub.
			return this.GetAllEntityStubs().FirstOrDefault(stub => stub.Id == key);
		}

		TDefinition DeserializeDefinitionImpl(XElement element, IProductContext customContext = null)
		{
			// The cache is checked again here because GetAll calls this method directly for each
			// element without going through TryGetSingle.
			var id = GetId(element);
			TDefinition definition;
			if (EnableEntityCaching && _cache.TryGetValue(id, out definition))
			{
				return this.DuplicateIfNotFrozen(definition);
			}

			customContext = customContext ?? this.Library;
			// The class is looked up by element name, so an element may hold a subclass of
			// TDefinition.
			var meta = (ProductComponentClassMeta)this.Library.MetaObjectRegistry.GetClassMeta(element.Name.LocalName);
			var creationActivity = CreationActivities.DeserializeDefinitionSlow;
			// The slow activity is the default, and the fast one is used only when the class meta
			// says no product is needed to create the definition.
			if (!meta.NeedsProductForCreatingDefinition)
			{
				creationActivity = CreationActivities.DeserializeDefinitionFast;
			}
			// The callback unmaps the element into the freshly created definition through a new
			// deserializer context whose CurrentEntity is that definition.
			try
			{
				// This acquires a read-lock on the ProductCreationContext later in order to prevent thread conflicts and at the same time not have a lock for each XElement read.
				definition = (TDefinition) customContext.CreateDefinition(meta, null, creationActivity, ctx =>
				{
					var def = (ProductComponentDefinition) ctx.Definition;
					var dctx = new ProductComponentXmlDeserializerContext(ctx) { CurrentEntity = def };
					ctx.Meta.UnmapDefinition<ProductComponentXmlDeserializerContext, XElement>(dctx, element, def);
				});
			}
			catch (Exception ex) when (XmlRepositoryUtils.LogExceptionAndReturnFalse(ex, id, this.Type, _errorAggregator))
			{
				// The filter logs and reports the error and always returns false, so this block
				// never runs and the original exception propagates unchanged.
				throw;
			}
			if (EnableEntityCaching)
			{
				// The indexer overwrites any entry already stored under the same id.
				_cache[definition.Id] = definition;
			}
			return this.DuplicateIfNotFrozen(definition);
		}

		public IEnumerable<TDefinition> GetAll()
		{
			lock (_syncLock)
			{
				EnsureLoaded();
				// Select is deferred, so each element is deserialized when the caller enumerates
				// the sequence, not while this lock is held.
				return Root.Elements().Select( e => DeserializeDefinitionImpl(e));
			}
		}

		public IEnumerable<EntityStub> GetAllEntityStubs()
		{
			lock (_syncLock)
			{
				EnsureLoaded();
				var ctx = new ProductComponentXmlDeserializerContext(this.Library);
				// One deserializer context is shared by all stubs, and _meta stands in for class
				// names missing from the registry.
				return Root.Elements().Select(e =>XmlRepositoryUtils.DeserializeStubImpl(ctx, e, _meta, this));
			}
		}

		public IEnumerable<EntityId> GetAllIds()
		{
			lock (_syncLock)
			{
				EnsureLoaded();
				return Root.Elements().Select(GetId);
			}
		}

		public RepositoryChangeInfo Remove(EntityId key)
		{
			lock (_syncLock)
			{
				EnsureLoaded();
				var element = TryGetElementWithId(key);
				if (element == null) throw new MissingEntityException(key);
				element.Remove();
				// Regather ID. Could have been MissingId before remove.
				var newId = GetId(element);
				if (EnableEntityCaching)
				{
					TDefinition _;
					// TryRemove simply returns false when the id was not cached.
					_cache.TryRemove(newId, out _);
				}
				SerializeIntoBackingStream();
				InvokeChanged(RepositoryChangedMessage.Removed<TDefinition>(key));
				return RepositoryChangeInfo.Removed;
			}
		}


		public RepositoryChangeInfo Save(TDefinition entity, EntityId originalId = null)
		{
			if (this.IsReadonly)
			{
				throw new InvalidOperationException("Save() is invalid for frozen repositories!");
			}
			// Everything after the id check runs under the lock.
			if (entity.Id == null) throw new MissingIdException(entity);
			else lock (_syncLock)
			{
				EnsureLoaded();
				// With originalId, the element stored under the old id is rewritten. Example:
				// Save(entity B, originalId A) fills element A with B's content, drops cache entry
				// A and caches B; a missing A throws.
				var newId = originalId ?? entity.Id;
				var element = TryGetElementWithId(newId);
				if (originalId != null && element == null) throw new MissingEntityException(originalId);
				RepositoryChangedMessage result;
				// Create new value
				if (element == null)
				{
					// A new element is named after the entity's class and is attached to the root
					// only later, at its sorted position.
					element = new XElement(entity.Meta.SimpleName); 
					result = RepositoryChangedMessage.Created<TDefinition>(entity.Id);
				}
				else
				{
					// RemoveAll clears both attributes and children. The name is reset because the
					// entity may now be a different class in the hierarchy.
					element.RemoveAll(); 
					element.Name = entity.Meta.SimpleName;
					result = RepositoryChangedMessage.Updated<TDefinition>(entity.Id, originalId);
				}

				new ProductComponentXmlSerializerContext(Services)
				{
					CurrentEntity = entity,
					AggregateOperationUnderProgress = result.ChangeType, OriginalIdIfRenamed = originalId
				}.Map(entity, element);
				lock (_syncLock)
				{
					if (EnableEntityCaching)
					{
						if (null != originalId)
						{
							TDefinition _;
							_cache.TryRemove(originalId, out _);
						}

						_cache[entity.Id] = entity;
					}
					// Sort by inserting at right position.
					if (RepositoryChangeInfo.Created == result.ChangeType)
					{
						// Inserts before the first element whose id compares greater. Example:
						// existing ids A and C, saving B places it before C; with no greater id it
						// is appended, and updated elements keep their place.
						var xElement = Root.Elements().FirstOrDefault(e => entity.Id.CompareTo(GetId(e)) < 0);
						if (xElement != null) xElement.AddBeforeSelf(element);
						else
						{
							Root.Add(element);
						}
					}
					// The whole document is written to the backing stream before listeners are
					// notified.
					SerializeIntoBackingStream();
					InvokeChanged(result);
					return result.ChangeType;
				}
			}
		}

		public RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null)
		{
			if (this.IsReadonly)
			{
				throw new InvalidOperationException("Save() is invalid for frozen repositories!");
			}
			lock (_syncLock)
			{
				EnsureLoaded();
				var changeInfo = RepositoryChangeInfo.Updated;
				// Resolves the stub's class name among the browsable classes in the hierarchy; the
				// result is null for an empty name or no match.
				var metaClass = XmlRepositoryUtils.TryGetProductComponentClassMetaFromName(entityStub.ProductClassSimpleName, this.Library.MetaObjectRegistry, this.Type);
				var id = originalId ?? entityStub.Id;
				// If the stub has no id and no originalId is given, TryGetSingle throws
				// ArgumentException here.
				var originalEntity = this.TryGetSingle(id);
				metaClass = metaClass ?? this._meta; // If meta class was not found in registry, use the static meta for this repository type generically. Helps with code generated repositories with metadata that resides in Data Api.
				if (originalEntity == null)
				{
					originalEntity = (TDefinition) metaClass.CreateDefaultDefinitionObject();
					changeInfo = RepositoryChangeInfo.Created;
				}

				// Stub values are copied onto the stored definition or onto a new default one, and
				// then the full Save path writes it.
				metaClass.Stub2Definition(entityStub, originalEntity);
				this.Save(originalEntity, originalId);
				// The result comes from the lookup above, not from the inner Save.
				return changeInfo;
			}
		}

		public bool ContainsEntityWithId(EntityId key)
		{
			// Enumerates the id of every element until a match is found.
			return this.GetAllIds().Contains(key);
		}

		public override void Init(string filePath, bool preloadAllContent)
		{
			base.Init(filePath, preloadAllContent);
			// Only writable repositories subscribe to invalidation messages; Dispose unsubscribes
			// in every case.
			if (!this.IsReadonly) _eventAggregator.Subscribe(this);
			if (preloadAllContent)
			{
				Reload();
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			_eventAggregator.Unsubscribe(this);
		}

		public override IAnyRepository ToAnyRepository()
		{
			return TypeErasedRepositoryImpl<TDefinition>.Create(this);
		}

		public override void ResetCache()
		{
			lock (_syncLock)
			{
				_cache.Clear();
			}
		}

		protected override void Validate()
		{
			// Counts each id. Example: id X on three elements leads to one
			// RedundantAggregateRootError carrying the count 3.
			Dictionary<EntityId, int> entityIdToCount = new Dictionary<EntityId, int>();
			foreach (var id in Root.Elements().Select(GetId))
			{
				if (!entityIdToCount.ContainsKey(id))
				{
					entityIdToCount.Add(id,0);
				}
				entityIdToCount[id]++;
			}
			foreach (var idsPair in entityIdToCount.Where(kvp=>kvp.Value > 1))
			{
				_errorAggregator.Report(new RedundantAggregateRootError(this.Type, idsPair.Key, idsPair.Value));
			}
		}

		#region Handlers

		public void Handle(AggregateRootsInvalidatedMessage message)
		{
			// Only entries whose type is exactly this repository's type are taken; entries for
			// other types are ignored.
			var ids = message.Entries.Where(e => e.EntityType == this.Type).Select(e => e.Id).ToArray();
			if (ids.Any())
			{
				lock (_syncLock)
				{
					foreach (var entityId in ids)
					{
						TDefinition _;
						_cache.TryRemove(entityId, out _);
					}
				}
			}
		}

		#endregion

		public override string ToString() => Type.Name + " repository";
	}

	internal static class XmlRepositoryUtils
	{
			public static ProductComponentClassMeta TryGetProductComponentClassMetaFromName(string typeName, MetaObjectRegistry registry, Type type)
			{
				if (string.IsNullOrEmpty(typeName)) return null;
				// The hierarchy starts from the repository type's meta. SingleOrDefault throws if
				// two classes in it share the simple name.
				return ((ProductComponentClassMeta)registry.GetClassMeta(type))
							.EnumerateAllBrowsableClassesInHierarchy()
							.ToList()
							.SingleOrDefault(x => x.SimpleName == typeName);
			}

		public static EntityStub DeserializeStubImpl(ProductComponentXmlDeserializerContext ctx, XElement element,
			ProductComponentClassMeta metaIfNotInRegistry, IRepositoryBase repository)
		{
			var className = element.Name.LocalName;
			// Looks up the class by element name first and uses the given meta when the registry
			// has none.
			var deserialized = ((ProductComponentClassMeta)ctx.Library.MetaObjectRegistry.GetClassMeta(className) ?? metaIfNotInRegistry).UnmapStub(ctx, element);
			deserialized.Repository = repository.ToAnyRepository();
			return deserialized;
		}

		/// <summary>
		/// Always returns false for compilation-purposes and chaining in other catch blocks! 
		/// </summary>
		public static bool LogExceptionAndReturnFalse(Exception ex, EntityId sourceOfError, Type type, IRepositoryErrorAggregator errorAggregator)
		{
			// Only the first collection for the type is checked. An error equal to one already in
			// it is neither logged nor reported again.
			var collection = errorAggregator.GetErrorCollections().FirstOrDefault(ec => ec.AggregateRootType == type);
			var error = new FailedToDeserializeAggregateRootError(type, sourceOfError, ex);
			if (collection == null || !collection.OfType<FailedToDeserializeAggregateRootError>().Contains(error))
			{
				Log.Error($"Erroneous {type.Name}: " + error.GetInfo(Verbosity.Verbose));
				errorAggregator.Report(error);
			}

			return false;
		}
	}

}
