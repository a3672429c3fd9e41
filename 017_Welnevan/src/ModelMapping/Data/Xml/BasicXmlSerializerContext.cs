/*
 * Writes mapped values into an XML element tree, mirroring the deserializer context: primitives
 * become attributes, composites become child elements filled through Map, and blobs become CDATA
 * sections. Null sources are skipped by the primitive and composite paths, so nothing is written
 * for them. The generic class is parameterised by the concrete context so helpers receive the
 * derived type.
 */
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using Welnevan.DependencyInjection;
using Welnevan.Utils;

namespace Welnevan.ModelMapping.Data.Xml {
    public class BasicXmlSerializerContext : XmlSerializerContext<BasicXmlSerializerContext> {
        public BasicXmlSerializerContext(IServiceLocator services) : base(services) { }
    }

    public class XmlSerializerContext<TDerivedContext> : MappingContextBase<TDerivedContext>,
    IKeyValueSerializerContext<TDerivedContext, XElement>
    where TDerivedContext : class, IKeyValueSerializerContext<TDerivedContext, XElement> {

        public XmlSerializerContext(IServiceLocator services) : base(services) { }

        #region Up

        public void StorePrimitive<T>(T source, XElement destination, string key) {
            if (source == null) return;

            var valueString = this.Map<T, string>(source);

            // XElement rejects a second attribute with the same name, so storing two primitives
            // under one key on one element throws.
            var attr = new XAttribute(key, valueString);
            destination.Add(attr);
        }

        public void StoreComposite<TEntity>(TEntity source, XElement destination, string key) {
            if (source == null) return;

            // The child is filled by Map before being attached to the destination.
            var child = new XElement(key);
            this.Map<TEntity, XElement>(source, child);
            destination.Add(child);
        }

        public void StoreCollectionOfCompositeObjects<T>(IEnumerable<T> collection, XElement destination, string keyIfAddingAsChild = null, Func<T, string> itemKeyResolver = null) where T : class {
            // Without a resolver every item is written as an element named Item.
            itemKeyResolver = itemKeyResolver ?? (_ => "Item");

            // With a wrapper key, items go into a new element that is attached only after the
            // loop; otherwise they are added straight to the destination.
            var target = keyIfAddingAsChild != null ? new XElement(keyIfAddingAsChild) : destination;


            foreach (var item in collection) {
                var itemKey = itemKeyResolver(item);
                // Null items are skipped by StoreComposite, so they leave no element.
                StoreComposite(item, target, itemKey);
            }
            if (keyIfAddingAsChild != null)
                destination.Add(target);
        }


        public void StoreCollectionOfPrimitiveObjects<T>(IEnumerable<T> collection, XElement destination, string keyIfAddingAsChild = null, Func<T, string> itemNameHintIfNecessary = null) {
            throw new NotSupportedException();
        }

        public void StorePrimitiveTypeless(object typelessSource, XElement destination, string key) {
            var helper = Services.GetInstance<ITypelessSerializationHelper<TDerivedContext, XElement>>();
            helper.StorePrimitive(this as TDerivedContext, typelessSource, destination, key);
        }

        public void StoreBlob<T>(T data, XElement destination, string key = null) {

            // There is no null check here; the value goes straight through Map.
            var cdata = new XCData(this.Map<T, string>(data));
            if (key == null) {
                destination.Add(cdata);
                return;
            }


            // With a key, the CDATA is wrapped in a child element, matching the keyed path of
            // LookupBlob.
            destination.Add(new XElement(key, cdata));
        }


        #endregion Up
    }
}
