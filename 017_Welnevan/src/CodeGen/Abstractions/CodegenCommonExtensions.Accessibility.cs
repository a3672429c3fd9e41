/*
 * Turns the reflection access level of fields, methods and properties into TsdAccessibility flags.
 * Fields and methods map each access kind to a flag, and an access level none of the checks
 * recognise raises InvalidOperationException. A property's result is the intersection of its
 * public accessors' results, computed through the method overload.
 */
using Welnevan.CodeGen.Abstractions.TypeSystemDom;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    public static partial class CodegenCommonExtensions
    {
        public static TsdAccessibility GetAccessibility(this FieldInfo info)
        {
            if (info.IsPublic) return TsdAccessibility.Public;
            if (info.IsPrivate) return TsdAccessibility.Private;
            // Private protected maps to Protected | Internal. Internal and protected internal
            // members map to Internal.
            if (info.IsFamilyAndAssembly) return TsdAccessibility.Protected | TsdAccessibility.Internal;
            if (info.IsFamily) return TsdAccessibility.Protected;
            if (info.IsAssembly || info.IsFamilyOrAssembly) return TsdAccessibility.Internal;
            // Reached only for the compiler-controlled (PrivateScope) access level, which matches
            // none of the checks above.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Applies the same mapping as the field overload, with the same order and flags.
        /// </summary>
        public static TsdAccessibility GetAccessibility(this MethodInfo info)
        {
            if (info.IsPublic) return TsdAccessibility.Public;
            if (info.IsPrivate) return TsdAccessibility.Private;
            if (info.IsFamilyAndAssembly) return TsdAccessibility.Protected | TsdAccessibility.Internal;
            if (info.IsFamily) return TsdAccessibility.Protected;
            if (info.IsAssembly || info.IsFamilyOrAssembly) return TsdAccessibility.Internal;
            throw new InvalidOperationException();
        }

        public static TsdAccessibility GetAccessibility(this PropertyInfo info)
        {
            var getAccessor = info.GetGetMethod();
            var setAccessor = info.GetSetMethod();
            // GetGetMethod and GetSetMethod return only public accessors. The flags of each public
            // accessor are intersected, and a property with neither public accessor keeps
            // AllFlags.
            TsdAccessibility resultAccessibility = TsdAccessibility.AllFlags;
            if (getAccessor != null)
            {
                resultAccessibility &= getAccessor.GetAccessibility();
            }

            if (setAccessor != null)
            {
                resultAccessibility &= setAccessor.GetAccessibility();
            }

            // Example: a public get-only property gives AllFlags & Public = Public. A property
            // with only private accessors finds no public accessor and returns AllFlags unchanged.
            return resultAccessibility;
        }
    }
}
