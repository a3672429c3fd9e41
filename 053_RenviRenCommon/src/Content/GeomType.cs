/*
 * Defines geometry types and two ways to read them. GeomTypes fills a collection from GeomType
 * child elements, while GeomTypesA parses a comma-separated attribute into a reference collection.
 * In that attribute, "All" in any case picks every GeomType in the library, and other entries are
 * trimmed, blank ones dropped and each resolved through the context. Serialize writes the ids back
 * joined by commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using RenviRen.Common.Content;

namespace RenviRen.Common.Content
{
    [Managed]
    public class GeomType : ManagedObjectWithId
    {
        public Boolean IsWall
        {
            // String equality is case-sensitive, so an Id of "wall" gives false.
            get { return Id == "Wall"; }
        }
    }

    [Managed]
    public class GeomTypes : ManagedCollection<GeomType>
    {
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // Only direct children named GeomType are read, and they are appended to whatever the
            // collection already holds.
            AddRange(ctx.DeserializeAll<GeomType>(xml.Elements("GeomType"), args));
        }
    }

    [Managed]
    public class GeomTypesA : ManagedObjectA
    {
        public virtual ManagedReferenceCollection<GeomType> GeomType
        {
            get;
            set;
        }

        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var value = xml.Value;

            // A new collection is created on each read, so earlier ids are discarded.
            GeomType = ctx.Create<ManagedReferenceCollection<GeomType>>();

            if (value.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                GeomType.Ids = (ctx.Library as XmlLibrary).GetAllManaged<GeomType>().Select(e => e.Id);
            }
            else
            {
                var ids = value.Split(',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();

                // Ids pass through ctx.GetObject, so the stored id is the one on the returned
                // object.
                GeomType.Ids = ids.Select(e => ctx.GetObject<GeomType>(e)).Select(lvl => lvl.Id);
            }
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var types = new System.Text.StringBuilder();

            foreach (var brand in GeomType.Ids)
            {
                types.AppendFormat("{0},", brand);
            }

            // Removes the trailing comma; an empty id list has none to remove.
            if (types.Length > 0)
                types.Remove(types.Length - 1, 1);
            return new XAttribute(name, types.ToString());
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((GeomTypesA) clone).GeomType = ctx.Duplicate(this.GeomType);
        }

        /// <summary>
        /// The trailing comma is kept here, e.g. "GeomType: [Wall,Roof,]".
        /// </summary>
        public override string ToString()
        {
            var types = new System.Text.StringBuilder();
            types.Append("GeomType: [");
            foreach (var brand in GeomType.Ids)
            {
                types.AppendFormat("{0},", brand);
            }
            types.Append("]");
            return types.ToString();
        }
    }
}
