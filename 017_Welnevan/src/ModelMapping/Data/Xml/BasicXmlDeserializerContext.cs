/*
 * Reads mapped values out of an XML element tree: primitives come from attributes and composites
 * from child elements named by the key, each converted through the context's Map. A missing
 * attribute or child yields default(T) rather than an error. The generic class takes the concrete
 * context type so mapping and typeless helpers receive the derived context, and
 * BasicXmlDeserializerContext closes it over itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.DependencyInjection;
using Welnevan.Utils;
using System.Xml.Linq;

namespace Welnevan.ModelMapping.Data.Xml {

    public class BasicXmlDeserializerContext : XmlDeserializerContext<BasicXmlDeserializerContext> {
        public BasicXmlDeserializerContext(IServiceLocator services) : base(services) { }
    }

    public class XmlDeserializerContext<TDerived> : MappingContextBase<TDerived>,
    IKeyValueDeserializerContext<TDerived, XElement>
    where TDerived : class, IKeyValueDeserializerContext<TDerived, XElement> {
        public XmlDeserializerContext(IServiceLocator services) : base(services) { }

        #region Down

        public T LookupPrimitive<T>(XElement node, string key) {
            var attr = node.Attribute(key);
            if (attr == null) return default(T);
            return this.Map<string, T>(attr.Value);
        }


        public T LookupComposite<T>(XElement node, string key) {
            var child = node.Element(key);
            if (child == null) return default(T);
            return this.Map<XElement, T>(child);
        }

        public object LookupPrimitiveTypeless(Type type, XElement node, string key) {
            var helper = Services.GetInstance<ITypelessDeserializationHelper<TDerived, XElement>>();
            // The helper is resolved from services on each call and receives this context cast to
            // the derived type.
            return helper.LookupPrimitive(this as TDerived, type, node, key);
        }

        /// <summary>
        /// True when the key names either an attribute or a child element, matching the two lookup
        /// paths above.
        /// </summary>
        public bool ContainsKey(XElement node, string key) => (node.Attribute(key) != null) || (node.Element(key) != null);

        public XElement TryFindChild(XElement parent, string key) {
            return parent.Element(key);
        }

        public string GetOwnKey(XElement node) {
            return node.Name.LocalName;
        }
        public T LookupBlob<T>(XElement source, string key = null) {
            XCData cdata;
            if (key != null) {
                var child = source.Element(key);
                if (child == null) return default(T);
                // With a key, the blob must be the first node of that child element.
                cdata = (XCData)child.FirstNode;
                Expect.ShouldNotBeNull(cdata, $"No CData in child {key}!");
            } else {
                // Without a key, the first CDATA section directly under the source is used,
                // skipping any other nodes before it.
                cdata = source.Nodes().OfType<XCData>().FirstOrDefault();
                if (cdata == null) return default(T);
            }
            return this.Map<string, T>(cdata.Value);
        }

        public IEnumerable<XElement> EnumerateComplexChildren(XElement parent)
            => parent.Elements();

        public string GetSimpleClassNameFrom(XElement node) {
            // An explicit Class attribute wins; otherwise the element's own local name serves as
            // the class name.
            return this.LookupPrimitive<string>(node, "Class") ?? node.Name.LocalName;
        }

        #endregion Down
    }
}
