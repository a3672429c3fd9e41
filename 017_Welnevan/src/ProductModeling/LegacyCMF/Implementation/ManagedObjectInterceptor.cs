/*
 * Holds the per-object state behind one proxy. This state is the object's manager, the container
 * it currently lives in, the PropertyChanged mixin for dynamic proxies, and a map from property
 * descriptors to referenced object ids. Castle calls Intercept for each intercepted method. The
 * manager's ProcessInvocation picks a processor, which reads and writes this state through GetId,
 * SetId and NotifyPropertyChanged. OnProxyCreated runs once, after the proxy exists.
 */
using System.Collections.Generic;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    internal class ManagedObjectInterceptor : IManagedObjectInterceptor, IInterceptor
    {
        /// <summary>
        /// Backs managed-reference properties: a referenced object is kept only as its id, keyed by
        /// the property's descriptor, and a missing key reads as null.
        /// </summary>
        protected Dictionary<PropertyData, string> _property2IdMap = new Dictionary<PropertyData, string>();

        protected ICMFObjectManagerInternal _manager;

        public XmlLibrary Library { get; }
        public IObjectContainer CurrentContainer { get; internal set; }
        internal PropertyChangedMixin PropertyChangedMixin { get; }

        public IObjectManager Manager
        {
            get { return _manager; }
        }

        public string GetId(PropertyData property)
        {
            _property2IdMap.TryGetValue(property, out var result);
            return result;
        }

        public void SetId(PropertyData property, string id)
        {
            _property2IdMap[property] = id;
        }

        public ManagedObjectInterceptor(ICMFObjectManagerInternal mgr, IObjectContainer ownerContainer)
        {
            _manager = mgr;
            Library = (XmlLibrary) _manager.Library;
            CurrentContainer = ownerContainer;

            // Mirrors the choice in CMFProxyGenerator.CreateProxy: only dynamic proxies get a
            // mixin, so NotifyPropertyChanged cannot be used for static ones.
            if (Library.GetStaticProxyType(mgr) == null)
            {
                PropertyChangedMixin = new PropertyChangedMixin();
            }
        }

        public PropertyData GetManagedProperyData(string propertyName)
        {
            return _manager.GetPropertyData(propertyName);
        }

        internal virtual void OnProxyCreated(object target, object proxy)
        {
            if (PropertyChangedMixin == null && !(proxy is IStaticProxy))
            {
                throw new CMFException("PropertyChangedMixin == null && !(proxy is IStaticProxy)", (System.Exception)null);
            }
            if (PropertyChangedMixin != null)
            {
                PropertyChangedMixin.Target = target;
                PropertyChangedMixin.Proxy = proxy;
            }
            // Replays the target's non-null values through the proxy, so intercepting processors
            // such as the id-based ones record them.
            foreach (var data in _manager.PropertyData)
            {
                var val = data.GetValue(target);
                if (val != null)
                {
                    data.SetValue(proxy, val);
                }
            }
        }

        public virtual void Intercept(IInvocation invocation)
        {
            _manager.ProcessInvocation(invocation, this);
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedMixin.NotifyPropertyChanged(propertyName);
        }
    }
}
