/*
 * Builds C#-style names from reflection types by cutting the generic arity suffix, rendering type
 * arguments recursively in angle brackets, and turning nested-type '+' separators into dots.
 */
using System;
using System.Linq;

namespace Welnevan.CodeGen.Abstractions
{
    public static partial class CodegenCommonExtensions
    {
        public static string GetNonGenericFriendlyFullName(this Type type)
        {
            var name = type.GetFriendlyFullName();
            var tickIndex = name.IndexOf('<');
            // A missing '<' (-1) or one at position 0 returns the name unchanged;
            // "System.Collections.Generic.List<System.Int32>" becomes
            // "System.Collections.Generic.List".
            if (tickIndex <= 0)
            {
                return name;
            }

            return name.Substring(0, tickIndex);
        }

        public static string GetFriendlyFullName(this Type type)
        {
            var name = type.Name;
            if (!type.IsGenericType)
            {
                // FullName is null for generic type parameters, so this can return null.
                return type.FullName?.Replace('+', '.');
            }
            var tickIndex = name.IndexOf('`');
            if (tickIndex > 0)
            {
                // Name "List`1" becomes "List".
                name = name.Remove(tickIndex);
            }
            var typeParameterNames = type.GetGenericArguments()
                .Select(t => t.GetFriendlyFullName());
            name += "<" + string.Join(", ", typeParameterNames) + ">";

            name = name.Replace('+', '.');

            // Only the namespace is prefixed to Name, so a declaring type's name does not appear
            // here for a nested generic type.
            return type.Namespace + "." + name;
        }

        public static string GetFullNameWithTypeParams(this Type type, params string[] typeParams)
        {
            var name = type.Name;
            if (!type.IsGenericType)
            {
                throw new ArgumentException("'type' must be a generic type");
            }
            var tickIndex = name.IndexOf('`');
            if (tickIndex > 0)
            {
                name = name.Remove(tickIndex);
            }
            // The supplied strings are used verbatim, and their count is not checked against the
            // type's arity.
            name += "<" + string.Join(", ", typeParams) + ">";
            return type.Namespace + "." + name;
        }

        public static string GetFullNameWithTypeParams<TParam1>(this Type type)
        {
            // typeof(List<>).GetFullNameWithTypeParams<int>() gives
            // "System.Collections.Generic.List<System.Int32>".
            return GetFullNameWithTypeParams(type, typeof(TParam1).FullName);
        }

        public static string GetFullNameWithTypeParams<TParam1, TParam2>(this Type type)
        {
            return GetFullNameWithTypeParams(type, typeof(TParam1).FullName, typeof(TParam2).FullName);
        }
    }
}
