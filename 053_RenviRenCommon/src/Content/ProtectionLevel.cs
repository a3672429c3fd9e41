/*
 * ProtectionLevel is a DisplayInfo with nothing added. ProtectionLevels converts a comma-separated
 * attribute into a reference collection of levels and back. When read, "All" in any case takes
 * every ProtectionLevel in the XmlLibrary. Otherwise entries are trimmed, blank ones are dropped,
 * and each id is resolved through the context, storing the resolved object's Id. When written, the
 * ids are joined with commas.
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
    public class ProtectionLevel : DisplayInfo
    {
    }

    [Managed]
    public class ProtectionLevels : ManagedObjectA
    {

        public virtual ManagedReferenceCollection<ProtectionLevel> ProtectionLevel
        {
            get;
            set;
        }

        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var value = xml.Value;

            // A new collection replaces the old one on each read.
            ProtectionLevel = ctx.Create<ManagedReferenceCollection<ProtectionLevel>>();

            // "all" and "ALL" match too.
            if (value.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                ProtectionLevel.Ids = (ctx.Library as XmlLibrary).GetAllManaged<ProtectionLevel>().Select(e => e.Id);
            }
            else
            {
                var ids = value.Split(',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();

                // The stored ids are those of the objects that ctx.GetObject returns.
                ProtectionLevel.Ids = ids.Select(e => ctx.GetObject<ProtectionLevel>(e)).Select(lvl => lvl.Id);
            }
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var protectionLevels = new System.Text.StringBuilder();
            foreach (var protectionLevel in ProtectionLevel.Ids)
            {
                protectionLevels.AppendFormat("{0},", protectionLevel);
            }
            // Strips the trailing comma, e.g. "L1,L2," becomes "L1,L2"; an empty list is left
            // as is.
            if (protectionLevels.Length > 0)
                protectionLevels.Remove(protectionLevels.Length-1, 1);

            return new XAttribute(name, protectionLevels.ToString());
        }

        /// <summary>
        /// The clone gets its own collection, duplicated through the context.
        /// </summary>
        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((ProtectionLevels)clone).ProtectionLevel = ctx.Duplicate(this.ProtectionLevel);
        }

        /// <summary>
        /// Keeps the trailing comma inside the brackets, e.g. "ProtectionLevel: [L1,L2,]".
        /// </summary>
        public override string ToString()
        {
            var levels = new System.Text.StringBuilder();
            levels.Append("ProtectionLevel: [");
            foreach (var protectionLevel in ProtectionLevel.Ids)
            {
                levels.AppendFormat("{0},", protectionLevel);
            }
            levels.Append("]");
            return levels.ToString();
        }
    }
}
