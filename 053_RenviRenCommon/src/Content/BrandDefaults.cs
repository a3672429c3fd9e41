/*
 * Holds a brand's named default values and looks them up by name and sales region. BrandDefaults
 * deserializes a collection of BrandDefault entries from its own element, and each entry takes its
 * Id from its name attribute. Each public getter calls GetBrandDefault with a fixed key and
 * returns the first entry whose Id matches and whose SalesRegion contains the requested region, or
 * null when none does.
 */
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using System;
using System.Linq;
using System.Xml.Linq;

namespace RenviRen.Common.Content
{
    [IdDefinedByDocumentName]
    public class BrandDefaults : ContentElement
    {
        public virtual ManagedCollection<BrandDefault> Defaults { get; set; }

        public string DefaultFrameSerie(SalesRegion salesRegion)
        {
            BrandDefault d = GetBrandDefault("FrameSerie", salesRegion);
            return d != null ? d.Value : null;
        }

        public string DefaultDoorSerie(SalesRegion salesRegion)
        {
            BrandDefault d = GetBrandDefault("DoorSerie", salesRegion);
            return d != null ? d.Value : null;
        }

        public string DefaultOutsideFrameColor(SalesRegion salesRegion)
        {
            BrandDefault d = GetBrandDefault("ProfileOutColor", salesRegion);
            return d != null ? d.Value : null;
        }

        public string DefaultInsideFrameColor(SalesRegion salesRegion)
        {
            BrandDefault d = GetBrandDefault("ProfileInColor", salesRegion);
            return d != null ? d.Value : null;
        }

        public bool IsFrameCustomAspectAllowed(SalesRegion salesRegion)
        {
            BrandDefault d = GetBrandDefault("AllowFrameCustomAspect", salesRegion);
            if (d == null)
                return false;
            
            // TryParse ignores case, so "True" and "true" give true; a value such as "yes" fails
            // to parse and leaves b false.
            bool b = false;
            bool.TryParse(d.Value, out b);
            return b;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // The Id held before the call is restored after base.Deserialize, so any Id the base
            // reads from the XML is replaced by the one already assigned.
            string id = Id;
            base.Deserialize(xml, ctx, args);
            Id = id;
            // The same element is passed, so the BrandDefault entries are read directly beneath it
            // and take this element's ProtectionLevel and SalesRegion when they have none of their
            // own.
            Defaults = ctx.Deserialize<ManagedCollection<BrandDefault>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((BrandDefaults)clone).Defaults = ctx.Duplicate(Defaults);
        }

        private BrandDefault GetBrandDefault(string name, SalesRegion salesRegion)
        {
            // Only the first match counts; a later entry with the same name and an overlapping
            // region is never returned.
            return Defaults.FirstOrDefault(e => e.Id == name && e.SalesRegion.SalesRegion.Contains(salesRegion));
        }
    }

    [Managed]
    public class BrandDefault : ContentElement
    {
        public virtual string Name { get; set; }

        public virtual string Value { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            Name = XmlHelper.GetAttribute(xml, "name");
            Value = XmlHelper.GetAttribute(xml, "value");
            // Id mirrors the name attribute so GetBrandDefault can match entries by e.Id.
            Id = Name;
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            BrandDefault target = (BrandDefault)clone;
            target.Name = Name;
            target.Value = Value;
        }
    }
}
