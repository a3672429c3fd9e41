/*
 * Builds a product from its component definition in fixed stages, each guarded by a flag.
 * RunAllActivities passes every stage to DoStep, which runs the stage only while its flag is set
 * in ActivitiesToPerform. SyncParameters keeps Parameters and Product aligned around the
 * construct, defaults and execute stages. Caching works only after TryEnableCaching finds an
 * entity id. A cache hit clears every remaining flag, so the later stages and the cache store are
 * skipped.
 */
using System;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.Utils;
using Welnevan.ProductModeling.Scripting;
using Welnevan.Utils;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling
{
	internal class ProductCreationContext<TDefinition, TProduct, TParameters> : ProductCreationContext
		where TDefinition : ComplexComponentDefinition 
	{
		/// <summary>
		/// Entity id of the definition, set only by TryEnableCaching; while it is null the cache
		/// lookup does nothing.
		/// </summary>
		private EntityId _id;
		/// <summary>
		/// Set only by the cache lookup; the store stage writes to the cache only when this has a
		/// value.
		/// </summary>
		private ProductCacheKey? _cacheKey;
		private Type _cacheType;

		/// <summary>
		/// Typed view over the base property; the cast throws if the base holds a different type.
		/// </summary>
		public TDefinition Definition
		{
			get { return (TDefinition) base.Definition; }
			internal set { base.Definition = value; }
		}

		public new TProduct Product
		{
			get { return (TProduct) base.Product; }
			protected set { base.Product = value; }
		}

		public new TParameters Parameters
		{
			get { return (TParameters) base.Parameters; }
			protected set { base.Parameters = value; }
		}

		/// <summary>
		/// Returns null when the product is not a proxy.
		/// </summary>
		private IProductComponentProxy TryGetProductProxy()
		{
			return Product as IProductComponentProxy;
		}
		
		#region ctors

		public ProductCreationContext(ComplexComponentMeta meta, CreationActivities activitiesToPerform,
		                              IProductContext parentContext = null, TParameters parameters = default(TParameters))
			: base(meta, activitiesToPerform, parentContext)
		{
			if (Parameters != null)
				throw new NotImplementedException("Can't use parameters object from input yet!");
			
			if (Parameters != null)
			{
				throw new ArgumentException("ProductCreationContext(): setParameters and parameters can't be " +
				                            "both present!");
			}
			
			Parameters = parameters.DuplicateMe(Library);
		}

		#endregion

		protected string InvariantIdValue
		{
			get
			{
				return _id.LowerCaseInvariantValue;
			}
		}

		/// <summary>
		/// The cached instance is shared only for non-parametric aggregate roots, and only when the
		/// setting allows it; otherwise callers get copies.
		/// </summary>
		private bool ReturnCachedProductByReference
		{
			get
			{
				return CreationSettings.ReturnNonParametricAggregatesByReference
					&& Meta.IsAggregateRootOrSubtype
					&& !Meta.IsParametric;
			} 
		}

		/// <summary>
		/// Leaves the flags unchanged unless caching is enabled in the settings and on the meta,
		/// the meta is an aggregate root, the definition is not being synced from the product, and
		/// the definition yields a non-null id.
		/// </summary>
		internal override void TryEnableCaching(ComplexComponentMeta meta, CreationLevel cachingLevel)
		{
			if (!CreationSettings
			        .EnableProductCaching || !meta.IsAggregateRootOrSubtype || !meta.IsCachingEnabled || SynchroniseDefinitionFromProduct)
				return;
			
			_id = (Definition as ICanBeEntity)?.Id;
			if (_id == null)
				return;

			ActivitiesToPerform |= CreationActivities.WithCaching;
			_cachingLevel = cachingLevel;
			_cacheType = meta.GetCachingType();
		}

		/// <summary>
		/// If the action throws, CurrentActivity keeps the stage's value and its flag stays set.
		/// </summary>
		private void DoStep( CreationActivities activity, Action action)
		{
			if ((ActivitiesToPerform & activity) == 0)
				return;

			CurrentActivity = activity;
			action.Invoke();
			CurrentActivity = CreationActivities.None;
			
			// The flag is cleared after the action so that changes the action makes to
			// ActivitiesToPerform are kept; a cache hit sets it to None.
			ActivitiesToPerform &= ~activity;
		}

		public override void RunAllActivities()
		{
			// The order matters: the lookup needs the proxy from stage 2 to copy a cached product
			// into, and the store runs last so it caches the finished product.
			DoStep(CreationActivities._0_CreateDefinition, _0_CreateDefinition);
			DoStep(CreationActivities._1_DeserializeDefinition, _1_DeserializeDefinition);
			DoStep(CreationActivities._2_CreateProductProxy, _2_CreateProductProxy);
			DoStep(CreationActivities._3_TryDoCacheLookup, _3_TryDoCacheLookup);
			DoStep(CreationActivities._4_Definition2Product, _4_Definition2Product);
			DoStep(CreationActivities._5_Construct, _5_Construct);
			DoStep(CreationActivities._6_SynchronizeDefinition, _6_SynchronizeDefinition);
			DoStep(CreationActivities._7_InitProductDefaults, _7_InitDefaults);
			DoStep(CreationActivities._8_Execute, _8_Execute);
			DoStep( CreationActivities._9_TryDoCacheStore, _9_TryDoCacheStore);
			
			// Runs even after a cache hit.
			FinishCreation();
		}
		
		private void _0_CreateDefinition()
		{
			Definition = FastActivator.CreateInstance<TDefinition>();
			Definition.Init(Registry);
			
			OwnerEntry?.AssignEntryToSourceObject(Definition);
			
			// Defaults are applied only when no deserialization follows, so they do not overwrite
			// deserialized values.
			if (!ActivitiesToPerform.HasAll(CreationActivities._1_DeserializeDefinition))
				Meta.InitDefinitionDefaults(Definition);
		}

		private void _1_DeserializeDefinition()
		{
			// Throws when the deserialize flag is set but no callback was supplied.
			if (DeserializerCallback == null)
				throw new InvalidOperationException("_1_DeserializeDefinition is enabled, but no DeserializerCallback is present!");

			DeserializerCallback(this);
		}

		private void _2_CreateProductProxy()
		{
			Product = (TProduct) Meta.CreateUninitializedProduct(this);
			
			// Links the proxy's handle back to this context.
			TryGetProductProxy().Handle.CreatorContext = this;
		}

		private void _3_TryDoCacheLookup()
		{
			if (_id == null) 
				return;
			
			// Synced first so the cache key reflects the current parameter values.
			SyncParameters();
			
			_cacheKey = new ProductCacheKey(Parameters, _cachingLevel);
			
			var cached = Library.Cache.GetObject(_cacheType, InvariantIdValue, _cacheKey.Value);
			
			if (cached == null)
				return; // Cache miss - continuing with n ormal creation
			var aggregateRoot = (TProduct) cached;
			
			// Either hands out the shared cached instance or copies its state into the proxy made
			// in stage 2.
			if (ReturnCachedProductByReference)
				Product = aggregateRoot;	// using cached instance as-is!!
			else
				Meta.DuplicateProductInto(aggregateRoot, Product, new DuplicationContext(null, null, null));

			// A hit ends creation: every later stage is skipped, including the cache store.
			ActivitiesToPerform = CreationActivities.None;
		}

		private void _4_Definition2Product()
		{
			Meta.Definition2Product(Definition, Product, this);
		}

		private void _5_Construct()
		{
			// Syncing before and after lets construct methods see the parameters and write their
			// results back to them.
			SyncParameters();
			
			Meta.CallAllConstructMethods(this); 
			
			SyncParameters();
		}

		private void _6_SynchronizeDefinition()
		{
			DefinitionDOM.Utils.AggregateRootSyncMemento memento = null;
			
			// reason: effectively we're doing a roundtrip for a product that wasn't presisted yet, hence
			// some temporal inconsistency issues: @_4_Definition2Product a not-yet entity, hence itself, becomes root
			if (Meta.IsAggregateRootOrSubtype)
			{
				// reason: effectively we're doing a roundtrip which may cause products to be materialized in a different
				// aggregate root, meaning we must un-link the product from the current root temporarily in order to
				// avoid "owner conflicts"
				memento = new AggregateRootSyncMemento(this);
				memento.Collect();
			}
			
			Meta.Product2DefinitionImpl(Definition, Product, ctx: this);

			memento?.Restore();
		}

		private void _7_InitDefaults()
		{
			SyncParameters();
			
			Meta.CallAllInitDefaultsMethods(this);
			
			SyncParameters();
		}

		private void _8_Execute()
		{
			SyncParameters();
				
			Meta.CallAllProductExecutors(this);
			
			// Script failures are written to diagnostic output and swallowed, so creation
			// continues to the cache store.
			try
			{
					var scriptTarget = Product as IScriptableProduct;
					var container = scriptTarget?.GetScriptContainer();
					
					if (container != null)
					{
						Services.GetInstance<IScriptEnginePoolManager>().Execute(this, container);
						scriptTarget.RunAfterScriptExecution();
					}
			}
			catch (Exception e)
			{
				var message = "Script execution failed: " + e.Message;
				var debugTrace = Services.GetInstance<IDiagnosticOutputWriter>();
				debugTrace.WriteLine(message);
			}
			
			SyncParameters();
		}

		private void _9_TryDoCacheStore()
		{
			// Reached only after a cache miss, because a hit clears this stage's flag.
			if (!_cacheKey.HasValue)
				return;
			
			TProduct aggregateRootToCache;
			
			// Shares the live product when returning by reference; otherwise stores a duplicate so
			// later changes to Product do not reach the cache.
			if (ReturnCachedProductByReference)
				aggregateRootToCache = Product; // may be accessed by many threads!
			else
				aggregateRootToCache = Product.DuplicateMe();	// cached instance must be duplicated!
			
			Library.Cache.StoreObject( _cacheType, aggregateRootToCache, InvariantIdValue, _cacheKey.Value.DuplicateMe());
		}

		private void FinishCreation()
		{
			// Cleanup happens only for aggregate roots, and only when RetainCreatorContext is
			// false.
			if (Meta.IsAggregateRootOrSubtype)
			{
				if (!CreationSettings.RetainCreatorContext)
				{
					// finally relese the creation context only if requested to do so (means no recreation requested)
					Root.CleanUp();
				}
			}
		}

		internal override IProductComponentProxy CreateProxyImpl()
		{
			// Wraps the current Definition in a handle, and the definition activates the proxy for
			// it.
			var handle = new ComponentHandle<TDefinition>(Definition);

			return Definition.ActivateProductProxyInstance(handle);
		}

		internal override void SyncParameters()
		{
			// Without parameters there is nothing to sync; otherwise parameters are pushed into
			// the product, then the product is read back into the parameters.
			if (Parameters == null)
				return; 
			Meta.Parameters2Product(Parameters, Product, this);
			((ProductComponentClassMeta)Meta).Product2Parameters(Product, Parameters, this);
		}
	}
}
