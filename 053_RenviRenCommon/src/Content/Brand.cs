/*
 * Reads one brand's catalog data from XML and deep-copies it. Deserialize first looks up the
 * ContentBrand with this entry's Id to decide whether anything else is loaded. If it is, the
 * display name and icon come from the InfillBrand with the same Id. Defaults, frame series and the
 * optional infill series, glass types and wireframe templates are then deserialized with this
 * element's ProtectionLevel and SalesRegion as positional args, which ContentElement-based
 * children use when they lack their own attributes. CopyDataIntoClone duplicates each child
 * through the same DuplicationContext. The explicit ILibraryElement members expose the name, Id
 * and icon Id.
 */
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls;
using Welnevan.Utils;
using RenviRen.Common.Infills;

namespace RenviRen.Common.Content
{
    /// <summary>
    /// Brand entry keyed by the same Id as its ContentBrand and InfillBrand; only brands whose
    /// ContentBrand application is "renviren" get their children loaded.
    /// </summary>
    [Managed]
    [HighPriority(-1)]
    public class Brand<T> : ContentElement, ILibraryElement
        where T : FrameSerie
    {
        public virtual BrandDefaults Defaults { get; set; }

        public virtual FrameSeries<T> FrameSeries { get; set; }

        public virtual InfillSeries InfillSeries { get; set; }

        public virtual GlassTypes GlassTypes { get; set; }

        public virtual WireframeTemplates<T> WireframeTemplates { get; set; }

        public bool Default { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            // Both lookups in this method go by this element's Id, so a brand entry relies on
            // matching ContentBrand and InfillBrand objects being in the context.
            ContentBrand cb = ctx.GetObject<ContentBrand>(Id);
            // Comparison ignores case, so "RenviRen" also passes; other brands return here with
            // Defaults, FrameSeries and the rest left unset.
            if (!string.Equals(cb.Application, "renviren", System.StringComparison.InvariantCultureIgnoreCase))
                return;
            var generalBrand = ctx.GetObject<InfillBrand>(Id);
            DisplayName = generalBrand.DisplayName;
            Icon = generalBrand.Icon;
            Defaults = ctx.Deserialize<BrandDefaults>(xml.Element("Defaults"), ProtectionLevel, SalesRegion);
            // Defaults and FrameSeries are deserialized without a presence check, unlike the three
            // sections below, which stay null when their element is missing.
            FrameSeries = ctx.Deserialize<FrameSeries<T>>(xml.Element("FrameSeries"), ProtectionLevel, SalesRegion);
            if (xml.Element("InfillSeries") != null)
                InfillSeries = ctx.Deserialize<InfillSeries>(xml.Element("InfillSeries"), ProtectionLevel, SalesRegion);

            if (xml.Element("GlassTypes") != null)
                GlassTypes = ctx.Deserialize<GlassTypes>(xml.Element("GlassTypes"), ProtectionLevel, SalesRegion);

            if (xml.Element("WF_Templates") != null)
                WireframeTemplates = ctx.Deserialize<WireframeTemplates<T>>(xml.Element("WF_Templates"), ProtectionLevel, SalesRegion);
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            Brand<T> target = (Brand<T>)clone;
            target.Defaults = ctx.Duplicate(Defaults);
            target.FrameSeries = ctx.Duplicate(FrameSeries);
            target.InfillSeries = ctx.Duplicate(InfillSeries);
            target.GlassTypes = ctx.Duplicate(GlassTypes);
            target.WireframeTemplates = ctx.Duplicate(WireframeTemplates);
            // Default is a plain bool, so it is assigned directly rather than passed through
            // ctx.Duplicate.
            target.Default = Default;
        }

        #region ILibraryElement Members

        string ILibraryElement.DisplayName
        {
            get
            {
                return DisplayName;
            }
        }

        string ILibraryElement.ID
        {
            get
            {
                return Id;
            }
        }

        string ILibraryElement.Icon
        {
            get
            {
                // Returns the icon's Id string rather than the icon object.
                return Icon.Id;
            }
        }

        #endregion
    }
}
