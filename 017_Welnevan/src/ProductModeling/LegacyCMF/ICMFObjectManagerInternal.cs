/*
 * An internal object manager that processes intercepted Castle DynamicProxy invocations and
 * exposes per-property data, including the id property. It also hooks into documents when objects
 * are created in them or stored into them.
 */
using System.Collections.Generic;
using Castle.DynamicProxy;
using Welnevan.ProductModeling.LegacyCMF.Implementation;

namespace Welnevan.ProductModeling.LegacyCMF
{
    internal interface ICMFObjectManagerInternal : IObjectManager, IRegistratable
    {
        void ProcessInvocation(IInvocation invocation, IManagedObjectInterceptor interceptor);

        ObjectServices Services { get; }

        IEnumerable<PropertyData> PropertyData { get; }

        PropertyData GetPropertyData(string propertyName);

        PropertyData IdPropertyData { get; }

        void OnCreatedInDocument(object obj, ManagedDocument document);

        void StoreIntoDocument(object obj, ManagedDocument document);
    }
}
