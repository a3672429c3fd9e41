/*
 * Holds the items of a list-typed property definition and keeps each item's Index equal to its
 * position, using OnAdded to renumber during Add, Insert and RemoveAt. Items must be created for
 * this list, through CreateItem or AddItemFrom, and must not be added yet; Check enforces this
 * before Add and Insert. Add, Insert, RemoveAt and Clear raise events for listeners. Duplicate
 * builds a clone through the duplication context, points it at the cloned owner property and
 * copies each item's source. The generic subclass supplies Meta, the proxy list type and the clone
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.ModelMapping.Data;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.Utils.Editing;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM
{
	public abstract class ListDefinition : ComplexComponentDefinition, IList<ListDefinitionItem>, IDuplicatable
	{
		/// <summary>
		/// Narrows the base Meta; the cast throws if a meta that is not a list meta was stored.
		/// </summary>
		public new ListClassMeta Meta
        {
			get { return (ListClassMeta)base.Meta; }
			protected set { base.Meta = value; }
		}
		public sealed override IEnumerable<DefinitionSubEntry> SubEntries
		{
			get { return _items; }
		}
		#region Nested Types
		public event EventHandler<ListModificationEventArgs> ItemAdded;
		public event EventHandler<ListModificationEventArgs> ItemRemoved;
		public event EventHandler<ListModificationEventArgs> Cleared;

		public class ListModificationEventArgs : EventArgs
		{
			public ColleciontModificationType Type { get; private set; }
			public ListDefinitionItem ListItem { get; private set; }
			public ListModificationEventArgs(ListDefinitionItem listItem, ColleciontModificationType type)
			{
				Type = type;
				ListItem = listItem;
			}
		}
		#endregion
		protected readonly IList<ListDefinitionItem> _items = new List<ListDefinitionItem>();

		public int Count
		{
			get { return _items.Count; }
		}

		public ListDefinitionItem CreateItem(object valueSource = null)
		{
			// OwnerProperty is read only when no source is given; in that case a reference-valued
			// list starts the item with EntityId.NullId instead of null.
			if (valueSource == null && ((IListPropertyMeta)OwnerProperty.Meta).ItemValueOption == ValueOption.Reference)
			{
				valueSource = EntityId.NullId;
			}
			return new ListDefinitionItem(this, valueSource);
		}
		public ListDefinitionItem AddItemFrom(object valueSource)
		{
			var item = CreateItem(valueSource);
			Add(item);
			return item;
		}
		public bool RemoveItemOf(object valueSource)
		{
			// Matches the first item whose source is the very same object, compared by reference,
			// and returns false when no item matches.
			var item = _items.FirstOrDefault(i => i.Implementation.SourceObject == valueSource);
			return item != null && Remove(item);
		}

		internal string ItemARQPFormatString = "{0}";
		#region IList & ICollection implementation
		public IEnumerator<ListDefinitionItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		private void Check(ListDefinitionItem item, bool mustNotBeAdded = false)
		{
			if (item.Owner != this)
			{
				throw new InvalidOperationException(string.Format("{0} does not belong to this list!", item));
			}
			// An Index of zero or more counts as already placed in a list.
			if (mustNotBeAdded && item.Index >= 0)
			{
				throw new InvalidOperationException(string.Format("{0} already added! Consider adding a new item!", item));
			}
		}

		public void Add(ListDefinitionItem item)
		{
			Check(item, mustNotBeAdded: true);
			_items.Add(item);
			item.OnAdded(_items.Count - 1);
			if (ItemAdded != null)
			{
				ItemAdded(this, new ListModificationEventArgs(item, ColleciontModificationType.Addition));
			}
		}

		public void Clear()
		{
			// Items are dropped without OnRemoved and without per-item ItemRemoved events;
			// listeners get a single Cleared event whose ListItem is null.
			_items.Clear();
			if (Cleared != null)
			{
				Cleared(this, new ListModificationEventArgs(null, ColleciontModificationType.Clear));
			}
		}

		public bool Contains(ListDefinitionItem item)
		{
			return _items.Contains(item);
		}

		public void CopyTo(ListDefinitionItem[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public bool Remove(ListDefinitionItem item)
		{
			// Searches the backing list rather than calling IndexOf below, so an item from another
			// list returns false instead of throwing.
			int index = _items.IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}
		public int IndexOf(ListDefinitionItem item)
		{
			// Returns the item's stored Index without searching, so it depends on the renumbering
			// done by the methods that change the list.
			Check(item);
			return item.Index;
		}

		public void Insert(int index, ListDefinitionItem item)
		{
			Check(item, mustNotBeAdded: true);
			_items.Insert(index, item);
			// Items after the insert point get their shifted Index values, then the inserted item is
			// updated.
			for (int i = index + 1; i < _items.Count; i++)
			{
				_items[i].OnAdded(i);
			}
			item.OnAdded(index);
			if (ItemAdded != null)
			{
				ItemAdded(this, new ListModificationEventArgs(item, ColleciontModificationType.Addition));
			}
		}

		public void RemoveAt(int index)
		{
			if (index >= _items.Count)
				{ throw new ArgumentOutOfRangeException("index"); }
			var item = _items[index];
			_items.RemoveAt(index);
			// Items after the removed one move down by one and are renumbered; for example,
			// removing index 1 of four items gives the old items 2 and 3 the indexes 1 and 2.
			for (int i = index; i < _items.Count; i++)
			{
				_items[i].OnAdded(i);
			}
			// Listeners run before OnRemoved is called on the removed item.
			if (ItemRemoved != null)
			{
				ItemRemoved(this, new ListModificationEventArgs(item, ColleciontModificationType.Removal));
			}
			item.OnRemoved();
		}

		public ListDefinitionItem this[int index]
		{
			get { return _items[index]; }
			// Replacing an item through the indexer is not supported and always throws.
			set { throw new InvalidOperationException(); }
		}
		public bool IsReadOnly
		{
			get { return false; }
		}
		#endregion
		#region  Cloning
		object IDuplicatable.Duplicate(DuplicationContext ctx)
		{
			return Duplicate(ctx);
		}

		protected abstract ListDefinition CreateClone(DuplicationContext ctx);

		public virtual ListDefinition Duplicate(DuplicationContext ctx)
		{
			var clone = CreateClone(ctx);
			if (OwnerProperty != null)
			{
				// Looks up the clone of the owning property made earlier in the same context; if
				// there is none and missing owners are allowed, the clone gets a null owner.
				var colonedOwnerProperty = ctx.TryFindClone<PropertyDefinition>(OwnerProperty);
				if (colonedOwnerProperty == null &&
					!ctx.Settings.GetOrCreate<DefinitionDuplicationSettings>().AllowMissingOwnerProperties)
				{
					throw new InvalidOperationException("Missing OwnerProperty clone with DefinitionDuplicationSettings.AllowMissingOwnerProperties == false!");
				}
				clone.AssignToProperty(colonedOwnerProperty);
			}
			FillClone(ctx, clone);
			return clone;
		}

		protected virtual void FillClone(DuplicationContext ctx, ListDefinition clone)
		{
			var duplSettings = ctx.Settings.GetOrCreate<DefinitionDuplicationSettings>();
			foreach (var item in _items)
			{
				// Each copy is a new item of the clone that keeps the original's list property
				// meta; its source is duplicated through the context.
				var cloneItem = new ListDefinitionItem(clone)
				{
					OwnerListPropertyMeta = item.OwnerListPropertyMeta,
				};
				//we cast to object for situation when SourceObject is IDuplicatable but we don't want to clone it (like EntityId)
				object clonedImpl = ctx.Duplicate<object>(item.Implementation.SourceObject);
				cloneItem.Set(clonedImpl, null);
				// Item paths and the ARQPCalculated flag are copied only when the settings ask for
				// it; otherwise they are left unset on the clone.
				if (duplSettings.DuplicateEntityQualifiedPathValues)
				{
					cloneItem.AggregateRootQualifiedPath = item.AggregateRootQualifiedPath;
				}
				// Adding through Add numbers the item and raises the clone's ItemAdded event.
				clone.Add(cloneItem);
			}
			if (duplSettings.DuplicateEntityQualifiedPathValues)
			{
                clone.ARQPCalculated = this.ARQPCalculated;
			}
		}
		#endregion
		public virtual void MapInto<TContext, TNode>(TContext ctx, TNode node) where TContext : IKeyValueSerializerContext<TContext, TNode> where TNode : class
		{
			ctx.Map(this, node);
		}
		internal override void CalculateARQPForEachSubentry(string basePath = "")
		{
			// Pads item indexes to the number of digits in Count before the base walk runs: for 12
			// items, Log10(12)+1 is 2.08, which truncates to 2, giving the format {0:D2}.
			ItemARQPFormatString = string.Format("{{0:D{0}}}", (int)(System.Math.Log10(Count) + 1));
			base.CalculateARQPForEachSubentry(basePath);
		}
		public ListDefinitionProxyRepository CreateProxyRepository()
		{
			var listPropMeta = (IListPropertyMeta)OwnerProperty.Meta;
			// Static items get a repository chosen by whether the item class has the Entity trait,
			// reference items get their own repository, and any other value option throws.
			if (listPropMeta.ItemValueOption == ValueOption.Static)
			{
				if (listPropMeta.ValueClassMeta.ItemMeta.Traits.HasAll(ClassTraits.Entity))
				{
					return new ListDefinitionProxyRepository.OfStaticEntityItems(this);
				}
				return new ListDefinitionProxyRepository.OfStaticValueObjectItems(this);
			}
			if (listPropMeta.ItemValueOption == ValueOption.Reference)
			{
				return new ListDefinitionProxyRepository.OfReferenceItems(this);
			}
			throw new NotSupportedException("CreateProxyRepository(): unsupported ValueOption!");
		}

		/// <summary>
		/// The two items' Index values follow the swap; no listener is told of it.
		/// </summary>
		public void Swap(int indexA, int indexB)
		{
			var tmp = _items[indexA];
			_items[indexA] = _items[indexB];
			_items[indexB] = tmp;
			_items[indexA].Index = indexA;
			_items[indexB].Index = indexB;
		}
    }

    public class ListDefinition<TItemProduct> : ListDefinition
	{
		/// <summary>
		/// Meta is looked up by the runtime type, so a derived list class gets its own meta.
		/// </summary>
		internal override void Init(MetaObjectRegistry registry)
		{
			Meta = (ListClassMeta)registry.GetClassMeta(GetType());
		}

		protected override IProductComponentProxy ActivateNonScriptedProxyInstanceImpl(ComponentHandle handle)
		{
			return new ProductComponentList<TItemProduct>(handle);
		}

		protected override ListDefinition CreateClone(DuplicationContext ctx)
		{
			var meta = Meta;
			// When cloning into a different library, the meta is resolved again in that library by
			// definition type, so the clone belongs to the target library.
			if (ctx.Library != null && meta.Library != ctx.Library)
			{
				meta = (ListClassMeta)ctx.Library.GetClassMeta(Meta.DefinitionClrType);
			}
			return (ListDefinition)ctx.CreateDefinition(meta);
		}

		public IList<TItemProduct> CreateProduct(ProductCreationContext ctx)
		{
			// The product is created from this list's meta with no parameters and cast to the list
			// of item products.
			return (IList<TItemProduct>)ctx.CreateProduct(Meta, null, CreationLevel.ConstructAndInit);
		}
	}
}
