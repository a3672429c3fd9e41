/*
 * Lets statically generated proxies reuse the same processors as dynamic proxies by presenting a
 * property get or set as a Castle IInvocation. A static proxy calls CreateGetSet once per property
 * to build and bind a GetInvocation and SetInvocation pair. On each access it then calls DoGet or
 * DoSet, which hand the invocation to the property's processor. That processor may run the real
 * accessor on the target through InvokeMethodOnTarget. Generic arguments are always empty, and
 * both the concrete method and the target method are the accessor itself.
 */
using System;
using System.Reflection;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    public abstract class ManagedPropertyInvocation : IInvocation
    {
        public IManagedObjectInterceptor Interceptor { get; private set; }
        public abstract object[] Arguments { get; }
        public System.Type[] GenericArguments
        {
            get { return Type.EmptyTypes;  }
        }

        public object InvocationTarget { get; private set; }
        public abstract MethodInfo Method { get; }
        public PropertyData PropertyData { get; private set; }
        public MethodInfo MethodInvocationTarget
        {
            get { return Method; }
        }

        public object Proxy { get; private set; }
        public object ReturnValue { get; set; }
        public Type TargetType { get; private set; }

        #region IInvocation Members


        public object GetArgumentValue(int index)
        {
            return Arguments[index];
        }

        public MethodInfo GetConcreteMethod()
        {
            return Method;
        }

        public MethodInfo GetConcreteMethodInvocationTarget()
        {
            return Method;
        }

        /// <summary>
        /// Not supported.
        /// Should never be called, as we're unable to call the method in the target object.
        /// </summary>
        public void Proceed()
        {
            throw new InvalidOperationException("ManagedPropertyInvocator.Proceed() Must not be called!");
        }

        public IInvocationProceedInfo CaptureProceedInfo()
        {
            // Refused for the same reason as Proceed; processors reach the target only through
            // InvokeMethodOnTarget.
            throw new InvalidOperationException("ManagedPropertyInvocator.CaptureProceedInfo() Must not be called!");
        }

        public virtual void InvokeMethodOnTarget()
        {
            // Uses reflection on the target, not the proxy, so the static proxy's own accessor is
            // not re-entered. DoGet then casts the stored return value.
            ReturnValue = Method.Invoke(InvocationTarget, Arguments);
        }

        public void SetArgumentValue(int index, object value)
        {
            Arguments[index] = value;
        }

        #endregion

        public void Init(object target, IStaticProxy proxy, IManagedObjectInterceptor interceptor, string propertyName)
        {
            Interceptor = interceptor;
            // The descriptor is looked up by name on the interceptor's manager, so propertyName
            // must name a property that manager knows.
            PropertyData = interceptor.GetManagedProperyData(propertyName);
            InvocationTarget = target;
            Proxy = proxy;
        }

        public override string ToString()
        {
            return string.Format("!INVOKE {0} !", Method.Name);
        }

        public static void CreateGetSet<TGet, TSet>(object target,
                                                    IStaticProxy proxy,
                                                    IManagedObjectInterceptor interceptor,
                                                    string propertyName,
                                                    out TGet customGet,
                                                    out TSet customSet)
            where TGet : GetInvocation
            where TSet : SetInvocation
        {
            // Both types need a public parameterless constructor, and both are bound to the same
            // target, proxy and property.
            customGet = Activator.CreateInstance<TGet>();
            customSet = Activator.CreateInstance<TSet>();
            customGet.Init(target, proxy, interceptor, propertyName);
            customSet.Init(target, proxy, interceptor, propertyName);
        }
        public static void CreateGetSet<TGet, TSet>(object target,
                                                    IStaticProxy proxy,
                                                    IManagedObjectInterceptor interceptor,
                                                    string propertyName,
                                                    out TGet customGet,
                                                    out TSet customSet,
                                                    out PropertyData propertyData)
            where TGet : GetInvocation
            where TSet : SetInvocation
        {
            CreateGetSet(target, proxy, interceptor, propertyName, out customGet, out customSet);
            // The getter and setter share one descriptor, so the getter's descriptor is handed
            // back.
            propertyData = customGet.PropertyData;
        }
    }

    public class GetInvocation : ManagedPropertyInvocation
    {
        public override MethodInfo Method
        {
            get { return PropertyData.GetMethod; }
        }

        /// <summary>
        /// One shared empty array, since a getter never takes arguments.
        /// </summary>
        protected static readonly object[] EmptyArgs = new object[0];
        public override object[] Arguments { get { return EmptyArgs; } }

        public virtual T DoGet<T>()
        {
            // The processor fills ReturnValue, either by invoking the getter on the target or by
            // resolving a stored id. The cast fails if T does not match that value.
            PropertyData.GetInvocationProcessor.Process(this, base.Interceptor);
            return (T)ReturnValue;
        }
    }

    public class SetInvocation : ManagedPropertyInvocation
    {
        public object Value { get; set; }

        public override MethodInfo Method
        {
            get { return PropertyData.SetMethod; }
        }

        /// <summary>
        /// Built from Value on each read, so processors see the value passed to DoSet.
        /// </summary>
        public override object[] Arguments { get { return new object[] { Value }; } }

        public virtual void DoSet(object value)
        {
            // Value must be set before processing, because the processor reads it through
            // Arguments or GetArgumentValue(0). The proxy raises PropertyChanged afterwards, since
            // pass-through processors skip it for static proxies.
            this.Value = value;
            PropertyData.SetInvocationProcessor.Process(this, base.Interceptor);
            ((IStaticProxy)Proxy).InvokePropertyChanged(PropertyData.PropertyName);
        }
    }
}
