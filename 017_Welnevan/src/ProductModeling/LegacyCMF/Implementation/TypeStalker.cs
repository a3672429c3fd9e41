/*
 * Collects reflection data for one managed type and dispatches the calls intercepted on it. The
 * constructor reads type-level attributes and sets the serialization priority on the manager's
 * services. Init2 must run afterwards to build the property descriptors, pick the id property and
 * fill the method-to-processor table. ProcessInvocation looks up that table for each intercepted
 * call, falling back to a pass-through processor that it then caches. Descriptors are also
 * reachable by property name, and OnAttachedToDocument writes a document-derived id for types
 * marked for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using Castle.DynamicProxy;
using Welnevan.Utils;
using System.IO;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    internal class TypeStalker
    {
        public const BindingFlags ManagedPropertyFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty;

        readonly Type _type;
        readonly Dictionary<string, PropertyData> _names2PropData = new Dictionary<string, PropertyData>();
        /// <summary>
        /// Keyed by accessor MethodInfo; Init2 fills it, and ProcessInvocation extends it lazily.
        /// </summary>
        readonly Dictionary<MethodInfo, IInvocationProcessor> _invocationProcessors = new Dictionary<MethodInfo, IInvocationProcessor>();
        PropertyData[] _managedProperties;

        public ICMFObjectManagerInternal Manager { get; }
        public ILibrary Library { get; private set; }
        public PropertyData IdPropertyData { get; private set; }
        public bool IsTypeDuplicatable { get; private set; }
        public bool IsTypeManaged { get; }
        
        public IEnumerable<PropertyData> ManagedProperties
        {
            get { return _managedProperties; }
        }

        public PropertyData GetPropertyData(string name)
        {
            // Throws KeyNotFoundException for an unknown name, unlike the PropertyInfo overload,
            // which returns null.
            return _names2PropData[name];
        }

        public PropertyData GetPropertyData(PropertyInfo info)
        {
            _names2PropData.TryGetValue(info.Name, out var result);
            return result;
        }

        PropertyData[] CreatePropertyData(PropertyInfo[] infos)
        {
            var props = from i in infos
                        select PropertyData.TryCreate(i, this) into ph
                        where ph != null
                        select ph;
            return props.ToArray();
        }

        public TypeStalker(IObjectManager manager)
        {
            this.Manager = manager.AsCMFInternal();
            Library = manager.Library;
            _type = manager.ObjectType;

            IsTypeManaged = _type.IsManaged();

            IsTypeDuplicatable = _type.Implements<IDuplicatable>();

            if (IsTypeManaged)
            {
                _type.IsAttributeDefined<EnableStaticProxyGenerationAttribute>(true);
            }

            var hpAttr = _type.TryGetSingleAttribute<HighPriorityAttribute>(true);
            // Types without the attribute get int.MinValue, the lowest possible priority value.
            Manager.Services.SerializationPriority = hpAttr != null ? hpAttr.Priority : int.MinValue;
        }

        public void Init2()
        {
            // Create PropertyData instances
            var infos = _type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
            _managedProperties = CreatePropertyData(infos);
            // The first id property wins if several are marked. Null means the type has no id, and
            // GetObjectId then returns null.
            IdPropertyData = _managedProperties.FirstOrDefault(ph => ph.IsId);

            // Add all PropertyData instances to the invocation processor dictionaries, etc.
            foreach (var data in _managedProperties)
            {
                data.AddInvocators(_invocationProcessors);
                // A repeated name overwrites the earlier entry.
                _names2PropData[data.PropertyInfo.Name] = data;
            }
        }

        public string GetObjectId(object obj)
        {
            if (IdPropertyData == null)
                return null;
            return IdPropertyData.GetValue<string>(obj);
        }

        // TypeStalker will take care of registering the document name in the
        // ID of the object if neccessary.
        internal void OnAttachedToDocument(object obj, ManagedDocument doc)
        {
            if (IdPropertyData == null)
                return;
            bool idDefinedByDocument = _type.IsAttributeDefined<IdDefinedByDocumentNameAttribute>(true);
            if (!idDefinedByDocument)
                return;

            IdPropertyData.GetValue<string>(obj);
            // The id becomes the document name. When the attribute asks for the extension, it is
            // replaced by the file name, so for a file at models/parts.xml the id ends as
            // parts.xml.
            IdPropertyData.SetValue(obj, doc.Name);
            if (_type.TryGetSingleAttribute<IdDefinedByDocumentNameAttribute>(true).IncludeExtension)
            {
                IdPropertyData.SetValue(obj, Path.GetFileName(doc.FileInfo.FullName));
            }
        }

        internal void ProcessInvocation(IInvocation invocation, IManagedObjectInterceptor interceptor)
        {
            var info = invocation.Method;
            IInvocationProcessor invocationProcessor;
            if (!_invocationProcessors.TryGetValue(invocation.Method, out invocationProcessor))
            {
                // A method with no registered processor must be managed; reaching here with a
                // non-managed one means the proxy intercepted a method it should have left alone.
                if (info.NonManaged())
                    throw new CMFException("Bug! Something messed up with CMFProxyGenerator!");
                invocationProcessor = PassToTargetInvocationProcessor.Instance;
                // Caching the fallback skips the NonManaged check on later calls to the same
                // method.
                _invocationProcessors[info] = invocationProcessor;
            }
            invocationProcessor.Process(invocation, interceptor);
        }

        public override string ToString()
        {
            return String.Format("({0} STALKER)", _type.Name);
        }

        public bool EnableStaticProxy { get; set; }
    }
}
