/*
 * Writes a value whose static type is lost, held only as object, into a destination node under a
 * key. The method reads the value's run-time type and unboxes it to that exact type. It then calls
 * the matching generic StorePrimitive overload on the serializer context. It covers the same set
 * of types that the typeless deserialization helper reads back: the built-in primitives, string
 * and the three vector types.
 */
namespace Welnevan.ModelMapping.Data {
    using Welnevan.Math.LinearAlgebra;
    using Welnevan.ProductModeling;
    using Welnevan.ProductModeling.Data;
    using System;

    public class DefaultTypelessSerializationHelper<TContext, TNode>
        : ITypelessSerializationHelper<TContext, TNode>
        where TContext : IKeyValueSerializerContext<TContext, TNode>
        where TNode : class {

        public virtual void StorePrimitive(
            TContext ctx,
            object typelessSource,
            TNode destination,
            string key) {

            // GetType is called on the value itself, so a null typelessSource throws
            // NullReferenceException here. Because of this, a null string can never reach the
            // String case.
            var type = typelessSource.GetType();
            // For a boxed enum, GetTypeCode yields the underlying integer code. The cast in that
            // case unboxes the enum to its underlying type, so the value is stored as a plain
            // integer.
            switch (Type.GetTypeCode(type)) {
                case TypeCode.Boolean:
                    ctx.StorePrimitive((bool)typelessSource, destination, key);
                    return;
                case TypeCode.Char:
                    ctx.StorePrimitive((char)typelessSource, destination, key);
                    return;
                case TypeCode.SByte:
                    ctx.StorePrimitive((sbyte)typelessSource, destination, key);
                    return;
                case TypeCode.Byte:
                    ctx.StorePrimitive((byte)typelessSource, destination, key);
                    return;
                case TypeCode.Int16:
                    ctx.StorePrimitive((Int16)typelessSource, destination, key);
                    return;
                case TypeCode.UInt16:
                    ctx.StorePrimitive((UInt16)typelessSource, destination, key);
                    return;
                case TypeCode.Int32:
                    ctx.StorePrimitive((int)typelessSource, destination, key);
                    return;
                case TypeCode.UInt32:
                    ctx.StorePrimitive((UInt32)typelessSource, destination, key);
                    return;
                case TypeCode.Int64:
                    ctx.StorePrimitive((Int64)typelessSource, destination, key);
                    return;
                case TypeCode.UInt64:
                    ctx.StorePrimitive((UInt64)typelessSource, destination, key);
                    return;
                case TypeCode.Single:
                    ctx.StorePrimitive((float)typelessSource, destination, key);
                    return;
                case TypeCode.Double:
                    ctx.StorePrimitive((double)typelessSource, destination, key);
                    return;
                case TypeCode.Decimal:
                    ctx.StorePrimitive((decimal)typelessSource, destination, key);
                    return;
                case TypeCode.String:
                    ctx.StorePrimitive((string)typelessSource, destination, key);
                    return;
                // Vector values arrive as TypeCode.Object. They are matched by exact run-time
                // type, and anything else, such as a boxed DateTime or a custom class, raises
                // InvalidOperationException.
                default: {
                    if (type == typeof(Vect2))
                        ctx.StorePrimitive((Vect2)typelessSource, destination, key);
                    else if (type == typeof(Vect3))
                        ctx.StorePrimitive((Vect3)typelessSource, destination, key);
                    else if (type == typeof(Vect4))
                        ctx.StorePrimitive((Vect4)typelessSource, destination, key);
                    else throw new InvalidOperationException($"Unknow type: {type}");
                    // This line is reached only after one of the three vector stores succeeds,
                    // because the final else throws before getting here.
                    break;
                }
            }
        }
    }
}
