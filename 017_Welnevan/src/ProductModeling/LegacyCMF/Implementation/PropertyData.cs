/*
 * Describes one public property of a managed type: its accessors, whether it is the id or an
 * intercepted property, and which processors handle its get and set calls. TryCreate chooses among
 * plain, managed-target and enumerable descriptors, and Init fills them in. AddInvocators then
 * registers the processors under the accessor methods, so TypeStalker can dispatch intercepted
 * calls. GetValue and SetValue call the accessors by reflection on whatever object is passed,
 * whether target or proxy.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Castle.DynamicProxy;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    public class PropertyData
    {
        public String PropertyName { get; protected set; }
        public PropertyInfo PropertyInfo { get; protected set; }
        public MethodInfo GetMethod { get; protected set; }
        public MethodInfo SetMethod { get; protected set; }
        public IInvocationProcessor GetInvocationProcessor { get; protected set; }
        public IInvocationProcessor SetInvocationProcessor { get; protected set; }
        public Type PropertyType
        {
            get { return PropertyInfo.PropertyType; }
        }

        public virtual bool IsPropertyTargetManaged
        {
            get { return false; }
        }

        public bool IsInterceptedProperty { get; protected set; }

        public bool IsId { get; protected set; }

        internal TypeStalker DeclaringStalker { get; private set; }

        public PropertyData()
        {
        }

        internal void AddInvocators(Dictionary<MethodInfo, IInvocationProcessor> data)
        {
            // A missing setter is skipped, because a null SetMethod or GetMethod key makes the
            // Dictionary indexer throw.
            data[GetMethod] = GetInvocationProcessor;
            if (SetMethod != null)
                data[SetMethod] = SetInvocationProcessor;
            // Registers a second key from GetDeclaringTypeMethodInfo for each accessor, pointing
            // to the same processor as the first.
            data[GetMethod.GetDeclaringTypeMethodInfo()] = GetInvocationProcessor;
            if (SetMethod != null)
                data[SetMethod.GetDeclaringTypeMethodInfo()] = SetInvocationProcessor;
        }

        internal virtual void Init(TypeStalker declaringStalker, PropertyInfo propertyInfo, Type enumerableType)
        {
            DeclaringStalker = declaringStalker;
            PropertyInfo = propertyInfo;
            PropertyName = PropertyInfo.Name;
            // Non-public accessors are included; SetMethod stays null for a property without a
            // setter.
            GetMethod = PropertyInfo.GetGetMethod(true);
            SetMethod = PropertyInfo.GetSetMethod(true);
            IsId = propertyInfo.IsIdProperty();
            IsInterceptedProperty = propertyInfo.IsInterceptedProperty();
            GetInvocationProcessor = PassToTargetInvocationProcessor.Instance;
            // Only id setters need the variant that reports id changes to the container.
            SetInvocationProcessor = IsId ? PassToTargetHandleIdChangeInvocationProcessor.Instance : PassToTargetInvocationProcessor.Instance;
        }

        internal static PropertyData TryCreate(PropertyInfo info, TypeStalker declaringStalker)
        {
            // Not do anything if we're an indexer
            if (info.IsIndexer())
                return null;
            // Only id or intercepted properties get a descriptor; every other property returns
            // null, and TypeStalker filters those out.
            if (info.IsIdProperty() || info.IsInterceptedProperty())
            {
                Type enumerableType = null;

                PropertyData data;
                if (declaringStalker.Library.DoHasManagedTargetManager(info))
                {
                    // A managed-target property that is also a generic enumerable becomes an
                    // EnumerablePropertyData, whose Init reads the element type from
                    // enumerableType.
                    enumerableType = info.PropertyType.TryGetAsGenericEnumerableType();
                    if (enumerableType != null)
                    {
                        data = new EnumerablePropertyData();
                    } else {
                        data = new ManagedTargetPropertyData();
                    }
                } else {
                    data = new PropertyData();
                }

                data.Init(declaringStalker, info, enumerableType);
                return data;
            }
            return null;
        }

        public virtual IEnumerable<object> EnumeratePropertyChildren(object obj)
        {
            // A plain property has its own value as its only child, which may be null.
            yield return GetValue(obj);
        }

        public T GetValue<T>(object obj)
        {
            // Unlike GetValue(object), this overload lets reflection errors propagate.
            return (T)GetMethod.Invoke(obj, new object[0]);
        }

        public object GetValue(object obj)
        {
            try
            {
                return GetMethod.Invoke(obj, new object[0]);
            }
            catch (TargetException) { }
            return null;
        }

        public void SetValue(object obj, object value)
        {
            SetMethod.Invoke(obj, new object[] { value });
        }

        internal bool IsSetInvocation(IInvocation invocation)
        {
            return SetMethod == invocation.Method;
        }

        public override string ToString()
        {
            return String.Format("PropertyData: {0}.{1}", PropertyInfo.DeclaringType.Name, PropertyInfo.Name);
        }
    }
}
