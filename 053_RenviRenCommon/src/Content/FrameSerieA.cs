/*
 * Converts a comma-separated attribute of frame-serie ids to and from a reference collection of T.
 * The value "All", in any case, selects every T the library holds; otherwise each listed id is
 * resolved through the context and the resolved object's Id is stored. Serialize joins the ids
 * back with commas, and cloning duplicates the collection through the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using RenviRen.Common.Content;

namespace RenviRen.Common.Content
{
    [Managed]
    public class FrameSerieA<T> : ManagedObjectA
        where T : FrameSerie
    {

        public virtual ManagedReferenceCollection<T> Series
        {
            get;
            set;
        }

        /// <summary>
        /// Series is replaced by a new collection on every call, so nothing from an earlier read
        /// remains.
        /// </summary>
        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var value = xml.Value;

            Series = ctx.Create<ManagedReferenceCollection<T>>();

            if (value.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                // "all" or "ALL" match as well; the ids come from every T in the XmlLibrary.
                Series.Ids = (ctx.Library as XmlLibrary).GetAllManaged<T>().Select(e => e.Id);
            }
            else
            {
                // Entries are trimmed, so "A, B" and "A,B" give the same ids; empty entries are
                // skipped.
                var ids = value.Split(',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();

                // Each listed id goes through ctx.GetObject, and the stored id is the one taken
                // from the returned object.
                Series.Ids = ids.Select(e => ctx.GetObject<T>(e)).Select(lvl => lvl.Id);
            }
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var brands = new System.Text.StringBuilder();

            foreach (var brand in Series.Ids)
            {
                brands.AppendFormat("{0},", brand);
            }

            // Drops the trailing comma left by the loop, e.g. "S1,S2," becomes "S1,S2"; with no
            // ids the builder is empty and is left as it is.
            if (brands.Length > 0)
                brands.Remove(brands.Length - 1, 1);
            return new XAttribute(name, brands.ToString());
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((FrameSerieA <T>) clone).Series = ctx.Duplicate(this.Series);
        }

        /// <summary>
        /// Unlike Serialize, this keeps the trailing comma, e.g. ids S1 and S2 give "FrameSerie:
        /// [S1,S2,]".
        /// </summary>
        public override string ToString()
        {
            var series = new System.Text.StringBuilder();
            series.Append("FrameSerie: [");
            foreach (var brand in Series.Ids)
            {
                series.AppendFormat("{0},", brand);
            }
            series.Append("]");
            return series.ToString();
        }

    }
}
