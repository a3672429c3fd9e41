using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;
using Welnevan.ProductModeling.LegacyCMF.Implementation;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// What the CMF reads off types, properties, proxies and argument lists.
    /// </summary>
    internal static class CMFReflection
    {
        /// <summary>
        /// Types marked [Managed], on themselves or a base class, get proxies.
        /// </summary>
        public static bool IsManaged(this Type type)
        {
            return type.IsAttributeDefined<ManagedAttribute>(true);
        }

        public static bool IsIdProperty(this PropertyInfo property)
        {
            return property.IsAttributeDefined<IdAttribute>(true);
        }

        /// <summary>
        /// A property a class proxy can intercept: readable and writable, with an overridable
        /// getter.
        /// </summary>
        public static bool IsInterceptedProperty(this PropertyInfo property)
        {
            var getter = property.GetGetMethod(true);
            return getter != null && property.GetSetMethod(true) != null && getter.IsVirtual && !getter.IsFinal;
        }

        /// <summary>
        /// Whether the method belongs to a type marked [NonManaged].
        /// </summary>
        public static bool NonManaged(this MethodInfo method)
        {
            return method.DeclaringType != null && method.DeclaringType.IsAttributeDefined<NonManagedAttribute>(true);
        }

        /// <summary>
        /// The interceptor of a managed proxy, or null for other objects.
        /// </summary>
        public static ManagedObjectInterceptor GetInterceptor(this object obj)
        {
            return (obj as IProxyTargetAccessor)?.GetInterceptors().OfType<ManagedObjectInterceptor>().FirstOrDefault();
        }

        public static IObjectManager ManagerOf(this IEnumerable<IObjectManager> managers, Type type)
        {
            return managers.FirstOrDefault(m => m.ObjectType == type) ?? managers.FirstOrDefault(m => m.ObjectType.IsAssignableFrom(type));
        }

        public static IObjectManager ManagerOf<T>(this IEnumerable<IObjectManager> managers)
        {
            return managers.ManagerOf(typeof(T));
        }

        /// <summary>
        /// Calls the intercepted method on the target: a static proxy's invocation does it
        /// itself, a dynamic proxy's goes on to the target.
        /// </summary>
        public static void InvokeMethodOnTarget(this IInvocation invocation)
        {
            if (invocation is ManagedPropertyInvocation managed)
                managed.InvokeMethodOnTarget();
            else
                invocation.Proceed();
        }

        /// <summary>
        /// The argument at the index as a string, or null when there is none.
        /// </summary>
        public static string TryGetString(this object[] args, int index)
        {
            return args != null && index < args.Length ? args[index] as string : null;
        }
    }
}
