/*
 * Three nested content types describe wireframe templates. WireframeTemplates holds libraries,
 * each library holds templates, and each template has an optional product name and a frame series
 * of type T. Deserialization walks down this nesting and passes each parent's ProtectionLevel and
 * SalesRegion to its child collection. Cloning duplicates the collection at each level through the
 * DuplicationContext. WireframeTemplate also presents itself as an ILibraryElement.
 */
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;
using Welnevan.Utils;
using System;

namespace RenviRen.Common.Content {

    [IdDefinedByDocumentName]
    [Managed]
    public class WireframeTemplates<T> : ContentElement where T : FrameSerie {
        public virtual ManagedCollection<WireframeTemplateLibrary<T>> Libraries { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args) {
            // The Id held before this call is restored after base.Deserialize, so any id that
            // base.Deserialize sets from the element is discarded.
            var oldId = Id;
            base.Deserialize(xml, ctx, args);
            Id = oldId;

            // The child libraries receive this element's ProtectionLevel and SalesRegion as they
            // stand after base.Deserialize.
            Libraries = ctx.Deserialize<ManagedCollection<WireframeTemplateLibrary<T>>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx) {
            base.CopyDataIntoClone(clone, ctx);
            ((WireframeTemplates<T>)clone).Libraries = ctx.Duplicate(Libraries);
        }
    }

    [Managed]
    public class WireframeTemplateLibrary<T> : ContentElement where T : FrameSerie {
        public virtual ManagedCollection<WireframeTemplate<T>> Templates { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args) {
            base.Deserialize(xml, ctx, args);
            
            // Each template is given the library's ProtectionLevel and SalesRegion in the same way
            // as the libraries above.
            Templates = ctx.Deserialize<ManagedCollection<WireframeTemplate<T>>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx) {
            base.CopyDataIntoClone(clone, ctx);
            ((WireframeTemplateLibrary<T>)clone).Templates = ctx.Duplicate(Templates);
        }
    }
    
    [Managed]
    public class WireframeTemplate<T> : ContentElement, ILibraryElement where T : FrameSerie {
        public virtual string ProductName { get; set; }
        public virtual FrameSerieA<T> FrameSerie { get; set; }


        string ILibraryElement.DisplayName
        {
        	get { return DisplayName; }
        }

        string ILibraryElement.ID
        {
        	get { return Id; }
        }

        string ILibraryElement.Icon
        {
        	// The library element reports only the icon's Id, not the icon object.
        	get { return Icon.Id; }
        }



        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args) {
            base.Deserialize(xml, ctx, args);

            // Both attributes are optional. When one is absent, the property keeps its current
            // value.
            if (xml.HasAttribute("productName")) {
                ProductName = xml.Attribute("productName").Value;
            }

            if (xml.HasAttribute("frameSerie")) {
                FrameSerie = ctx.Deserialize<FrameSerieA<T>>(xml.Attribute("frameSerie"));
            }
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args) {
            var xml = base.Serialize(ctx, name, args);

            // ProductName is written only when it is non-empty, so an empty string is not written
            // back out.
            if (!String.IsNullOrEmpty(ProductName)) {
                xml.Add(new XAttribute("productName", ProductName));
            }

            if (FrameSerie != null) {
                // The frame series is written under "frameSerie", the same name Deserialize reads.
                xml.Add(ctx.Serialize(FrameSerie, "frameSerie"));
            }

            return xml;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx) {
            base.CopyDataIntoClone(clone, ctx);

            // FrameSerie is duplicated only when set. ProductName is copied only when non-empty,
            // so otherwise the clone keeps the value it already has.
            if (FrameSerie != null) {
                ((WireframeTemplate<T>)clone).FrameSerie = ctx.Duplicate(FrameSerie);
            }

            if (String.IsNullOrEmpty(ProductName)) {
                return;
            }

            ((WireframeTemplate<T>)clone).ProductName = ProductName;
        }
    }
}
