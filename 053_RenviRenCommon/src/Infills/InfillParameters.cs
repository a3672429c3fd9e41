/*
 * Reads and writes an infill catalogue as XML through managed objects. Infills is the root: it
 * reads global application parameters, geometries and types from a Resources element, and brands
 * from a Brands element. Each brand adds a Series collection to its DisplayInfo base.
 * InfillProductDefinition looks up its type, icon and visual product definition by id through the
 * deserialization context, and exposes optional settings that it finds by name in its
 * InfillParameters collection. InfillTypesAsAttribute stores a list of types as one
 * comma-separated attribute of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace RenviRen.Common.Infills
{

    /// <summary>
    /// Holds two string attributes, id and globIntegration. Deserialize reads each attribute's
    /// Value directly, so an element missing either attribute throws a NullReferenceException.
    /// </summary>
    [Managed]
    public class ApplicationParameter : ManagedObject
    {
        [Id]
        public virtual string Id { get; set; }
        public virtual string GlobalIntegration { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            Id = xml.Attribute("id").Value;
            GlobalIntegration = xml.Attribute("globIntegration").Value;
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            return new XElement(name,
                new XAttribute("id", Id),
                new XAttribute("globIntegration", GlobalIntegration));
        }
    }

    /// <summary>
    /// The DisplayInfo base reads and writes its own fields first. Serialize ignores the name it is
    /// passed and always writes a "Brand" element, with the series nested under "Series".
    /// </summary>
    [Managed]
    public class InfillBrand : DisplayInfo
    {
        public ManagedCollection<InfillSerie> InfillSeries { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            InfillSeries = ctx.Deserialize<ManagedCollection<InfillSerie>>(xml.Element("Series"));
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var result = base.Serialize(ctx, "Brand", args);
            result.Add(ctx.Serialize(InfillSeries, "Series"));
            return result;
        }
    }

    /// <summary>
    /// Keeps a list of infill types in a single XML attribute as their ids, resolved to objects
    /// through the deserialization context.
    /// </summary>
    [Managed]
    public class InfillTypesAsAttribute : ManagedObjectA
    {
        public virtual List<InfillType> Types { get; set; }

        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // An empty attribute reads as an empty list.
            var ids = xml.Value.Trim().Length == 0 ? new string[0] : xml.Value.Split(',');
            // Each id is trimmed before lookup, so the value "Glass, Panel" resolves the ids
            // "Glass" and "Panel".
            Types = ids.Select(e => ctx.GetObject<InfillType>(e.Trim())).ToList();
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            // Every id is written with a trailing comma, and the last comma is then removed. For
            // types A and B this builds "A,B," and then "A,B". With no types nothing is removed,
            // and the empty attribute reads back as an empty list.
            StringBuilder ids = new StringBuilder();
            foreach (var t in Types)
            {
                ids.AppendFormat("{0},", t.Id);
            }
            if (ids.Length > 0)
                ids.Remove(ids.Length - 1, 1);
            return new XAttribute(name, ids.ToString());
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            // The clone gets a list duplicated through the same context, not a shared reference to
            // this one.
            base.CopyDataIntoClone(clone, ctx);
            ((InfillTypesAsAttribute)clone).Types = ctx.Duplicate(Types);
        }
    }

    /// <summary>
    /// Describes one infill product in a serie. The Infill element holds its id, display name,
    /// type, visual object reference and two parameter collections. The setting properties below
    /// read optional named entries from InfillParameters.
    /// </summary>
    [Managed]
    public class InfillProductDefinition : ManagedDefinition<IDuplicatable>, Welnevan.UIControls.ILibraryElement
    {
        [Id]
        public virtual string Id { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual ImageReference Icon { get; set; }
        public virtual InfillType InfillType { get; set; }
        public virtual Welnevan.ProductConfigurator.ProductDefinition VisualObjectRef { get; set; }
        public virtual ManagedParameterCollection InfillParameters { get; set; }
        public virtual ManagedParameterCollection ScriptParameters { get; set; }
        public string InfillSerieId { get; private set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            Id = xml.Attribute("id").Value;
            DisplayName = xml.Attribute("displayName").Value;
            Icon = ctx.GetObject<ImageReference>(xml.Attribute("icon").Value);
            InfillType = ctx.GetObject<InfillType>(xml.Attribute("type").Value);
            VisualObjectRef = ctx.GetObject<Welnevan.ProductConfigurator.ProductDefinition>(xml.Attribute("VObjectRef").Value);
            InfillParameters = ctx.Deserialize<ManagedParameterCollection>(xml.Element("InfillParameters"));
            ScriptParameters = ctx.Deserialize<ManagedParameterCollection>(xml.Element("VOParameters"));
            // The serie id is not stored in the XML. It comes from the first extra argument, so a
            // caller that passes no args makes this line throw. Serialize does not write it back.
            InfillSerieId = (string)args[0];
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            // Ignores the passed name and always writes "Infill". The type and visual object are
            // written as their Id and Name, the keys that Deserialize looks up with GetObject.
            // ScriptParameters go under "VOParameters".
            return new XElement("Infill",
                new XAttribute("id", Id),
                new XAttribute("displayName", DisplayName),
                new XAttribute("type", InfillType.Id),
                new XAttribute("VObjectRef", VisualObjectRef.Name),
                ctx.Serialize(Icon, "icon"),
                ctx.Serialize(InfillParameters, "InfillParameters", "Parameter"),
                ctx.Serialize(ScriptParameters, "VOParameters", "Parameter")
                );
        }

        protected override IDuplicatable CreateProductObject()
        {
            return base.CreateProductObject();
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            // Strings and InfillSerieId are copied as they are. Every referenced object and
            // parameter collection is duplicated through the context.
            var result = (InfillProductDefinition)clone;
            result.Id = Id;
            result.DisplayName = DisplayName;
            result.Icon = ctx.Duplicate(Icon);
            result.InfillType = ctx.Duplicate(InfillType);
            result.VisualObjectRef = ctx.Duplicate(VisualObjectRef);
            result.InfillParameters = ctx.Duplicate(InfillParameters);
            result.ScriptParameters = ctx.Duplicate(ScriptParameters);
            result.InfillSerieId = InfillSerieId;
        }

        /// <summary>
        /// Determines whether the main sash or subsash should be modified. (for tilt & slide)
        /// </summary>
        public bool ChangeMainProfile
        {
            get
            {
                // Each setting first checks that the parameter exists, so a missing entry gives
                // false or 0 instead of reaching the indexer. Names are matched exactly, so the
                // key here must be spelled "ChangeMainprofile".
                if (!HasInfillParameter("ChangeMainprofile")) return false;
                return InfillParameters["ChangeMainprofile"].BoolValue;
            }
        }

        /// <summary>
        /// Determines wether both sashes of a tilt&slide glass-to-glass system are to be modified.
        /// </summary>
        public bool InGlassToGlassSystem
        {
            get
            {
                if (!HasInfillParameter("InGlassToGlassSystem")) return false;
                return InfillParameters["InGlassToGlassSystem"].BoolValue;
            }
        }

        /// <summary>
        /// minimal distance of tilt&slide intersections.
        /// </summary>
        public double MinVerticalDistance
        {
            get
            {
                // For the four distance limits, 0 means that the parameter was absent.
                if (!HasInfillParameter("MinVerticalDistance")) return 0;
                return InfillParameters["MinVerticalDistance"].DoubleValue;
            }
        }

        /// <summary>
        /// maximal distance of tilt&slide intersections.
        /// </summary>
        public double MaxVerticalDistance
        {
            get
            {
                if (!HasInfillParameter("MaxVerticalDistance")) return 0;
                return InfillParameters["MaxVerticalDistance"].DoubleValue;
            }
        }

        /// <summary>
        /// minimal width of tilt&slide infill.
        /// </summary>
        public double MinHorizontalDistance
        {
            get
            {
                if (!HasInfillParameter("MinHorizontalDistance")) return 0;
                return InfillParameters["MinHorizontalDistance"].DoubleValue;
            }
        }

        /// <summary>
        /// maximal width of tilt&slide infill.
        /// </summary>
        public double MaxHorizontalDistance
        {
            get
            {
                if (!HasInfillParameter("MaxHorizontalDistance")) return 0;
                return InfillParameters["MaxHorizontalDistance"].DoubleValue;
            }
        }

        /// <summary>
        /// Determines wether sash divison is possible with the casement infill.
        /// </summary>
        public bool SashDivisionEnabled
        {
            get
            {
                if (!HasInfillParameter("SashDivisionEnabled")) return false;
                return InfillParameters["SashDivisionEnabled"].BoolValue;
            }
        }
     
        /// <summary>
        /// Scans InfillParameters and compares each entry's name case-sensitively. A null
        /// collection throws here.
        /// </summary>
        private bool HasInfillParameter(string name)
        {
            return InfillParameters.Any(e => e.Name == name);
        }

        #region ILibraryElement Members

        string Welnevan.UIControls.ILibraryElement.DisplayName
        {
            get { return DisplayName; }
        }

        string Welnevan.UIControls.ILibraryElement.ID
        {
            get { return Id; }
        }

        string Welnevan.UIControls.ILibraryElement.Icon
        {
            // The library icon is the id of the image reference, not the image itself.
            get { return Icon.Id; }
        }

        #endregion
    }

    /// <summary>
    /// Top-level catalogue document. Global parameters, geometries and types sit under Resources,
    /// and brands sit directly under the root. Serialize mirrors this, naming the items
    /// Application, InfillGeometry and Type.
    /// </summary>
    [Managed]
    [IdDefinedByDocumentName]
    [HighPriority(0)]
    public class Infills : ManagedObject
    {
        [Id]
        public virtual string Id { get; set; }
        public virtual ManagedCollection<ApplicationParameter> GlobalParameters { get; set; }
        public virtual ManagedCollection<InfillGeometry> InfillGeometries { get; set; }
        public virtual ManagedCollection<InfillType> InfillTypes { get; set; }
        public virtual ManagedCollection<InfillBrand> Brands { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            var resources = xml.Element("Resources");
            GlobalParameters = ctx.Deserialize<ManagedCollection<ApplicationParameter>>(resources.Element("GlobalParameters"));
            InfillGeometries = ctx.Deserialize<ManagedCollection<InfillGeometry>>(resources.Element("InfillGeometries"));
            InfillTypes = ctx.Deserialize<ManagedCollection<InfillType>>(resources.Element("Types"));
            Brands = ctx.Deserialize<ManagedCollection<InfillBrand>>(xml.Element("Brands"));
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var parameters = new XElement("Resources",
                ctx.Serialize(GlobalParameters, "GlobalParameters", "Application"),
                ctx.Serialize(InfillGeometries, "InfillGeometries", "InfillGeometry"),
                ctx.Serialize(InfillTypes, "Types", "Type")
                );
            var brands = ctx.Serialize(Brands, "Brands");
            return new XElement(name, parameters, brands);
        }
    }
    /// <summary>
    /// A parameter collection with an id attribute added. For library display the id serves as the
    /// display name, the ID and the icon base name.
    /// </summary>
    [Managed]
    public class InfillSashDivision : ManagedParameterCollection, Welnevan.UIControls.ILibraryElement
    {
        [Id]
        public virtual string Id { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            Id = xml.Attribute("id").Value;
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            var result = base.Serialize(ctx, name, args);
            // The base writes the parameters, and the id is then set as an attribute on the same
            // element.
            result.SetAttributeValue("id", Id);
            return result;
        }

        #region ILibraryElement Members

        string Welnevan.UIControls.ILibraryElement.DisplayName
        {
            get { return Id; }
        }

        string Welnevan.UIControls.ILibraryElement.ID
        {
            get { return Id; }
        }

        string Welnevan.UIControls.ILibraryElement.Icon
        {
            // The icon is a file name made from the id, for example "Split" gives "Split.png".
            get { return Id + ".png"; }
        }
        #endregion
    }
}
