/*
 * Holds collection contents recorded during deserialization, before referenced objects can be
 * resolved. Each item is a plain value, a GUID reference or a pair. CreateCollection later asks
 * the assigned serializer to allocate the collection for the item count, add each item by index,
 * resolving references through the context, and finish the collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Welnevan.Serialization.Serializers;

namespace Welnevan.Serialization
{
	abstract class WeakCollectionItem
	{
		public abstract object GetObject(DeserializationContext context, FieldInfo field, out bool found);
	}

	class FakeWeakCollectionItem : WeakCollectionItem
	{
		private object mValue;
		public FakeWeakCollectionItem(object value) { mValue = value; }

		/// <summary>
		/// found is always true: the value was already deserialized.
		/// </summary>
		public override object GetObject(DeserializationContext context, FieldInfo field, out bool found)
		{
			found = true;
			return mValue;
		}
	}

	class ObjectReference : WeakCollectionItem
	{
		private Guid mId;
		public ObjectReference(Guid pId) { mId = pId; }

		public override object GetObject(DeserializationContext context, FieldInfo field, out bool found)
		{
			// Both the object and found come from the context's lookup by id.
			return context.GetObject(mId, field, out found);
		}
	}


	/// <summary>
	/// Holds two items, such as a key and a value; its own GetObject always throws, so a serializer
	/// must read Item1 and Item2.
	/// </summary>
	class WeakItemPair : WeakCollectionItem
	{
		public WeakCollectionItem Item1 { get; private set; }
		public WeakCollectionItem Item2 { get; private set; }

		public WeakItemPair(WeakCollectionItem item1, WeakCollectionItem item2)
		{
			Item1 = item1;
			Item2 = item2;
		}

		public override object GetObject(DeserializationContext context, FieldInfo field, out bool found)
		{
			throw new InvalidOperationException("nemhívódhatmeg");
		}
	}

	class WeakCollectionDefinition
	{
		internal ICollectionSerializer AssignedSerializer { get; set; }
		private List<WeakCollectionItem> mItems = new List<WeakCollectionItem>();

		public WeakCollectionDefinition(ICollectionSerializer pAssignedSerializer, Type pCollectionType)
		{
			AssignedSerializer = pAssignedSerializer;
			mCollectionType = pCollectionType;
			
		}
		private Type mCollectionType;

		public void Add(WeakCollectionItem pItem)
		{
			mItems.Add(pItem);
		}

		public object CreateCollection(DeserializationContext pContext, FieldInfo field)
		{
			// The item count is passed up front so the serializer can size the collection, for
			// example an array.
			var collection = AssignedSerializer.CreateCollection(mCollectionType, mItems.Count);
			for (int i = 0; i < mItems.Count; i++)
			{
				AssignedSerializer.AddItemInstanceByWeakItem(collection, mItems[i], i, pContext, field);
			}
			// The result of EndConstruction is returned, not the instance built above, so the
			// serializer may replace it.
			return AssignedSerializer.EndConstruction(mCollectionType, collection);
		}
	}
}
