using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welnevan
{
    /// <summary>
    /// Reflection helpers: assignability, closed forms of generic types, attributes and names.
    /// </summary>
    public static class ReflectionExtensions
    {
        public static bool IsAssignableTo<T>(this Type type)
        {
            return typeof(T).IsAssignableFrom(type);
        }

        /// <summary>
        /// The closed form of the open generic type that the type is, derives from or implements;
        /// null when there is none.
        /// </summary>
        public static Type GetBoundType(this Type type, Type openGenericType)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == openGenericType)
                    return t;
            }
            return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == openGenericType);
        }

        public static bool ImplementsAnySubstitutionOf(this Type type, Type openGenericType)
        {
            return type.GetBoundType(openGenericType) != null;
        }

        /// <summary>
        /// The interfaces of the type, the type itself included when it is an interface.
        /// </summary>
        public static IEnumerable<Type> GetInterfacesX(this Type type)
        {
            return type.IsInterface ? new[] { type }.Concat(type.GetInterfaces()) : type.GetInterfaces();
        }

        /// <summary>
        /// A new instance of the open generic type closed with the given arguments, made through
        /// its parameterless constructor (public or not).
        /// </summary>
        public static object CreateGenericInstance(this Type openGenericType, params Type[] typeArguments)
        {
            return Activator.CreateInstance(openGenericType.MakeGenericType(typeArguments), true);
        }

        /// <summary>
        /// The name without the generic arity, e.g. "List" for List`1.
        /// </summary>
        public static string PrefixOfGenericTypeName(this Type type)
        {
            int tick = type.Name.IndexOf('`');
            return tick < 0 ? type.Name : type.Name.Substring(0, tick);
        }

        /// <summary>
        /// The name as written in C#, e.g. "Dictionary&lt;String, Int32&gt;".
        /// </summary>
        public static string GetFriendlyName(this Type type)
        {
            if (!type.IsGenericType)
                return type.Name;
            return type.PrefixOfGenericTypeName() + "<" + string.Join(", ", type.GetGenericArguments().Select(GetFriendlyName)) + ">";
        }

        public static bool TryGetOnlyElement<T>(this IEnumerable<T> items, out T element)
        {
            element = default(T);
            using (var e = items.GetEnumerator())
            {
                if (!e.MoveNext())
                    return false;
                T first = e.Current;
                if (e.MoveNext())
                    return false;
                element = first;
                return true;
            }
        }

        public static bool IsAttributeDefined<T>(this MemberInfo member, bool inherit = false, bool checkTypeInterfaces = false) where T : Attribute
        {
            return member.TryGetSingleAttribute<T>(inherit, checkTypeInterfaces) != null;
        }

        /// <summary>
        /// The attribute of that type on the member (with inherit, on base members too; with
        /// checkTypeInterfaces, on the interfaces of a type too), or null.
        /// </summary>
        public static T TryGetSingleAttribute<T>(this MemberInfo member, bool inherit = false, bool checkTypeInterfaces = false) where T : Attribute
        {
            var attribute = (T)member.GetCustomAttributes(typeof(T), inherit).FirstOrDefault();
            if (attribute == null && checkTypeInterfaces && member is Type type)
                attribute = type.GetInterfaces().Select(i => (T)i.GetCustomAttributes(typeof(T), inherit).FirstOrDefault()).FirstOrDefault(a => a != null);
            return attribute;
        }
            public static bool Implements<T>(this Type type)
        {
            return typeof(T).IsAssignableFrom(type);
        }

        /// <summary>
        /// With inherit, every interface of the type; without, only those its base type does not
        /// already have.
        /// </summary>
        public static Type[] GetInterfaces(this Type type, bool inherit)
        {
            var all = type.GetInterfaces();
            return inherit || type.BaseType == null ? all : all.Except(type.BaseType.GetInterfaces()).ToArray();
        }

        /// <summary>
        /// The nested types of the type and, with inherit, those of its base types.
        /// </summary>
        public static Type[] GetNestedTypes(this Type type, bool inherit)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic;
            if (!inherit)
                return type.GetNestedTypes(flags);
            var result = new List<Type>();
            for (var t = type; t != null; t = t.BaseType)
                result.AddRange(t.GetNestedTypes(flags));
            return result.ToArray();
        }

        /// <summary>
        /// The IEnumerable&lt;T&gt; that the type is or implements, or null.
        /// </summary>
        public static Type TryGetAsGenericEnumerableType(this Type type)
        {
            return type.GetInterfacesX().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        }

        public static Type TryGetElementTypeOfEnumerableType(this Type type)
        {
            return type.TryGetAsGenericEnumerableType()?.GetGenericArguments()[0];
        }

        /// <summary>
        /// The type arguments of every closed form of the open generic interface that the type
        /// implements.
        /// </summary>
        public static IEnumerable<Type[]> GetArgumentsForAllGenericInterfaceImplementations(this Type type, Type openGenericInterface)
        {
            return type.GetInterfacesX()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == openGenericInterface)
                .Select(i => i.GetGenericArguments());
        }

        private static readonly Type[] PrimitiveTypes =
        {
            typeof(bool), typeof(char), typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int),
            typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        };

        /// <summary>
        /// The open generic type closed with each given type as first argument and, when given,
        /// the trailing argument as second.
        /// </summary>
        public static IEnumerable<Type> MakeSubstitutionsWith(this Type openGenericType, Type trailingArgument, IEnumerable<Type> types)
        {
            return types.Select(t => trailingArgument == null
                ? openGenericType.MakeGenericType(t)
                : openGenericType.MakeGenericType(t, trailingArgument)).ToArray();
        }

        /// <summary>
        /// MakeSubstitutionsWith for the primitive types (with string when includeString is
        /// set) and the additional types.
        /// </summary>
        public static IEnumerable<Type> MakeSubstitutionsWithAllPrimitiveTypes(this Type openGenericType, Type trailingArgument = null,
            bool includeString = false, params Type[] additionalTypes)
        {
            var types = PrimitiveTypes.AsEnumerable();
            if (includeString)
                types = types.Concat(new[] { typeof(string) });
            return openGenericType.MakeSubstitutionsWith(trailingArgument, types.Concat(additionalTypes ?? Type.EmptyTypes).Distinct());
        }

        public static bool IsIndexer(this PropertyInfo property)
        {
            return property.GetIndexParameters().Length > 0;
        }

        public static bool IsSetter(this MethodInfo method)
        {
            return method.IsSpecialName && method.Name.StartsWith("set_", StringComparison.Ordinal);
        }

        /// <summary>
        /// The property that the accessor belongs to, or null for other methods.
        /// </summary>
        public static PropertyInfo GetPropertyFromMethod(this MethodInfo method)
        {
            if (!method.IsSpecialName || !(method.Name.StartsWith("get_", StringComparison.Ordinal) || method.Name.StartsWith("set_", StringComparison.Ordinal)))
                return null;
            var name = method.Name.Substring(4);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            return method.DeclaringType.GetProperties(flags).FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// The same method as seen from the type that declares it.
        /// </summary>
        public static MethodInfo GetDeclaringTypeMethodInfo(this MethodInfo method)
        {
            if (method.ReflectedType == method.DeclaringType)
                return method;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            return method.DeclaringType.GetMethod(method.Name, flags, null, method.GetParameters().Select(p => p.ParameterType).ToArray(), null) ?? method;
        }
    }
}
