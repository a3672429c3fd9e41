/*
 * Exposes the items of a ListDefinition through the repository interface, so editing code can
 * read, save, remove and reorder list entries by changing the list itself. The abstract base
 * resolves stubs to list items, either by index or through a lookup each subclass supplies. It
 * also opens child editing sessions and moves items up or down, renumbering every index after each
 * swap. The three nested variants differ in what each item's source holds: ids of referenced
 * entities, component definitions keyed by id, or value-object definitions addressed by position.
 * In both static variants, Remove and the stub-based Save raise a change message and mark
 * OwnerSession changed when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
	/// <summary>
	/// An fake repository that wraps a ListDefinition and manipulates the corresponding Product during processing.
	/// </summary>
	public abstract class ListDefinitionProxyRepository : FakeRepository, IHasMovableItems
	{
		/// <summary>
		/// The list being edited. Every read and write goes straight to it, so the repository's
		/// contents are exactly the list's items.
		/// </summary>
		internal ListDefinition /* ! */ DestinationList { get; }

		/// <summary>
		/// Gets a string that can be used to update UI, if needed.
		/// </summary>
		public string OwnerPropertyName => DestinationList.OwnerProperty?.FriendlyName ?? "List";

		/// <summary>
		/// May be null. The mutating methods use null-conditional calls on it, but
		/// CreateIsolatedChildSession dereferences it unconditionally.
		/// </summary>
		public DefinitionEditingSession /*?*/ OwnerSession { get; internal set; }

		/// <summary>
		/// The item meta is cast to ComplexComponentMeta for the base, so a list whose item meta is
		/// another type fails here with InvalidCastException.
		/// </summary>
		protected ListDefinitionProxyRepository(ListDefinition destinationList)
				: base((ComplexComponentMeta)destinationList.Meta.ItemMeta) {
			DestinationList = destinationList;
		}

		public override int Count => DestinationList.Count;
		
		/// <summary>
		/// Returns a <see cref="ListDefinitionItem"/> that matches the specified stub.
		/// </summary>
		public ListDefinitionItem /*!*/ GetItem(EntityStub /*!*/ stub) {
			Expect.ArgShouldNotBeNull(stub, nameof(stub));

			// Out-of-range indices are rejected first. With Count 3, Index 3 throws, Index 1
			// returns DestinationList[1], and Index -1 falls through to the subclass hook.
			if (stub.Index >= DestinationList.Count) {
				throw new ArgumentOutOfRangeException(nameof(stub), $"{nameof(stub)}.{nameof(EntityStub.Index)} == {stub.Index} is out of range!");
			}

			if (stub.Index >= 0) {
				return DestinationList[stub.Index];
			}

			ListDefinitionItem /*?*/ item = GetItemCustomImpl(stub);

			// The base hook returns null, so a negative-index stub is rejected unless a subclass
			// overrides the lookup.
			if (item == null) {
				throw new ArgumentException("Invalid stub!", nameof(stub));
			}

			return item;
		}

		/// <summary>
		/// Called only for stubs with a negative Index. Returning null makes GetItem throw
		/// ArgumentException.
		/// </summary>
		protected virtual ListDefinitionItem /*?*/ GetItemCustomImpl(EntityStub /*!*/ stub) {
			// Hook for derived classes.
			return null;
		}

		/// <summary>
		/// Passes this repository and the current OwnerSession, which may be null. OfReferenceItems
		/// overrides this to throw.
		/// </summary>
		public virtual DefinitionEditingSession /*!*/ CreateNonIsolatedChildSession(
				EntityStub /*!*/ referencedByStub,
				bool includedInSessionGraph = false) {
			return DefinitionEditingSession.CreateNonIsolatedChildSessionForProxyRepository(this, referencedByStub,
					OwnerSession, includedInSessionGraph);
		}

		public virtual DefinitionEditingSession /*!*/ CreateIsolatedChildSession(
				EntityStub /*!*/ referencedByStub,
				bool includedInSessionGraph = false) {
			// OwnerSession must be set, or this dereference throws. The recalculation runs before
			// the sub-session is created.
			OwnerSession.EditedRootDefinition.CalculateARQPForEachSubentry("");

			return DefinitionEditingSession.CreateIsolatedChildSubSessionForProxyRepository(this, referencedByStub,
					OwnerSession, includedInSessionGraph);
		}

		/// <summary>
		/// Only Index -1 triggers a search, matching each item's definition Id to stub.Id. Single
		/// throws if zero or several items match, and other negative values are returned unchanged.
		/// </summary>
		internal virtual int /*!*/ GetItemIndexBasedOnStub(EntityStub /*!*/ stub) {
			int index = stub.Index;

			if (index == -1) {
				index = DestinationList.IndexOf(DestinationList.Single(d => d.GetSourceAs<ProductComponentDefinition /*!*/>().Id == stub.Id));
			}

			return index;
		}

		/////////////////////////////////////////////////////////////////////////////////

		public class OfReferenceItems : ListDefinitionProxyRepository
		{
			/// <summary>
			/// Resolved from ItemMeta on every access. The list holds only ids, so stubs are
			/// fetched from this repository.
			/// </summary>
			private IAnyRepository DestinationRepository { get { return ItemMeta.GetRepository(); } }

			internal OfReferenceItems(ListDefinition destinationList) : base(destinationList) { }
						
			/// <summary>
			/// The only variant that returns true.
			/// </summary>
			public override bool UseSafeOperationsIfPossible => true;

			/// <summary>
			/// Whole objects are not served. Callers work with ids and stubs only.
			/// </summary>
			public override object TryGetSingle(EntityId /*!*/ key, IProductContext customContext = null) {
				throw new InvalidRepositoryOperationException(GetType(), "TryGetSingle");
			}
			public override IEnumerable<object> /*!<!>*/ GetAll() {
				throw new InvalidRepositoryOperationException(GetType(), "GetAll");
			}
			public override EntityStub TryGetEntityStub(EntityId/*!*/key) {
				// Membership is checked first, so an id not in the list yields null. An id that is
				// listed but missing from the destination repository throws
				// EntityNotFoundException instead.
				if (!GetAllIds().Contains(key)) {
					return null;
				}

				EntityStub stub = DestinationRepository.TryGetEntityStub(key);

				if (stub == null) {
					throw new EntityNotFoundException(DestinationRepository, key);
				}

				return stub;
			}
			public override IEnumerable<EntityStub /*!*/> /*!<!>*/ GetAllEntityStubs() {
				// The ids are materialized so that stubs[i] pairs with ids[i] when reporting a
				// missing entity.
				EntityId[] ids = GetAllIds().ToArray();
				EntityStub[] stubs = ids.Select(id => DestinationRepository.TryGetEntityStub(id)).ToArray();

				for (int i = 0; i < stubs.Length; i++) {
					if (stubs[i] == null) {
						throw new EntityNotFoundException(DestinationRepository, ids[i]);
					}
				}

				return stubs;
			}
			public override IEnumerable<EntityId /*!*/> /*!<!>*/ GetAllIds() {
				// Each item's source is an EntityId. The query is lazy and reflects the list as it
				// is at enumeration time.
				return DestinationList.Select(e => e.GetSourceAs<EntityId /*!*/>());
			}
			public override RepositoryChangeInfo Remove(EntityId /*!*/ key) {
				// Linear scan for the first item holding key; if the loop reaches Count, nothing
				// matched. With duplicates, only the first occurrence is removed.
				int index = 0;

				for (; index < DestinationList.Count; index++) {
					if (DestinationList[index].GetSourceAs<EntityId /*!*/>() == key) {
						break;
					}
				}

				if (index >= DestinationList.Count) {
					throw new EntityNotFoundException(this, key);
				}

				DestinationList.RemoveAt(index);

				return RepositoryChangeInfo.Removed;
			}
			public override RepositoryChangeInfo Save(object entity, EntityId originalId = null) {
				throw new InvalidRepositoryOperationException(GetType(), "Save(definitionObject)");
			}
			public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId /*!?*/ originalId = null) {
				// Without originalId this is add-if-absent: an id already listed returns Updated
				// and changes nothing. With originalId, the first item holding it is repointed to
				// the stub's id.
				if (originalId == null) {
					if (!GetAllIds().Contains(entityStub.Id)) {
						DestinationList.AddItemFrom(entityStub.Id);
						return RepositoryChangeInfo.Created;
					} else {
						return RepositoryChangeInfo.Updated;
					}
				} else {
					foreach (ListDefinitionItem /*!*/ d in DestinationList) {
						if (d.GetSourceAs<EntityId /*!*/>() == originalId) {
							d.Set(entityStub.Id, null);
							return RepositoryChangeInfo.Updated;
						}
					}

					throw new EntityNotFoundException(this, originalId);
				}
			}

			public override bool ContainsEntityWithId(EntityId /*!*/ key) {
				return GetAllIds().Contains(key);
			}

			/// <summary>
			/// First throws InvalidOperationException when no item holds stub.Id, so a missing
			/// match never reaches GetItem's null check.
			/// </summary>
			protected override ListDefinitionItem /*!*/ GetItemCustomImpl(EntityStub /*!*/ stub) {
				return DestinationList.First(i => i.GetSourceAs<EntityId /*!*/>() == stub.Id);
			}

			public override DefinitionEditingSession /*!*/ CreateNonIsolatedChildSession(
					EntityStub /*!*/ referencedByStub,
					bool includedInSessionGraph = false) {
				throw new NotSupportedException("CreateChildSession() is not supported by " + GetType().Name);
			}

			/// <summary>
			/// Same rule as the base, but each item's source is compared as an EntityId rather than
			/// through a definition's Id.
			/// </summary>
			internal override int /*!*/ GetItemIndexBasedOnStub(EntityStub /*!*/ stub) {
				int index = stub.Index;

				if (index == -1) {
					index = DestinationList.IndexOf(DestinationList.Single(d => d.GetSourceAs<EntityId /*!*/>() == stub.Id));
				}

				return index;
			}
		}

		/////////////////////////////////////////////////////////////////////////////////

		public class OfStaticEntityItems : ListDefinitionProxyRepository
		{
			internal OfStaticEntityItems(ListDefinition destinationList) : base(destinationList) { }
						
			public override bool UseSafeOperationsIfPossible => false;

			private ProductComponentDefinition /*?*/ FindDefinition(EntityId /*!*/ id) {
				int index;
				return FindDefinition(id, out index);
			}

			/// <summary>
			/// Returns the first definition whose Id equals id and its position. If none matches,
			/// index is set to -1 and the result is null.
			/// </summary>
			private ProductComponentDefinition /*?*/ FindDefinition(EntityId /*!*/ id, out int index) {
				index = 0;

				while (index < DestinationList.Count) {
					ProductComponentDefinition definition = DestinationList[index].GetSourceAs<ProductComponentDefinition /*!*/>();

					if (definition.Id == id) {
						return definition;
					}

					index++;
				}
				
				index = -1;

				return null;
			}

			public override object /*?*/ TryGetSingle(EntityId /*!*/ key, IProductContext customContext = null) {
				// Null when the id is absent; otherwise the result comes from
				// DuplicateWithARQPValues on the found definition.
				return FindDefinition(key)?.DuplicateWithARQPValues();
			}
			public override EntityStub /*?*/ TryGetEntityStub(EntityId /*!*/ key) {
				return FindDefinition(key)?.ToStub();
			}
			public override IEnumerable<object /*!*/> /*!<!>*/ GetAll() {
				return DestinationList.SubEntries.Select(e => e.ConvertSource<ProductComponentDefinition /*!*/>().DuplicateWithARQPValues());
			}
			public override IEnumerable<EntityStub /*!*/> /*!<!>*/ GetAllEntityStubs() {
				return DestinationList.SubEntries.Select(e => e.GetSourceAs<ProductComponentDefinition /*!*/>().ToStub());
			}
			public override IEnumerable<EntityId /*!*/> /*!<!>*/ GetAllIds() {
				return DestinationList.SubEntries.Select(e => e.GetSourceAs<ProductComponentDefinition /*!*/>().Id);
			}
			/// <summary>
			/// Finds the first item whose definition Id matches. When none matches, the exception
			/// carries a context string naming this method.
			/// </summary>
			public override RepositoryChangeInfo Remove(EntityId /*!*/ key) {
				int index = 0;

				for (; index < DestinationList.Count; index++) {
					if (DestinationList[index].GetSourceAs<ProductComponentDefinition /*!*/>().Id == key) {
						break;
					}
				}

				if (index >= DestinationList.Count) {
					throw new MissingEntityException(key, nameof(ListDefinitionProxyRepository) + "." + nameof(OfStaticEntityItems) + "." + nameof(Remove) + "():");
				}

				DestinationList.RemoveAt(index);

				// The message is raised after the item has left the list, then the session is
				// marked changed.
				TryInvokeChangedEvent(RepositoryChangedMessage.Removed(Type, key));

				OwnerSession?.TrySetChanged();

				return RepositoryChangeInfo.Removed;
			}
			public override RepositoryChangeInfo Save(object entity, EntityId /*!?*/ originalId = null) {
				Expect.ArgShouldNotBeNull(entity, nameof(entity));

				var definition = (ProductComponentDefinition)entity;						

				if (definition.Id == null) {
					throw new MissingIdException(definition);
				}

				// A given originalId names the entry to replace; otherwise the definition's own Id
				// is the match. For example, a null originalId with an unlisted Id appends and
				// returns Created, while an originalId found at index 2 sets item 2 and returns
				// Updated with both ids.
				EntityId /*!*/ matchId = originalId ?? definition.Id;

				ProductComponentDefinition /*?*/ existingDefinition = FindDefinition(matchId, out int index);
				
				if (originalId != null && existingDefinition == null) {
					throw new MissingEntityException(originalId);
				}

				RepositoryChangedMessage /*!*/ msg;

				if (existingDefinition == null) {
					DestinationList.AddItemFrom(definition);
					msg = RepositoryChangedMessage.Created(definition.Id, Type);
				} else {
					DestinationList[index].Set(definition, null);
					msg = RepositoryChangedMessage.Updated(definition.Id, originalId, Type);
				}

				// This overload does not mark OwnerSession changed.
				TryInvokeChangedEvent(msg);

				return msg.ChangeType;
			}
			public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId /*!?*/ originalId = null) {
				var classMeta = (ProductComponentClassMeta)ItemMeta;

				EntityId /*?*/ generatedId = null;

				if (classMeta.HasAutoGeneratedId()) {
					var tempDefinition = (ProductComponentDefinition)classMeta.Stub2Definition(entityStub);
					tempDefinition.Id = null;

					PropertyDefinition idProperty = tempDefinition.GetIdPropertyDefinition();
					idProperty.Set(null, null);
					idProperty.CurrentValueOption = ValueOption.Default;

					object product = tempDefinition.CreateProduct(null, null, CreationLevel.ConstructAndInit);
					string generatedValue = idProperty.Meta.GetValueInProduct(product) as string;

					if (!string.IsNullOrEmpty(generatedValue)) {
						generatedId = (EntityId)generatedValue;
					}
				}

				// A found definition makes the result Updated; otherwise it is Created. An
				// originalId that matches nothing throws.
				EntityId /*!*/ matchId = originalId ?? entityStub.Id;

				ProductComponentDefinition /*?*/ definition = FindDefinition(matchId);
				
				if (originalId != null && definition == null) {
					throw new MissingEntityException(originalId, nameof(ListDefinitionProxyRepository) + "." + nameof(OfStaticEntityItems) + "." + nameof(Save) + "():");
				}

				// The message reports the generated id when there is one, else the stub's id.
				EntityId /*!*/ messageId = generatedId ?? entityStub.Id;

				var msg = definition == null
						? RepositoryChangedMessage.Created(messageId, Type)
						: RepositoryChangedMessage.Updated(messageId, originalId, Type);

				// A missing definition is created from defaults. The stub's values are then copied
				// onto the existing or new definition, and an existing one stays in place without
				// being re-added.
				definition = definition ?? (ProductComponentDefinition)ItemMeta.CreateDefaultDefinitionObject();

				ItemMeta.Stub2Definition(entityStub, definition);

				// Applied after Stub2Definition, so the generated id overrides any id the stub
				// carried.
				if (generatedId != null) {
					PropertyDefinition idProperty = definition.GetIdPropertyDefinition();
					idProperty.CurrentValueOption = ValueOption.Default;
					idProperty.SetDefault(generatedId, null);
					definition.Id = generatedId;
				}

				if (msg.ChangeType == RepositoryChangeInfo.Created) {
					DestinationList.AddItemFrom(definition);
				}

				TryInvokeChangedEvent(msg);

				OwnerSession?.TrySetChanged();

				return msg.ChangeType;
			}

			public override bool ContainsEntityWithId(EntityId /*!*/ key) {
				return FindDefinition(key) != null;
			}

			protected override ListDefinitionItem /*!*/ GetItemCustomImpl(EntityStub /*!*/ stub) {
				return DestinationList.First(item => item.GetSourceAs<ProductComponentDefinition /*!*/>().Id == stub.Id);
			}
		}

		/// <summary>
		/// Items are addressed by position rather than id, so the EntityId-based lookup, Remove and
		/// object Save throw NotSupportedException. The int overloads do the index-based work.
		/// </summary>
		public class OfStaticValueObjectItems : ListDefinitionProxyRepository, IAnyOrderedRepository
		{
			public override bool UseSafeOperationsIfPossible => false;

			public OfStaticValueObjectItems(ListDefinition destinationList) : base(destinationList) { }

			public override object /*?*/ TryGetSingle(EntityId /*!*/ key, IProductContext customContext = null) {
				throw new NotSupportedException();
			}
			public override IEnumerable<object /*!*/> /*!<!>*/ GetAll() {
				return DestinationList.Select(x => x.GetSourceAs<ProductComponentDefinition /*!*/>());
			}

			/// <summary>
			/// The stub carries the item's Index, so index-based Save and the base GetItem can
			/// locate the item again.
			/// </summary>
			protected EntityStub /*!*/ ItemToStub(ListDefinitionItem /*!*/ item) {
				EntityStub /*!*/ stub = item.GetSourceAs<ProductComponentDefinition /*!*/>().ToStub();
				stub.Index = item.Index;
				return stub;
			}
			public override IEnumerable<EntityStub /*!*/> /*!<!>*/ GetAllEntityStubs() {
				return DestinationList.Select(ItemToStub);
			}
			public override IEnumerable<EntityId /*!*/> /*!<!>*/ GetAllIds() {
				return DestinationList.Select(i => i.GetSourceAs<ProductComponentDefinition /*!*/>().Id);
			}
			public override RepositoryChangeInfo Remove(EntityId /*!*/ key) {
				throw new NotSupportedException();
			}
			public override RepositoryChangeInfo Save(object /*!*/ entity, EntityId /*!?*/ originalId = null) {
				throw new NotSupportedException();
			}
			public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId /*!?*/ originalId = null) {
				// Replacing by id is unsupported here; the stub's Index decides the action
				// instead.
				if (originalId != null) {
					throw new NotSupportedException();
				}

				int index = entityStub.Index;

				ProductComponentDefinition definition;

				RepositoryChangedMessage msg;

				// With Count 2, Index -1 appends a new item at index 2 and reports Created(2).
				// Index 1 updates the existing definition in place, and Index 2 throws.
				if (entityStub.Index < 0) {
					index = DestinationList.Count;					
					definition = (ProductComponentDefinition)ItemMeta.CreateDefaultDefinitionObject();
					ItemMeta.Stub2Definition(entityStub, definition);
					// The new definition is wrapped in a ListDefinitionItem and added directly,
					// unlike the other variants, which use AddItemFrom.
					var listItem = new ListDefinitionItem(DestinationList, definition);
					DestinationList.Add(listItem);
					msg = RepositoryChangedMessage.Created(index, Type);
				} else if (entityStub.Index < DestinationList.Count) {
					definition = DestinationList[entityStub.Index].GetSourceAs<ProductComponentDefinition /*!*/>();
					ItemMeta.Stub2Definition(entityStub, definition);
					msg = RepositoryChangedMessage.Updated(index, -1, Type);
				} else {
					throw new ArgumentOutOfRangeException();
				}
				
				TryInvokeChangedEvent(msg);

				OwnerSession?.TrySetChanged();

				return msg.ChangeType;
			}
			
			/// <summary>
			/// An out-of-range index yields null instead of throwing.
			/// </summary>
			public EntityStub TryGetEntityStub(int index) {
				return index < 0 || index >= DestinationList.Count
						? null
						: ItemToStub(DestinationList[index]);
			}
			public override EntityStub TryGetEntityStub(EntityId /*!*/ key) {
				throw new NotSupportedException();
			}
			public object /*?*/ TryGetSingle(int index, IProductContext customContext = null) {
				return index < 0 || index >= DestinationList.Count
						? null
						: DestinationList[index].GetSourceAs<ProductComponentDefinition /*!*/>();
			}
			/// <summary>
			/// After removal, every item is renumbered so later stubs' indices shift down. Removing
			/// index 1 from three items leaves indices 0 and 1.
			/// </summary>
			public RepositoryChangeInfo Remove(int index) {
				DestinationList.RemoveAt(index);
				TryInvokeChangedEvent(RepositoryChangedMessage.Removed<EntityStub>(index, null));
				OwnerSession?.TrySetChanged();
				
				SetListDefinitionIndices();

				return RepositoryChangeInfo.Removed;
			}
			/// <summary>
			/// Uses the same rule as the stub Save: a negative index appends, an index below Count
			/// updates and anything larger throws. It neither renumbers nor marks the session
			/// changed.
			/// </summary>
			public RepositoryChangeInfo Save(int index, object /*!*/ value) {
				RepositoryChangedMessage msg;

				if (index < 0) {
					index = DestinationList.Count;
					DestinationList.AddItemFrom(value);
					msg = RepositoryChangedMessage.Created(index, Type);
				} else if (index < DestinationList.Count) {
					DestinationList[index].Set(value, null);
					msg = RepositoryChangedMessage.Updated(index, -1, Type);
				} else {
					throw new ArgumentOutOfRangeException();
				}
				
				TryInvokeChangedEvent(msg);

				return msg.ChangeType;
			}
		}

		/////////////////////////////////////////////////////////////////////////////////
				
		public void SetListDefinitionIndices()
		{
			// Assigns positions 0 to Count-1 in enumeration order, keeping stub indices consistent
			// with list order after a swap or removal.
			int counter = 0;
			foreach (var item in DestinationList)
			{
				item.Index = counter;
				counter++;
			}
		}
		public void MoveDown(EntityStub stub)
		{
			// The last item cannot move down. With Count 4, index 3 returns unchanged, while index
			// 1 swaps with 2.
			int index = GetItemIndexBasedOnStub(stub);

			if (index == DestinationList.Count - 1)
				return;

			// The swap renumbers the two items; the whole list is renumbered below.
			DestinationList.Swap(index, index + 1);

			SetListDefinitionIndices();
		}

		public void MoveUp(EntityStub stub)
		{
			// The first item cannot move up. Otherwise it swaps with its predecessor and the list
			// is renumbered.
			int index = GetItemIndexBasedOnStub(stub);

			if (index == 0)
				return;

			DestinationList.Swap(index, index - 1);

			SetListDefinitionIndices();
		}

		internal int GetItemIndexBasedOnDefinition(ProductComponentDefinition definition)
		{
			// Single requires exactly one item whose source definition equals the argument under
			// ==. Otherwise it throws.
			return DestinationList.IndexOf(DestinationList.Single(d => d.GetSourceAs<ProductComponentDefinition>() == definition));
		}
	}
}
