/*
 * Reads content-level infill settings from XML and pushes them onto infill definitions the library
 * already holds. ContentInfillTypes and InfillSeries each read a collection of child entries from
 * their own element, passing their ProtectionLevel and SalesRegion as extra arguments. Each child,
 * while deserializing, looks up the definition with its Id and copies its protection level, sales
 * region and its own setting (geometry type or window flag) onto it. Definitions must therefore be
 * loaded before this content, or reading stops with an exception.
 */
using System;
using System.Xml.Linq;
using Welnevan;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using RenviRen.Common.Infills;

namespace RenviRen.Common.Content
{
    [Managed]
    public class ContentInfillType : ContentElement
    {
        /// <summary>
        /// The geometry type for this infill
        /// </summary>
        public virtual GeomTypesA GeomType
        {
            get;
            set;
        }

        /// <summary>
        /// Order matters: the lookup and the copy below use Id, ProtectionLevel and SalesRegion
        /// after the base deserialization has run.
        /// </summary>
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            GeomType = ctx.Deserialize<GeomTypesA>(xml.Attribute("geomType"));

            // The definition is found in the XmlLibrary by this entry's Id; a missing one aborts
            // loading with an exception that names the id.
            var def = (ctx.Library as XmlLibrary).GetManaged<InfillType>(Id);
            if (def == null)
            {
                throw new Exception(string.Format("InfillType <{0}> is not defined", Id));
            }

             // These assignments overwrite whatever the shared definition held, so the last entry
             // read for an id wins.
             def.ProtectionLevel = ProtectionLevel;
             def.SalesRegion = SalesRegion;
             def.GeomType = GeomType;
            
        }
   
        /// <summary>
        /// Writes geomType back onto the base element, mirroring Deserialize; the library
        /// definition is not touched here.
        /// </summary>
        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var xml = base.Serialize(ctx, name, args);
            xml.Add(ctx.Serialize<GeomTypesA>(GeomType, "geomType"));
            return xml;
        }
    }

    [Managed]
    [IdDefinedByDocumentName]
    public class ContentInfillTypes : ContentElement
    {

        public virtual ManagedCollection<ContentInfillType> Types
        {
            get;
            set;
        }

        /// <summary>
        /// The Id held before reading is put back after the base runs, so the id of an
        /// [IdDefinedByDocumentName] container is not replaced by what base.Deserialize assigns.
        /// </summary>
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            string id = this.Id;
            base.Deserialize(xml, ctx, args);
            this.Id = id;
            // Children are read from this element, with the container's ProtectionLevel and
            // SalesRegion passed along as arguments.
            Types = ctx.Deserialize<ManagedCollection<ContentInfillType>>(xml,ProtectionLevel,SalesRegion);

        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var xml = base.Serialize(ctx, name, args);
            // args[0] is handed on as a string; entries are appended in the order of Types.
            foreach (var session in ctx.SerializeAll<ContentInfillType>(Types,args[0] as string))
            {
                xml.Add(session);
            }

            return xml;
        }

        /// <summary>
        /// The clone gets a collection duplicated through the context instead of sharing this Types
        /// instance.
        /// </summary>
        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((ContentInfillTypes)clone).Types = ctx.Duplicate(this.Types);
        }
    }

    [Managed]
    [IdDefinedByDocumentName]
    public class InfillSeries : ContentElement
    {

        public virtual ManagedCollection<ContentInfillSerie> Series
        {
            get;
            set;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            string id = this.Id;
            base.Deserialize(xml, ctx, args);
            this.Id = id;
            Series = ctx.Deserialize<ManagedCollection<ContentInfillSerie>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((InfillSeries)clone).Series = ctx.Duplicate(this.Series);
        }
    }
    
    public class ContentInfillSerie : ContentElement
    {
        /// <summary>
        /// Determines whether the infill serie should be shown as a window in the structure settings
        /// </summary>
        public virtual Boolean ShowAsWindowInStructureSettings
        {
            get;
            set;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            // A missing attribute means true; when present its value is used, so "false" gives
            // false.
            ShowAsWindowInStructureSettings = !xml.HasAttribute("showAsWindowInStructureSettings") || xml.GetBoolAttribute("showAsWindowInStructureSettings");

            // Unlike ContentInfillType, the definition is looked up through the context rather
            // than the XmlLibrary.
            InfillSerie def = ctx.GetObject<InfillSerie>(Id);
            if (def == null)
            {
                throw new Exception(string.Format("InfillSerie <{0}> is not defined", Id));
            }

            def.ProtectionLevel = ProtectionLevel;
            def.SalesRegion = SalesRegion;
            def.ShowAsWindowInStructureSettings = ShowAsWindowInStructureSettings;
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);

            // Only false is written, so true round-trips as an absent attribute and false as
            // showAsWindowInStructureSettings="false".
            if (!ShowAsWindowInStructureSettings)
            {
                xml.SetAttributeValue("showAsWindowInStructureSettings", ShowAsWindowInStructureSettings);
            }

            return xml;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((ContentInfillSerie) clone).ShowAsWindowInStructureSettings = ShowAsWindowInStructureSettings;
        }
    }
}
