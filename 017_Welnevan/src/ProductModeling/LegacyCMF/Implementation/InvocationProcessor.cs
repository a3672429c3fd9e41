/*
 * Supplies the strategies that decide what a proxied property accessor call does. Pass-through
 * processors run the real accessor on the target. The id variant also tells the current container
 * that the object's id changed, reading the old id first. Managed-target processors never touch
 * the target: on set they store the referenced object's id in the interceptor's per-property map,
 * and on get they resolve it back through the container. Property-changed notifications are raised
 * here only for dynamic proxies, because static proxies raise their own in SetInvocation.DoSet.
 */
using Welnevan.Utils;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    /// <summary>
    /// Default Processor, just passes the call onto the interception target.
    /// Registers a PropertyChanged notification invocation if the target is a property setter
    /// too.
    /// </summary>
    internal class PassToTargetInvocationProcessor : IInvocationProcessor
    {
        /// <summary>
        /// Stateless, so one shared instance serves every property.
        /// </summary>
        public static readonly IInvocationProcessor Instance = new PassToTargetInvocationProcessor();

        #region IInvocationProcessor Members

        public virtual void Process(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            invocation.InvokeMethodOnTarget();
            // A static proxy has no PropertyChanged mixin on its interceptor and fires the event
            // itself after DoSet, so notifying here would fail or repeat it.
            if (!(invocation.Proxy is IStaticProxy))
            {
                ManagedTargetPropertyInvocationProcessor.NotifyPropertyChangedIfRequired(invocation, interceptor);
            }
        }

        #endregion
    }

    /// <summary>
    /// This one must be used if the object contained in a PropertyData is the Id for
    /// its owner object.
    /// It behaves as PassToTargetInvocationProcessor and registers an additional
    /// ObjectIdChanged modification, if neccessary.
    /// </summary>
    internal class PassToTargetHandleIdChangeInvocationProcessor : IInvocationProcessor
    {
        public static readonly IInvocationProcessor Instance = new PassToTargetHandleIdChangeInvocationProcessor();

        public virtual void Process(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            // PropertyData.Init assigns this processor only to setters of id properties, so a
            // missing id descriptor means the manager's setup does not match.
            var propertyData = interceptor.Manager.AsCMFInternal().IdPropertyData;
            if(propertyData == null) {
                throw new CMFException("PassToTargetHandleIdChangeInvocationProcessor bug!", (System.Exception)null);
            }
            // The old id must be read before the setter runs; ObjectIdChanged then receives both
            // the proxy, which now carries the new id, and the old one.
            var oldId = propertyData.GetValue<string>(invocation.InvocationTarget);
            invocation.InvokeMethodOnTarget();
            interceptor.CurrentContainer.ObjectIdChanged(interceptor.Manager, invocation.Proxy, oldId);
            if (!(invocation.Proxy is IStaticProxy))
            {
                ManagedTargetPropertyInvocationProcessor.NotifyPropertyChangedIfRequired(invocation, interceptor);
            }
        }        
    }

    internal abstract class ManagedTargetPropertyInvocationProcessor : IInvocationProcessor
    {
        public ManagedTargetPropertyData PropertyData { get; private set; }

        public IObjectManager PropertyManager
        {
            get
            {
                return PropertyData.PropertyTargetManager;
            }
        }

        public XmlLibrary Library
        {
            get
            {
                return (XmlLibrary)PropertyManager.Library;
            }
        }

        protected ManagedTargetPropertyInvocationProcessor(ManagedTargetPropertyData data)
        {
            PropertyData = data;
            // Id-based storage needs the referenced type to have an id, so construction fails
            // early otherwise; ManagedTargetPropertyData checks HasId before creating these
            // processors.
            if (!PropertyManager.HasId)
                throw new ObjectHasNoIdException(PropertyManager);
        }

        #region IInvocationProcessor Members

        public abstract void Process(IInvocation invocation, IManagedObjectInterceptor interceptor);

        #endregion


        public static void NotifyPropertyChangedIfRequired(IInvocation invocation,
                                                            IManagedObjectInterceptor interceptor)
        {
            var method = invocation.Method;
            var info = method.GetPropertyFromMethod();
            // Getters and non-property methods raise nothing; a setter raises the notification
            // under its property's name.
            if (info != null && method.IsSetter())
            {
                interceptor.NotifyPropertyChanged(info.Name);
            }
        }
    }

    internal class GetManagedObjectByIdInvocationProcessor : ManagedTargetPropertyInvocationProcessor
    {
        public GetManagedObjectByIdInvocationProcessor(ManagedTargetPropertyData data) : base(data) { }

        #region ManagedPropertyInvocationProcessor Members

        public override void Process(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            // Reads the stored id, not the target's field. A missing or null id yields null
            // without asking the container.
            var id = interceptor.GetId(PropertyData);
            object obj = id == null ? null : interceptor.CurrentContainer.GetObject(PropertyManager.ObjectType, id);
            invocation.ReturnValue = obj;
        }
        #endregion
    }
    
    internal class SetManagedObjectByIdInvocationProcessor : ManagedTargetPropertyInvocationProcessor
    {
        public SetManagedObjectByIdInvocationProcessor(ManagedTargetPropertyData data) : base(data) { }

        public override void Process(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            // A null value stores a null id; otherwise the id comes from the referenced type's
            // manager. The target's own setter is never invoked.
            var newManagedObject = invocation.GetArgumentValue(0);
            var id = newManagedObject == null ? null : PropertyManager.GetObjectId(newManagedObject);
            interceptor.SetId(PropertyData, id);
            if (!(invocation.Proxy is IStaticProxy))
            {
                NotifyPropertyChangedIfRequired(invocation, interceptor);
            }
        }
    }
}
