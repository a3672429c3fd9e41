/*
 * Reads a value from a node by key when its type is known only at run time, as a System.Type. The
 * method maps that Type to the matching generic LookupPrimitive call on the deserializer context
 * and returns the result boxed as object. It handles the built-in primitives, string, and the
 * three vector types. Any other type throws.
 */
namespace Welnevan.ModelMapping.Data {
    using Welnevan.Math.LinearAlgebra;
    using Welnevan.ProductModeling;
    using Welnevan.ProductModeling.Data;
    using System;

    public class DefaultTypelessDeserializationHelper<TContext, TNode>
        : ITypelessDeserializationHelper<TContext, TNode>
        where TContext : IKeyValueDeserializerContext<TContext, TNode>
        where TNode : class {

        /// <summary>
        /// Dispatch uses Type.GetTypeCode, so an enum type reports its underlying integer code. The
        /// result then comes back boxed as that integer type, not as the enum.
        /// </summary>
        public virtual object LookupPrimitive(TContext ctx, Type type, TNode node, string key) {
            switch (Type.GetTypeCode(type)) {
                case TypeCode.Boolean:
                    return ctx.LookupPrimitive<bool>(node, key);
                case TypeCode.Char:
                    return ctx.LookupPrimitive<char>(node, key);
                case TypeCode.SByte:
                    return ctx.LookupPrimitive<sbyte>(node, key);
                case TypeCode.Byte:
                    return ctx.LookupPrimitive<byte>(node, key);
                case TypeCode.Int16:
                    return ctx.LookupPrimitive<Int16>(node, key);
                case TypeCode.UInt16:
                    return ctx.LookupPrimitive<UInt16>(node, key);
                case TypeCode.Int32:
                    return ctx.LookupPrimitive<int>(node, key);
                case TypeCode.UInt32:
                    return ctx.LookupPrimitive<UInt32>(node, key);
                case TypeCode.Int64:
                    return ctx.LookupPrimitive<Int64>(node, key);
                case TypeCode.UInt64:
                    return ctx.LookupPrimitive<UInt64>(node, key);
                case TypeCode.Single:
                    return ctx.LookupPrimitive<float>(node, key);
                case TypeCode.Double:
                    return ctx.LookupPrimitive<double>(node, key);
                case TypeCode.Decimal:
                    return ctx.LookupPrimitive<decimal>(node, key);
                case TypeCode.String:
                    return ctx.LookupPrimitive<string>(node, key);
                // Nullable types, vector types and all other non-primitive types report
                // TypeCode.Object and reach this branch. A null type reports TypeCode.Empty and
                // also ends up here.
                default: {
                    // Matching is by exact Type equality. Only Vect2, Vect3 and Vect4 themselves
                    // are accepted; every other type hits the throw.
                    if (type == typeof(Vect2))
                        return ctx.LookupPrimitive<Vect2>(node, key);
                    else if (type == typeof(Vect3))
                        return ctx.LookupPrimitive<Vect3>(node, key);
                    else if (type == typeof(Vect4))
                        return ctx.LookupPrimitive<Vect4>(node, key);
                    else throw new InvalidOperationException($"DefaultTypelessDeserializationHelper: Unknown type: {type}");
                }
            }
        }
    }
}
