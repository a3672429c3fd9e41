/*
 * Describes a list of components whose element type comes from an item meta. For an item whose
 * instance CLR type is Foo, the instance type is IList<Foo> and the definition type is
 * ListDefinition<Foo>, and Static is the only value option offered. Mapping to and from key-value
 * nodes is delegated to ListDefinition.
 */
using Welnevan.DebugUtils;
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.Utils;
using Welnevan.ProductModeling.Data;
using Welnevan.ModelMapping.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public abstract class ListClassMeta : ComplexComponentMeta
    {
        public ClassMeta ItemMeta { get; }
        public ValueOption ItemValueOption => ValueOption.Static;


        protected sealed override IEnumerable<ValueOption> InitAvailableValueOptionsInOrderOfPriority()
        {
            yield return ValueOption.Static;
        }

        /// <summary>
        /// Rebuilt with MakeGenericType on every read rather than cached.
        /// </summary>
        public sealed override Type DefinitionClrType => GetComponentListDefinitionClrType(ItemMeta);
        internal static Type GetComponentListDefinitionClrType(ClassMeta itemMeta)
        {
            return typeof(ListDefinition<>).MakeGenericType(itemMeta.InstanceClrType);
        }
        internal static Type GetComponentListInstanceClrType(ClassMeta itemMeta)
        {
            return typeof(IList<>).MakeGenericType(itemMeta.InstanceClrType);
        }

        protected ListClassMeta(ClassMeta itemMeta)
            : base(GetComponentListInstanceClrType(itemMeta), ClassTraits.List)
        {
            ItemMeta = itemMeta;
        }

        /// <summary>
        /// source must be a ListDefinition, otherwise the cast throws InvalidCastException.
        /// </summary>
        public sealed override void MapDefinition<TContext, TNode>(TContext ctx, object source, TNode node)
            => ((ListDefinition)source).MapInto(ctx, node);

        public sealed override void UnmapDefinition<TContext, TNode>(TContext ctx, TNode node, object definition)
            => ctx.Map(node, (ListDefinition)definition);

    }
}
