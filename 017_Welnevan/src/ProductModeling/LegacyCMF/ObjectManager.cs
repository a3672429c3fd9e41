/*
 * Manages one object type inside a library. It reports whether the type is managed, has an id or
 * can be duplicated, creates proxied instances, and routes intercepted calls and document events
 * to a TypeStalker. Setup has two phases: Init1 stores the library and builds the stalker, then
 * Init2 finishes the stalker and, for managed types only, builds the proxy generator, so object
 * creation needs both phases. ObjectManagerX subclasses install themselves as the XML serializer
 * of their ObjectServices, so serialization dispatches to their abstract Serialize and
 * Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Utils;
using Welnevan.ProductModeling.LegacyCMF.Implementation;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF
{
    public class ObjectManager : ICMFObjectManagerInternal
    {
        /// <summary>
        /// Counts completed phases: 0 before Init1, 1 after it and 2 after Init2. Each phase checks
        /// for its expected level, so repeated or out-of-order calls are ignored.
        /// </summary>
        private int initLevel = 0;

        internal TypeStalker Stalker { get; private set; }

        internal CMFProxyGenerator ProxyGenerator { get; private set; }

        public Type ObjectType { get; private set; }

        public ILibrary Library { get; private set; }

        /// <summary>
        /// These Stalker-based properties return false, null or an empty sequence until Init1 has
        /// created the stalker.
        /// </summary>
        public virtual bool IsObjectManaged { get { return Stalker != null ? Stalker.IsTypeManaged : false; } }

        public virtual bool HasId { get { return Stalker != null ? Stalker.IdPropertyData != null : false; } }

        public virtual PropertyData IdPropertyData { get { return Stalker != null ? Stalker.IdPropertyData : null; } }

        public IEnumerable<PropertyData> PropertyData { get { return Stalker != null ? Stalker.ManagedProperties : Enumerable.Empty<PropertyData>(); } }

        public PropertyData GetPropertyData(string propertyName)
        {
            // Requires Init1, since Stalker is only assigned there; GetObjectId below has the same
            // requirement.
            return Stalker.GetPropertyData(propertyName);
        }

        public virtual bool EnableStaticProxy { get { return Stalker != null ? Stalker.EnableStaticProxy : false; } }

        public ObjectServices Services { get; private set; }

        public ObjectManager(Type objectType)
        {
            ObjectType = objectType;
            // Created here so that subclass constructors, which run after this one, can already
            // configure the services.
            Services = new ObjectServices(this);
        }

        public virtual bool IsObjectDuplicatable
        {
            get 
            {
                // The IDuplicatable check uses only the type, so it holds even before Init1.
                return (Stalker != null ? Stalker.IsTypeDuplicatable : false) || ObjectType.IsAssignableTo<IDuplicatable>();
            }
        }

        public virtual string GetObjectId(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            else
            {
                return Stalker.GetObjectId(obj);
            }
        }

        #region Creating CMF objects

        /// <summary>
        /// Creates an instance of the managed object and wraps it into a proxy for the specified container
        /// </summary>
        /// <param name="container">The container that will host the object</param>
        /// <returns>A proxied instance of the object type</returns>
        public virtual object CreateUninitialized(IObjectContainer container)
        {
            if (!IsObjectManaged)
            {
                throw new CMFException("ObjectManager.CreateUninitialized(): object must be managed!");
            }
            else
            {
                // Activator.CreateInstance needs a public parameterless constructor on ObjectType.
                // The plain instance is then wrapped, and callers receive the proxy, not the base
                // object.
                object baseObj = Activator.CreateInstance(ObjectType);
                // ProxyGenerator exists only after Init2 and only for a managed type; before
                // Init1, IsObjectManaged is already false, so the check above throws first.
                object proxiedObj = ProxyGenerator.CreateProxy(container, this, baseObj);
                OnProxyCreated(proxiedObj, baseObj);
                return proxiedObj;
            }
        }

        /// <summary>
        /// Hook for subclasses that receives both the proxy and the wrapped instance; it does
        /// nothing here.
        /// </summary>
        protected virtual void OnProxyCreated(object proxy, object originalObject)
        {
        }

        public virtual void InitializeObject(object obj, params object[] args)
        {
        }

        #endregion

        public override string ToString()
        {
            return '[' + ObjectType.Name + " Manager]";
        }

        public override int GetHashCode()
        {
            // Hash and equality both combine the concrete manager class with ObjectType. For
            // example, two ObjectManager<Foo> instances compare equal, while a derived manager for
            // Foo does not equal them.
            return HashCodeUtil.Hash(GetType(), ObjectType);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            ObjectManager other = (ObjectManager)obj;
            return ObjectType == other.ObjectType;
        }

        #region Initialization

        void IObjectManager.Init1(ILibrary library)
        {
            if (initLevel == 0)
            {
                Library = library;
                Stalker = new TypeStalker(this);
                // For example, a second Init1 call finds level 1 and leaves the first library and
                // stalker in place.
                ++initLevel;
            }
        }
        void IObjectManager.Init2()
        {
            if (initLevel == 1)
            {
                Stalker.Init2();
                if (Stalker.IsTypeManaged)
                {
                    // Unmanaged types never get a proxy generator.
                    ProxyGenerator = new CMFProxyGenerator(Stalker);
                }
                ++initLevel;
            }
        }

        void ICMFObjectManagerInternal.OnCreatedInDocument(object obj, ManagedDocument document)
        {
            Stalker.OnAttachedToDocument(obj, document);
        }

        void ICMFObjectManagerInternal.StoreIntoDocument(object obj, ManagedDocument document)
        {
            // With no document, the object is simply not stored.
            if (document != null)
            {
                document.OnObjectReady(this, obj);
            }
        }

        void ICMFObjectManagerInternal.ProcessInvocation(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            Stalker.ProcessInvocation(invocation, interceptor);
        }

        #endregion
    }

    public class ObjectManager<T> : ObjectManager
    {
        public ObjectManager() : base(typeof(T))
        {
        }
    }

    public abstract class ObjectManagerX<T, TXml> : ObjectManager<T>, _IQuickXmlSerializerService where TXml : System.Xml.Linq.XObject
    {
        protected abstract TXml Serialize(T obj, ManagedSerializationContext ctx, string name, params object[] args);
        protected abstract T Deserialize(TXml xml, ManagedDeserializationContext ctx, params object[] args);

        /// <summary>
        /// Base constructors have already created Services, so the assignment below is valid.
        /// </summary>
        public ObjectManagerX()
        {
            //this will let us use ObjectServices.Serialize()
            Services.CurrentXmlSerializerService = this;
        }

        System.Xml.Linq.XObject _IQuickXmlSerializerService.Serialize(object obj, ManagedSerializationContext ctx, string name, params object[] args) 
        {
            return Serialize((T)obj, ctx, name, args);
        }

        object _IQuickXmlSerializerService.Deserialize(System.Xml.Linq.XObject xml, ManagedDeserializationContext ctx, params object[] args) 
        {
            object result = Deserialize((TXml)xml, ctx, args);
            // Deserialize implementations may return a plain instance; wrapping it here hands
            // callers a proxy hosted by the deserialization context.
            if (!LibraryExtensions.IsProxy(result))
            {
                result = ProxyGenerator.CreateProxy(ctx, this, result);
            }

            if (ctx.CurrentDocument != null)
            {
                // Registers the finished object with the document being read, if there is one.
                ctx.CurrentDocument.OnObjectReady(this, result);
            }
            return result;
        }
    }
}
