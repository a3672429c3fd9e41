using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

using Welnevan.ProductModeling.LegacyCMF.Implementation;
using Welnevan.Serialization;
using Welnevan.Utils;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    [Obsolete]
    internal static class CMFExtensions
    {
        /// <summary>
        /// Direct casts: a manager or library of any other type throws InvalidCastException instead
        /// of returning null.
        /// </summary>
        internal static ICMFObjectManagerInternal AsCMFInternal(this IObjectManager mgr)
        {
            return (ICMFObjectManagerInternal)mgr;
        }

        internal static XmlLibrary AsXmlLibrary(this ILibrary library)
        {
            return (XmlLibrary)library;
        }

        internal static bool DoHasManagedTargetManager(this ILibrary library, PropertyInfo property)
        {
            // Unlike the other helpers, a non-XmlLibrary yields false instead of throwing.
            return (library as XmlLibrary)?.HasManagedTargetManager(property) ?? false;
        }

        public static XObject Serialize(this ICMFObjectManagerInternal manager, object obj, ManagedSerializationContext ctx, string name = null)
        {
            return manager.Services.Serialize(obj, ctx, name);
        }

        public static object Deserialize(this ICMFObjectManagerInternal manager, XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            return manager.Services.Deserialize(xml, ctx, args);
        }

        public static T Deserialize<T>(this ICMFObjectManagerInternal manager, XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            return (T)manager.Services.Deserialize(xml, ctx, args);
        }

        public static T GetManaged<T>(this ILibrary library, string id)
        {
            return ((XmlLibrary)library).GetManaged<T>(id);
        }

        public static IEnumerable<T> GetAllManaged<T>(this ILibrary library)
        {
            return ((XmlLibrary)library).GetAllManaged<T>();
        }

        /// <summary>
        /// Refills given object based on its datamodel using proper default values. Fills
        /// targeted managed objects when a related manager can be retrieved, otherwise will
        /// just instantiate the target object using its default construtor
        /// </summary>
        /// <param name="mgr">mananager of the object</param>
        /// <param name="container">container for the object</param>
        /// <param name="obj">object to fill delault values in</param>
        /// <param name="recursive">makes the fill operation recursive</param>
        /// <param name="fillUnamanaged">instantiate unmanaged reference types as well.</param>
        public static void FillWithDefaults(
            this ICMFObjectManagerInternal mgr,
            IObjectContainer container, object obj,
            bool recursive = true, bool fillUnamanaged = false)
        {
            // Only reference-type properties are assigned. Values already set are overwritten
            // whenever a new value can be built.
            foreach (var pd in mgr.PropertyData)
            {
                var propertyType = pd.PropertyInfo.PropertyType;

                // can't deal with value types here
                if (propertyType.IsValueType)
                    continue;

                object value = null;
                ICMFObjectManagerInternal valueMgr = null;

                if (pd.IsPropertyTargetManaged)
                {
                    // The cast throws if the library returns a manager that is not
                    // ICMFObjectManagerInternal; a null manager passes through and leaves value
                    // null.
                    valueMgr = mgr.Library.GetManager(propertyType).AsCMFInternal();
                    if (valueMgr != null)
                        value = valueMgr.CreateUninitialized(container);
                }

                // Also used for managed properties whose manager gave no object.
                if (fillUnamanaged && value == null)
                {
                    // look for default constructor
                    var ctor = propertyType.GetConstructor(Type.EmptyTypes);

                    // Types without a public parameterless constructor, including interfaces and
                    // abstract types, stay unset.
                    if (ctor != null)
                        value = ctor.Invoke(new object[0]);
                }

                if (value != null)
                {
                    pd.SetValue(obj, value);

                    // Recursion happens only into managed values, never into objects built by
                    // plain constructors. A cycle in the managed type graph recurses with no
                    // limit.
                    if (recursive && valueMgr != null)
                        valueMgr.FillWithDefaults(container, value, recursive, fillUnamanaged);
                }
            }
        }
    }
}
