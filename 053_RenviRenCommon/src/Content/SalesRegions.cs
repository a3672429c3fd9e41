/*
 * Stores a set of sales region references as one XML attribute. Deserialize reads either a
 * comma-separated id list or the keyword "All" and resolves the ids through the context. Serialize
 * writes the ids back as a comma-separated list, and CopyDataIntoClone gives the clone its own
 * duplicated reference collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling;
using System.Xml.Linq;

namespace RenviRen.Common.Content
{
    [Managed]
    public class SalesRegions : ManagedObjectA
    {
        public virtual ManagedReferenceCollection<SalesRegion> SalesRegion { get; set; }

        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var regions = xml.Value;

            // A fresh collection is created on every read, so ids from an earlier read never carry
            // over.
            SalesRegion = ctx.Create<ManagedReferenceCollection<SalesRegion>>();

            // "All" matches in any case and expands to the id of every SalesRegion in the library.
            // A later Serialize then writes those ids out explicitly rather than "All".
            if (regions.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                SalesRegion.Ids = ((ctx.Library as XmlLibrary).GetAllManaged<SalesRegion>().Select(e => e.Id));
            }
            else
            {
                // Items are trimmed and empty items are dropped, so " a, ,b" gives ["a","b"] and
                // an empty attribute gives no ids.
                string[] salesRegionIds = regions.Split(',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();
                // Each id is looked up as a SalesRegion object through the context, and that
                // object's own Id is kept.
                SalesRegion.Ids = (from e in salesRegionIds
                                     select ctx.GetObject<SalesRegion>(e)).Select(lvl => lvl.Id);
            }
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string id in SalesRegion.Ids)
            {
                sb.AppendFormat("{0},", id);
            }

            // The loop leaves one trailing comma, which is removed here: ids a and b build "a,b,"
            // and become "a,b". With no ids the attribute value is "".
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return new XAttribute(name, sb.ToString());
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((SalesRegions)clone).SalesRegion = ctx.Duplicate(SalesRegion);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SalesRegion: [");
            foreach (var salesregion in SalesRegion.Ids)
            {
                sb.AppendFormat("{0},", salesregion);
            }
            sb.Append("]");
            return sb.ToString();
        }
    }
}
