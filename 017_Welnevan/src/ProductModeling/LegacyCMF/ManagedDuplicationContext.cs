
/*
 * Duplicates objects through a shared cache of managed objects keyed by type and id. An object
 * with a managed id returns its cached copy if one exists. Otherwise the base class clones it and
 * the clone is cached under that id.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ManagedDuplicationContext : DuplicationContext
	{
		/// <summary>
		/// The container given to the constructor is cast on every access, so it must implement
		/// IObjectCache.
		/// </summary>
		private IObjectCache Cache { get { return (IObjectCache)ParentContainer; } }
		public ManagedDuplicationContext(ILibrary library, IObjectContainer cache) : base(library, cache, null)
		{
		}

		public override T Duplicate<T>(T obj)
		{
			if (obj == null)
			{
				return default(T);
			}
			var managedId = TryGetManagedId(obj);
			if (managedId != null)
			{
				object clone = Cache.GetObject(obj.GetType().Unproxy(), managedId, null, null);
				if (clone != null)
				{
					return (T)clone;
				}
			}
			object result = base.Duplicate<T>(obj);
			if (result != null && managedId != null)
			{
                Cache.StoreObject(result.GetType().Unproxy(), result, managedId, null);
			}
			return (T)result;
		}

		private string TryGetManagedId(object obj)
		{
			IObjectManager manager = Library.GetManager(obj.GetType());
			// Objects with no manager, or one without ids, get null and bypass the cache.
			if (manager != null && manager.IsObjectManaged && manager.HasId)
			{
				return manager.GetObjectId(obj);
			}
			return null;
		}

		public override void StoreClone(object original, object clone)
		{
			base.StoreClone(original, clone);
			// The id is read from the clone, not the original.
			var managedId = TryGetManagedId(clone);
			if (managedId != null)
			{
                Cache.StoreObject(clone.GetType().Unproxy(), clone, managedId, null);
			}
		}

		protected override void ObjectIdChanged(IObjectManager manager, object obj, string prevId)
		{
			Cache.ChangeIdOfManagedObject(manager, obj, prevId);
		}
	}
}
