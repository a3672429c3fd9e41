/*
 * Mappers that convert product component definitions to and from key/value nodes of a generic tree
 * type TNode, working through serializer and deserializer contexts. GlobalKeys names the node keys
 * that both directions use. The base fixture set converts value options and entity ids to strings.
 * The product fixtures write a definition's id and each property as a child node named after the
 * property, and each property or list item stores its value according to its value option.
 * ProductDeserializer reads the same layout back, so a change to a key or to the stored shape on
 * one side must be mirrored on the other.
 */
using System;

using Welnevan.ModelMapping.Data;
using Welnevan.ModelMapping;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.Data.Serialization
{
    public static class GlobalKeys
    {

        public const string Id = "Id";
        public const string Value = "Value";
        public const string ForeignId = "ForeignId";
        public const string ValueOption = "ValueOption";
        public const string Class = "Class";
		public const string ItemValueOption = "ItemValueOption";

		public static DefinitionDOM.MetaObjects.ClassMeta TryGetActualSubclassMeta <TNode, TDeserializerContext> (this TDeserializerContext ctx, TNode node) where TNode : class where TDeserializerContext : IProductComponentDeserializerContext<TDeserializerContext, TNode>
		{
			// Reads the Class key that is written when a value's actual class differs from its
			// declared one. Null means no key, and the caller then uses the declared class.
			string typeString = ctx.LookupPrimitive<string>(node, Class);
			if (typeString == null)
				return null;

			return ctx.Library.MetaObjectRegistry.GetClassMeta(typeString);
		}

	}


    public class SerializationFixturesBase<TSerializerContext, TDeserializerContext, TNode>
		: ISerializationFixtureSet<TSerializerContext, TDeserializerContext, TNode>
		where TSerializerContext : IKeyValueSerializerContext<TSerializerContext, TNode>
		where TDeserializerContext : IKeyValueDeserializerContext<TDeserializerContext, TNode>
		where TNode : class
	{
		public class ValueOptionSerializers : IValueMapper<DefinitionDOM.MetaObjects.ValueOption, string, TSerializerContext> , IValueMapper<ValueOptionKind, string, TSerializerContext>, IValueMapper<string, DefinitionDOM.MetaObjects.ValueOption, TDeserializerContext>
		{
			/// <summary>
			/// Each mapper in this class accepts every instance of its source type.
			/// </summary>
			public bool CanMapInstance (DefinitionDOM.MetaObjects.ValueOption source, TSerializerContext ctx) { return true; }

			public bool CanMapInstance (ValueOptionKind source, TSerializerContext ctx) { return true; }

			public bool CanMapInstance (string source, TDeserializerContext ctx) { return true; }


			public string Map (DefinitionDOM.MetaObjects.ValueOption source, TSerializerContext ctx) { 
				// A value option is written as the name of its kind and nothing more.
				return this.Map(source.Kind,ctx); 
			}

			public string Map (ValueOptionKind source, TSerializerContext ctx) { 
				return EnumHelper<ValueOptionKind>.ToString(source); 
			}

			public DefinitionDOM.MetaObjects.ValueOption Map (string source, TDeserializerContext ctx) { 
				// Parsing is case-sensitive, and the option is rebuilt from its kind through
				// ValueOption.FromKind.
				return DefinitionDOM.MetaObjects.ValueOption.FromKind(EnumHelper<ValueOptionKind>.Parse(source, ignoreCase: false, fallThruToDefault: true)); 
			}
		}

		public class EntityIdSerializers : IValueMapper<EntityId, string, TSerializerContext>, IValueMapper<string, EntityId, TDeserializerContext>
		{
			public bool CanMapInstance (EntityId source, TSerializerContext ctx) { return true; }

			public bool CanMapInstance (string source, TDeserializerContext ctx) { return true; }


			public string Map (EntityId source, TSerializerContext ctx) { 
				// Ids are written as their DisplayString and read back through
				// EntityId.FromAnyString, so the round trip depends on FromAnyString accepting
				// that form.
				return source.DisplayString; 
			}

			public EntityId Map (string source, TDeserializerContext ctx) { 
				return EntityId.FromAnyString(source);
			}
		}
	}


    public class BasicProductComponentSerializationFixtures<TSerializerContext, TDeserializerContext, TNode>
		: SerializationFixturesBase<TSerializerContext, TDeserializerContext, TNode>
		where TSerializerContext : IProductComponentSerializerContext<TSerializerContext, TNode>
		where TDeserializerContext : IProductComponentDeserializerContext<TDeserializerContext, TNode>
		where TNode : class
	{
		public class DefinitionSerializers : IObjectMapper<DefinitionDOM.ProductComponentDefinition, TNode, TSerializerContext>, IObjectMapper<DefinitionDOM.PropertyDefinition, TNode, TSerializerContext>, IObjectMapper<DefinitionDOM.ListDefinition, TNode, TSerializerContext>, IObjectMapper<DefinitionDOM.ListDefinitionItem, TNode, TSerializerContext>, IObjectMapper<DefinitionDOM.DefinitionSubEntry, TNode, TSerializerContext>
		{
			public void Map (DefinitionDOM.ProductComponentDefinition source, TNode node, TSerializerContext ctx)
			{
				DefinitionDOM.MetaObjects.ProductComponentClassMeta meta = source.Meta;

				// Only aggregate roots or their subtypes get an Id key. Other definitions are
				// written without one, and the deserializer may then derive the id from the meta's
				// IdProperty.
				if (source.Id != null && meta.IsAggregateRootOrSubtype) {
					if (source.Id.Value == null)
						throw new InvalidOperationException("WUT?");
					ctx.StorePrimitive(source.Id, node, GlobalKeys.Id);
				}

				foreach (var prop in source.Properties) {
					// Each property becomes a composite child keyed by its name, which is the name
					// ProductDeserializer looks up with TryFindChild.
					ctx.StoreComposite(prop, node, prop.Name);
				}
			}



			public void Map (DefinitionDOM.PropertyDefinition source, TNode node, TSerializerContext ctx)
			{
				var valueOption = source.CurrentValueOption;
				ctx.StorePrimitive(valueOption, node, GlobalKeys.ValueOption);

				// store value class
				if (!source.DeclaredValueClassMeta.Equals(source.ActualValueClassMeta)) {
					string classSpec = source.ActualValueClassMeta.SimpleName;
					ctx.StorePrimitive(classSpec, node, GlobalKeys.Class);
				}

				this.Map((DefinitionDOM.DefinitionSubEntry)source, node, ctx);
			}

			public void Map (DefinitionDOM.ListDefinition source, TNode node, TSerializerContext ctx)
			{
				var list = source;
				var node1 = node;
				// Each item's key is the simple name of its actual value class, and the reader
				// resolves the item class from that key with GetOwnKey. Items therefore carry no
				// Class or ValueOption entry of their own.
				ctx.StoreCollectionOfCompositeObjects(list, node1, null, i => i.ActualValueClassMeta.SimpleName);
			}



			public void Map (DefinitionDOM.ListDefinitionItem source, TNode node, TSerializerContext ctx)
			{
				this.Map((DefinitionDOM.DefinitionSubEntry)source, node, ctx);
			}

			public void Map (DefinitionDOM.DefinitionSubEntry source, TNode node, TSerializerContext ctx)
			{
				var value = source.Implementation.SourceObject;

				// The stored shape depends on the current value option. Reference stores the
				// EntityId under ForeignId. Static stores a script as a blob, a primitive under
				// Value, or a composite through its meta into this node. Default stores nothing
				// because the reader recreates the default value. Any other kind throws.
				switch (source.CurrentValueOption.Kind) {
					case ValueOptionKind.Reference:
						// For a Reference the source object must be an EntityId, or this cast
						// throws.
						EntityId valueId = (EntityId)value;
						ctx.StorePrimitive(valueId, node, GlobalKeys.ForeignId);
						break;
					case ValueOptionKind.Static:
						DefinitionDOM.MetaObjects.ClassMeta valueClassMeta = source.ActualValueClassMeta;

						// is script
						if (source.IsScript) {
							string script = (string)value;
							ctx.StoreBlob(script, node, null);
							break;
						}

						// atomic value
						if (valueClassMeta.IsPrimitiveType) {
							var atomicValueClassMeta = (DefinitionDOM.MetaObjects.PrimitiveClassMeta)valueClassMeta;
							atomicValueClassMeta.StoreInstance<TSerializerContext, TNode>(ctx, value, node, GlobalKeys.Value);
						}
							// composite object
						else {
							var valueContainerClassMeta = (DefinitionDOM.MetaObjects.ComplexComponentMeta)valueClassMeta;
							valueContainerClassMeta.MapDefinition(ctx, value, node);
						}
						break;
					case ValueOptionKind.Default:
						// don't store anything
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// maps given node contents into the given destination object
		/// </summary>
		public class ProductDeserializer : IObjectMapper<TNode, DefinitionDOM.ProductComponentDefinition, TDeserializerContext>, IObjectMapper<TNode, DefinitionDOM.ListDefinition, TDeserializerContext>, IObjectMapper<TNode, DefinitionDOM.ListDefinitionItem, TDeserializerContext>, IObjectMapper<TNode, DefinitionDOM.PropertyDefinition, TDeserializerContext>
		{
			public void Map (TNode source, DefinitionDOM.ProductComponentDefinition destination, TDeserializerContext ctx)
			{
				// A missing Id key yields null and leaves the destination's existing id in place.
				EntityId id = ctx.LookupPrimitive<EntityId>(source, GlobalKeys.Id);
				if (id != null)
					destination.Id = id;

				foreach (var propDef in destination.Properties) {
					// Properties without a matching child node keep their current values.
					var valueNode = ctx.TryFindChild(source, propDef.Name);
					if (valueNode != null)
						ctx.Map(valueNode, propDef);
				}

				DefinitionDOM.MetaObjects.ProductComponentClassMeta meta = destination.Meta;

				// handle id
				if (destination.Id == null && meta.IdProperty != null) {
					var idPropDef = destination.GetPropertyDefinition(meta.IdProperty.Name);
					destination.Id = (EntityId)idPropDef.ConvertSource<string>();
				}

				// Defaults are initialized last, after the id and properties have been read.
				meta.InitDefinitionDefaults(destination);
			}

			public void Map (TNode node, DefinitionDOM.ListDefinition list, TDeserializerContext ctx)
			{
				foreach (var valueNode in ctx.EnumerateComplexChildren(node)) {
					// Each complex child becomes a new item that is filled before it is appended,
					// so list order follows the order in which the context enumerates the
					// children.
					var item = list.CreateItem();
					this.Map(valueNode, item, ctx);

					list.Add(item);
				}
			}

			public void Map (TNode node, DefinitionDOM.ListDefinitionItem item, TDeserializerContext ctx)
			{
				// A list item's value option comes from the owning list property's ItemValueOption
				// rather than from the node. The round trip assumes the item was written with that
				// same option.
				var itemValueOption = item.OwnerListPropertyMeta.ItemValueOption;
				string itemClassSpec = ctx.GetOwnKey(node);
				DefinitionDOM.MetaObjects.ClassMeta itemClassMeta = ctx.Library.MetaObjectRegistry.GetClassMeta(itemClassSpec);

				UnmapEntry(node, item, ctx, itemValueOption, itemClassMeta);
			}

			public void Map (TNode node, DefinitionDOM.PropertyDefinition destination, TDeserializerContext ctx)
			{
				var valueOption = ctx.LookupPrimitive<DefinitionDOM.MetaObjects.ValueOption>(node, GlobalKeys.ValueOption);
				// Falls back to the declared class when the node has no Class key.
				var nodeValueClass = ctx.TryGetActualSubclassMeta(node) ?? destination.DeclaredValueClassMeta;

				UnmapEntry(node, destination, ctx, valueOption, nodeValueClass);
			}

			public static DefinitionDOM.MetaObjects.ClassMeta TryGetActualSubclass (TNode node, TDeserializerContext ctx, DefinitionDOM.MetaObjects.ClassMeta actualSubclass)
			{
				string typeString = ctx.LookupPrimitive<string>(node, GlobalKeys.Class);
				if (typeString != null)
					actualSubclass = ctx.Library.MetaObjectRegistry.GetClassMeta(typeString);
				return actualSubclass;
			}

			/// <summary>
			/// Mirrors the serializer's switch on the value option kind and produces the value to
			/// set. Option and value are then applied together through SwitchValueOptionAndSet with
			/// the context's product context.
			/// </summary>
			static private void UnmapEntry (TNode node, DefinitionDOM.DefinitionSubEntry destination, TDeserializerContext ctx, DefinitionDOM.MetaObjects.ValueOption valueOption, DefinitionDOM.MetaObjects.ClassMeta actualSubclass)
			{
				object value;
				switch (valueOption.Kind) {
					case ValueOptionKind.Default:
						value = actualSubclass.CreateDefaultDefinitionObject(destination, false);
						break;
					case ValueOptionKind.Reference:
						value = ctx.LookupPrimitive<EntityId>(node, GlobalKeys.ForeignId);
						break;
					case ValueOptionKind.Static:
						if (destination.IsScript) {
							value = ctx.LookupBlob<string>(node, null);
						} else if (actualSubclass.IsPrimitiveType) {
							var atomicPropertyDefinition = (DefinitionDOM.MetaObjects.PrimitiveClassMeta)actualSubclass;
							value = atomicPropertyDefinition.LookupInstance<TDeserializerContext, TNode>(ctx, node, GlobalKeys.Value);
						} else {
							var valueContainerClass = (DefinitionDOM.MetaObjects.ComplexComponentMeta)actualSubclass;
							// A composite value is first created as a default object and then
							// filled from the node by its meta.
							var definitionObject = actualSubclass.CreateDefaultDefinitionObject(destination, true);
							valueContainerClass.UnmapDefinition(ctx, node, definitionObject);
							value = definitionObject;
						}
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				destination.SwitchValueOptionAndSet(valueOption, value, ctx.ProductContext);
			}
		}
    }
}
