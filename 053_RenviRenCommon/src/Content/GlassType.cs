/*
 * Holds a named list of glass types read from the children of one element, keeping the container's
 * own Id across base deserialization. GlassType adds nothing to ContentElement.
 */
using System.Xml.Linq;
using Welnevan;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using RenviRen.Common.Content;

namespace RenviRen.Common.Content
{
    [Managed]
    [IdDefinedByDocumentName]
    public class GlassTypes : ContentElement
    {
        public virtual ManagedCollection<GlassType> Types
        {
            get;
            set;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // The Id from before the read is restored afterwards, so base.Deserialize cannot
            // replace it.
            string id = this.Id;
            base.Deserialize(xml, ctx, args);
            this.Id = id;

            // The container's ProtectionLevel and SalesRegion are passed as arguments when reading
            // the children.
            Types = ctx.Deserialize<ManagedCollection<GlassType>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);
            // Types are written as "GlassType" elements, read back as the children of this one.
            xml.Add(ctx.SerializeAll<GlassType>(Types, "GlassType", args));
            return xml;
        }

        /// <summary>
        /// The clone receives a collection duplicated through the context, not this one.
        /// </summary>
        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((GlassTypes)clone).Types = ctx.Duplicate(this.Types);
        }
    }

    [Managed]
    public class GlassType : ContentElement
    {
    }
}
