/*
 * Builds proxies that wrap a managed object so its property calls go through a
 * ManagedObjectInterceptor. CreateProxy uses a static proxy type when the library reports one for
 * the manager. Otherwise it asks Castle DynamicProxy for a class proxy that carries the
 * interceptor's PropertyChanged mixin. In both cases the interceptor's OnProxyCreated runs last.
 * As the generation hook, the class limits dynamic interception to property accessors that the
 * TypeStalker marks as intercepted. Castle compares hooks when it caches proxy types, so equality
 * here rests on the stalker's ToString, which names the stalked type.
 */
using System;
using System.Reflection;
using Castle.DynamicProxy;
using Welnevan.Utils;
namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    /// <summary>
    /// Used to generate proxies for managed objects.
    /// </summary>
    internal class CMFProxyGenerator : IProxyGenerationHook
    {
        /// <summary>
        /// Shared by every instance, so generated proxy types are built once and reused across all
        /// generators.
        /// </summary>
        static readonly ProxyGenerator _dynamicProxyGenerator = new ProxyGenerator();
        readonly TypeStalker _stalker;

        public CMFProxyGenerator(TypeStalker stalker)
        {
            _stalker = stalker;
        }

        ProxyGenerationOptions CreateOptions(ManagedObjectInterceptor interceptor)
        {
            var options = new ProxyGenerationOptions(this);
            // The mixin comes from the interceptor, which creates one only when no static proxy
            // type exists; this is exactly the case in which this path runs.
            options.AddMixinInstance(interceptor.PropertyChangedMixin);
            return options;
        }

        public object CreateProxy(IObjectContainer container, ICMFObjectManagerInternal mgr, object obj)
        {
            var interceptor = new ManagedObjectInterceptor(mgr, container);
            Type staticProxyType = ((XmlLibrary)mgr.Library).GetStaticProxyType(mgr);
            object proxy;
            if (staticProxyType != null)
            {
                proxy = CreateStaticProxy(staticProxyType, obj, interceptor);
            }
            else
            {
                var options = CreateOptions(interceptor);
                proxy = _dynamicProxyGenerator.CreateClassProxyWithTarget(mgr.ObjectType, obj, options, interceptor);
            }
            // This must run after the proxy exists. It copies each non-null property value from
            // the target onto the proxy, which sends those sets through the interceptor.
            interceptor.OnProxyCreated(obj, proxy);
            
            return proxy;
        }

        public object CreateStaticProxy(Type spType, object target, IManagedObjectInterceptor interceptor)
        {
            // The static proxy type needs a public parameterless constructor; Init then binds it
            // to the target and the interceptor.
            var proxy = (IStaticProxy)Activator.CreateInstance(spType);
            proxy.Init(target, interceptor);
            return proxy;
        }

        #region IProxyGenerationHook Members

        public void MethodsInspected() { }

        public void NonProxyableMemberNotification(Type type, MemberInfo memberInfo) { }

        public bool ShouldInterceptMethod(Type type, MethodInfo methodInfo)
        {
            // Non-property methods are never intercepted; for an accessor, the stalker decides by
            // the property's name.
            var info = methodInfo.GetPropertyFromMethod();
            if (info == null)
                return false;

            var data = _stalker.GetPropertyData(info);
            return data != null && data.IsInterceptedProperty;
        }


        #endregion

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            return obj is CMFProxyGenerator && EqualImpl((CMFProxyGenerator)obj);
        }

        bool EqualImpl(CMFProxyGenerator cmfProxyGenerator)
        {
            return _stalker.ToString().Equals(cmfProxyGenerator._stalker.ToString());
        }

        public override int GetHashCode()
        {
            return _stalker.ToString().GetHashCode();
        }

        #endregion
    }
}
