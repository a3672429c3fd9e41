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
    }
}
