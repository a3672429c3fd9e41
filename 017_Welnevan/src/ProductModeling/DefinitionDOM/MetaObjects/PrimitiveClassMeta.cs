/*
 * Describes primitive value types, where the definition value and the product value share one CLR
 * type. Conversion goes through the instance type's converter, and storage and lookup are handed
 * to the key-value context's primitive methods. The generic subclass fills these in for one T and
 * uses default(T) as both the default and the empty value. The string subclass maps null to the
 * empty string and can also produce an EntityId by converting to string first.
 */
using System;
using Welnevan.ModelMapping;
using Welnevan.ModelMapping.Data;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public abstract class PrimitiveClassMeta : ClassMeta
    {
        /// <summary>
        /// A primitive needs no separate definition wrapper, so the definition type is the instance
        /// type itself.
        /// </summary>
        public override Type DefinitionClrType
        {
            get { return InstanceClrType; }
        }

        protected PrimitiveClassMeta(Type instanceClrType, ClassTraits traits) : base(instanceClrType, traits)
        {
        }

        public abstract void StoreInstance<TContext, TNode>(TContext ctx, object source, TNode node, string key)
            where TContext : IKeyValueSerializerContext<TContext, TNode> where TNode : class;

        public abstract object LookupInstance<TContext, TNode>(TContext ctx, TNode node, string key)
            where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class;

        /// <summary>
        /// Every target type is handled by the instance type converter alone; ownerEntry plays no
        /// part here.
        /// </summary>
        protected override object TryConvertToImpl(object source, Type destType, DefinitionSubEntry ownerEntry)
        {
            return TryConvertWithInstanceTypeConverter(source, destType);
        }
    }

    public class PrimitiveClassMeta<T> : PrimitiveClassMeta
    {
        public PrimitiveClassMeta() : base(typeof(T), ClassTraits.PrimitiveValue)
        {
        }

        public override object Convert2DefinitionObject(object source, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null)
        {
            var p = TryConvertWithInstanceTypeConverter(source, typeof (T));
            // A null result from the converter is treated as a failed conversion and becomes an
            // exception naming the source value and T.
            if (p == null)
            {
                throw new Exception(string.Format("Could not convert {0} to {1}", source, typeof (T)));
            }
            return p;
        }

        public override ValueDefImplementation CreateStaticValueDefImplementation(DefinitionSubEntry ownerProperty, object source, IProductContext ctx)
        {
            // A null source takes the virtual default, so StringClassMeta yields "" here rather
            // than null; the cast to T unboxes value types.
            var value = source != null ? (T)Convert2DefinitionObject(source, ownerProperty) : (T)CreateDefaultDefinitionObject();
            return new StaticValueDefImplementation<T>(ownerProperty, value);
        }

        public override object CreateDefaultDefinitionObject(DefinitionSubEntry ownerEntry = null, bool uninitialized = false)
        {
            return default(T);
        }

        /// <summary>
        /// A primitive product has no construction step, so the uninitialized product is simply
        /// default(T).
        /// </summary>
        public override object CreateUninitializedProduct(ProductCreationContext ctx)
        {
            return default(T);
        }

        public override void StoreInstance<TContext, TNode>(TContext ctx, object source, TNode node, string key)
        {
            // The cast requires source to already be a T; no conversion is attempted before
            // storing.
            ctx.StorePrimitive((T)source, node, key);
        }

        public override object LookupInstance<TContext, TNode>(TContext ctx, TNode node, string key)
        {
            return ctx.LookupPrimitive<T>(node, key);
        }

        public override bool IsEmptyValue(object value)
        {
            // The value arrives boxed, so for T = int a boxed 0 counts as empty but a boxed long 0
            // does not, since Int32.Equals also compares types.
            return default(T).Equals(value);
        }
    }

    public class StringClassMeta : PrimitiveClassMeta<string>
    {
        /// <summary>
        /// Overrides default(T), which would be null for string, so a string definition starts as
        /// "" instead.
        /// </summary>
        public override object CreateDefaultDefinitionObject(DefinitionSubEntry ownerEntry = null, bool uninitialized = false)
        {
            return string.Empty;
        }

        public override bool IsConvertibleToDefinitionObject(object source)
        {
            // Null values ARE convertible to empty strings.
            if (source == null)
            {
                return true;
            }
            return base.IsConvertibleToDefinitionObject(source);
        }

        public override object Convert2DefinitionObject(object source, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null)
        {
            // Silently convert null to empty string.
            // Sometimes this behaviour is very convenient...
            if (source == null)
            {
                return "";
            }
            return base.Convert2DefinitionObject(source, ownerEntry);
        }

        public override bool IsEmptyValue(object value)
        {
            // Both null and "" count as empty; a whitespace string such as " " does not.
            return (value == null) || value as string == "";
        }

        protected override object TryConvertToImpl(object source, Type destType, DefinitionSubEntry ownerEntry)
        {
            // For an EntityId target the source is first converted to a string, then wrapped. If
            // that string conversion yields null, the call falls through to the generic converter
            // with EntityId as target.
            if (destType == typeof(EntityId))
            {
                string str = base.TryConvertToImpl(source, typeof(string), ownerEntry) as string;
                if (str != null)
                {   
                    return new EntityId(str);
                }
            }
            return base.TryConvertToImpl(source, destType, ownerEntry);
        }
    }
}
