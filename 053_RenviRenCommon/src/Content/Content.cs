/*
 * Defines the shared content model and registers it with an XmlLibrary. Register works out where
 * Content.xml lives and registers the caller's types, this module's resource types and
 * ContentElement's types. It then adds one document definition whose root manager is the first
 * manager in that list. ContentElement carries ProtectionLevel and SalesRegion, read from
 * attributes or inherited from positional args that parent deserializers pass, and writes them
 * back when serializing. Contents reads the shared resources and the brand list, then keeps only
 * brands whose ContentBrand application is renviren. ContentElementA turns a comma-separated Id
 * list, or "All", into a reference collection.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.LegacyCMF;
using System.Xml.Linq;
using Welnevan.Utils;
using System.Linq;
using System.Text;
using Welnevan.ProductModeling;
using System.IO;
using System.Reflection;

namespace RenviRen.Common.Content
{
    [Managed]
    public class ContentBrand : ManagedObjectWithId
    {
        public virtual String Application { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            // A missing application attribute defaults to "renviren", so unmarked brands are kept by
            // this application.
            if (XmlHelper.HasAttribute(xml, "application"))
                Application = xml.Attribute("application").Value;
            else
                Application = "renviren";
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, String name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);
            // The attribute is always written, so a brand that got the default on load carries an
            // explicit application value when saved.
            xml.SetAttributeValue("application", Application);
            return xml;
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((ContentBrand)clone).Application = Application;
        }
    }

    /// <summary>
    /// The constructor is protected, so instances are created through Register.
    /// </summary>
    public class ContentDocumentDefinition : XmlDocumentDefinition
    {
        protected ContentDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, params string[] searchPatterns)
            : base(rootManager, managers, searchPatterns)
        {
        }

        /// <summary>
        /// Patterns are resolved against the parent of the library root, not the root itself. For
        /// example, "Shared/Content/Content.xml" with root .../lib/Main checks for
        /// .../lib/Shared/Content. A pattern whose directory part does not exist there contributes
        /// no files.
        /// </summary>
        public override IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root)
        {
            List<FileInfo> files = new List<FileInfo>();
            foreach (string pattern in SearchPatterns)
            {
                if (Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.Parent.FullName, pattern))))
                {
                    IEnumerable<FileInfo> contentfiles = root.Directory.Parent.EnumerateFiles(pattern);
                    files.AddRange(contentfiles);
                }
            }
            return files;
        }

        public static void Register(XmlLibrary library, string contentParentDirName, Type[] contentObjectManagerTypes)
        {
            string myDir = library.MainRoot.Directory.Parent.FullName;
            string path = Path.Combine(Path.Combine(contentParentDirName, "Content"), "Content.xml");
            
            // If the content folder is not found under the library root's parent, the path is
            // rebuilt with the name of the folder holding the executing assembly as an extra
            // leading segment. For example, "Shared/Content/Content.xml" becomes
            // "<assemblyFolder>/Shared/Content/Content.xml", still a relative path.
            if (!Directory.Exists(Path.GetDirectoryName(Path.Combine(myDir, path))))
                path = Path.Combine(Path.Combine(Path.Combine(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.Name, contentParentDirName), "Content"), "Content.xml");

            // The caller's types are registered first, so managers.First() below is the manager of
            // the first caller type. With an empty array it becomes ContentResources' manager
            // instead.
            List<IObjectManager> managers = new List<IObjectManager>(RegisterTypes(library, contentObjectManagerTypes));
            
            managers.AddRange(RegisterTypes(library, new Type[]
            {
                typeof(ContentResources),
                typeof(GlassTypes),
                typeof(ManagedCollection<GlassType>),
                typeof(GlassType),
                typeof(InfillSeries),
                typeof(ManagedCollection<ContentInfillSerie>),
                typeof(ContentInfillSerie),
                typeof(BrandDefaults),
                typeof(ManagedCollection<BrandDefault>),
                typeof(BrandDefault),
                typeof(ProductLibraryResources),
                typeof(ProductLibraryResource),
                typeof(ContentElementA<ContentBrand>),
                typeof(ManagedReferenceCollection<ContentBrand>),
                typeof(ManagedCollection<ContentBrand>),
                typeof(ContentBrand)
            }));

            managers.AddRange(ContentElement.Register(library));

            // The single computed path is the definition's only search pattern.
            ContentDocumentDefinition docdef = new ContentDocumentDefinition(managers.First(), managers, path);

            library.Register(docdef);
        }

        private static IEnumerable<IObjectManager> RegisterTypes(XmlLibrary library, params Type[] types)
        {
            // Types are registered before GetManager is called. Select is lazy, so the managers
            // are fetched when the List constructor or AddRange enumerates the sequence.
            library.Register(types);
            return types.Select(t => library.GetManager(t));
        }
    }

    /// <summary>
    /// Holds references to T objects by Id and is read from and written to a single XML attribute
    /// value.
    /// </summary>
    [Managed]
    public class ContentElementA<T> : ManagedObjectA where T : ManagedObjectWithId
    {
        public virtual ManagedReferenceCollection<T> Elements { get; set; }

        protected override void Deserialize(XAttribute xml, ManagedDeserializationContext ctx, params object[] args)
        {
            Elements = ctx.Create<ManagedReferenceCollection<T>>();
            // "All", in any letter case, selects every T the library holds. Otherwise the value is
            // split on commas, entries are trimmed and blanks dropped; for example, " A, ,B"
            // yields A and B.
            if (xml.Value.Equals("All", System.StringComparison.InvariantCultureIgnoreCase))
            {
                Elements.Ids = (ctx.Library as XmlLibrary).GetAllManaged<T>().Select(e => e.Id);
            }
            else
            {
                String[] ids = xml.Value.Split(',').Select(e => e.Trim()).Where(e => e.Length > 0).ToArray();
                // Each listed Id is resolved through ctx.GetObject, and the stored Id is taken
                // from the returned object rather than from the text.
                Elements.Ids = ids.Select(e => ctx.GetObject<T>(e)).Select(b => b.Id);
            }
        }

        protected override XAttribute Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            // Ids are joined with commas and the trailing comma is removed, so A and B give "A,B".
            // An empty collection gives an empty value, which Deserialize reads back as an empty
            // list.
            foreach (String id in Elements.Ids)
                sb.AppendFormat("{0},", id);
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            return new XAttribute(name, sb.ToString());
        }
    }

    [Managed]
    public class ContentElement : DisplayInfo
    {
        public virtual ProtectionLevels ProtectionLevel { get; set; }

        public virtual SalesRegions SalesRegion { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);

            // An explicit attribute takes precedence; otherwise args[0] and args[1] are read by
            // position, which is why parents pass (ProtectionLevel, SalesRegion) in that order.
            // With neither an attribute nor an arg, the property keeps its previous value.
            if (XmlHelper.HasAttribute(xml, "protectionLevel"))
                ProtectionLevel = ctx.Deserialize<ProtectionLevels>(xml.Attribute("protectionLevel"));
            else if (args.Length > 0 && args[0] is ProtectionLevels)
                ProtectionLevel = (ProtectionLevels)args[0];

            if (XmlHelper.HasAttribute(xml, "salesRegion"))
            {
                SalesRegion = ctx.Deserialize<SalesRegions>(xml.Attribute("salesRegion"));
            }
            else if (args.Length > 1 && args[1] is SalesRegions)
                SalesRegion = (SalesRegions)args[1];
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);

            // Both values are written under the same names Deserialize reads, including values
            // inherited from a parent.
            xml.Add(ctx.Serialize(this.ProtectionLevel, "protectionLevel"));
            xml.Add(ctx.Serialize(this.SalesRegion, "salesRegion"));
            return xml;
        }
        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ContentElement target = (ContentElement)clone;
            target.ProtectionLevel = ctx.Duplicate<ProtectionLevels>(this.ProtectionLevel);
            target.SalesRegion = ctx.Duplicate<SalesRegions>(this.SalesRegion);
        }

        public override string ToString()
        {
            return String.Format("{0}, {1}, {2}", Id, ProtectionLevel.ToString(), SalesRegion.ToString());
        }

        #region registration

        public static IEnumerable<IObjectManager> Register(XmlLibrary library)
        {
            // Registers the shared reference types (protection levels, sales regions, infill types
            // and geometry types) and returns their managers, which
            // ContentDocumentDefinition.Register adds to the document's manager list.
            return RegisterTypes(library, new Type[]
            {
                typeof(ContentElement),
                typeof(ManagedCollection<ContentElement>),
                typeof(ManagedCollection<ProtectionLevel>),
                typeof(ProtectionLevel), 
                typeof(ProtectionLevels), 
                typeof(ManagedReferenceCollection<ProtectionLevel>),

                typeof(ManagedCollection<SalesRegion>),
                typeof(SalesRegion), 
                typeof(SalesRegions), 
                typeof(ManagedReferenceCollection<SalesRegion>),
                typeof(ContentInfillTypes),
                typeof(ManagedCollection<ContentInfillType>),
                typeof(ContentInfillType),
                typeof(GeomTypes),
                typeof(GeomType),
                typeof(GeomTypesA),
                typeof(ManagedReferenceCollection<GeomType>)
            });
        }

        private static IEnumerable<IObjectManager> RegisterTypes(XmlLibrary library, params Type[] types)
        {
            library.Register(types);
            // Same pattern as ContentDocumentDefinition.RegisterTypes: register first, then fetch
            // managers lazily.
            return types.Select(library.GetManager);
        }

        #endregion
    }

    [Managed]
    public class ContentElementContainer : ContentElement
    {
        public virtual ManagedCollection<ContentElementContainer> Elements { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(xml, ctx, args);
            // Child containers without their own attributes inherit this container's resolved
            // ProtectionLevel and SalesRegion.
            Elements = ctx.Deserialize<ManagedCollection<ContentElementContainer>>(xml, ProtectionLevel, SalesRegion);
        }
        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);
            return xml;
        }
    }

    [Managed]
    public class ContentResources : ManagedObject
    {
        public virtual ManagedCollection<ProtectionLevel> ProtectionLevel { get; set; }

        public virtual ManagedCollection<SalesRegion> SalesRegion { get; set; }

        public virtual GeomTypes GeomTypes { get; set; }

        public virtual ContentInfillTypes ContentInfillTypes { get; set; }

        public virtual ProductLibraryResources ProductLibraryResources { get; set; }

        public virtual ManagedCollection<ContentBrand> Brands { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            this.ProtectionLevel = ctx.Deserialize<ManagedCollection<ProtectionLevel>>(xml.Element("ProtectionLevels"), args);

            this.SalesRegion = ctx.Deserialize<ManagedCollection<SalesRegion>>(xml.Element("SalesRegions"), args);

            Brands = ctx.Deserialize<ManagedCollection<ContentBrand>>(xml.Element("Brands"), args);

            this.GeomTypes = ctx.Deserialize<GeomTypes>(xml.Element("GeomTypes"), args);

            // InfillTypes is the only section here with a presence check; the others are
            // deserialized without one.
            if (xml.Element("InfillTypes") != null)
                this.ContentInfillTypes = ctx.Deserialize<ContentInfillTypes>(xml.Element("InfillTypes"), args);

            this.ProductLibraryResources = ctx.Deserialize<ProductLibraryResources>(xml.Element("ProductLibraryResources"), args);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, String name, params object[] args)
        {
            // The output order differs from the read order, which has no effect on loading because
            // Deserialize finds each section by element name.
            return new XElement(name,
                ctx.Serialize(this.GeomTypes, "GeomTypes", "GeomType"),
                ctx.Serialize(this.ContentInfillTypes, "InfillTypes", "Type"),
                ctx.Serialize(this.SalesRegion, "SalesRegions", "SalesRegion"),
                ctx.Serialize(Brands, "Brands", "Brand"),
                ctx.Serialize(this.ProtectionLevel, "ProtectionLevels", "ProtectionLevel"),
                ctx.Serialize(this.ProductLibraryResources, "ProductLibraryResources", "Resource"));
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ContentResources target = ((ContentResources)clone);
            target.ProtectionLevel = ctx.Duplicate(this.ProtectionLevel);
            target.SalesRegion = ctx.Duplicate(this.SalesRegion);
            target.Brands = ctx.Duplicate(Brands);
            target.GeomTypes = ctx.Duplicate(this.GeomTypes);
            target.ContentInfillTypes = ctx.Duplicate(this.ContentInfillTypes);
            target.ProductLibraryResources = ctx.Duplicate(this.ProductLibraryResources);
        }
    }

    [IdDefinedByDocumentName]
    [Managed]
    public class Contents<T, T1> : ManagedObjectWithId
        where T : Brand<T1>
        where T1 : FrameSerie
    {
        public virtual ContentResources ContentResources { get; set; }
        public virtual ManagedCollection<T> Brands { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // Resources are read before the brand list; they contain the ContentBrand objects that
            // Brand.Deserialize and FilterBrands look up by Id.
            this.ContentResources = ctx.Deserialize<ContentResources>(xml.Element("Resources"));
            Brands = ctx.Deserialize<ManagedCollection<T>>(xml.Element("Brands"));
            FilterBrands(ctx);
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            Contents<T, T1> target = (Contents<T, T1>)clone;
            target.ContentResources = ctx.Duplicate(this.ContentResources);
            target.Brands = ctx.Duplicate(Brands);
        }

        private void FilterBrands(ManagedDeserializationContext ctx)
        {
            string appId = "renviren";
            // Builds a new collection holding only brands whose ContentBrand application matches
            // case-insensitively. Brand.Deserialize has already left the others without children,
            // and this step removes them from the list.
            Brands = new ManagedCollection<T>(Brands.Where(e => string.Equals(ctx.GetObject<ContentBrand>(e.Id).Application, appId, System.StringComparison.InvariantCultureIgnoreCase)));
        }
    }

    [IdDefinedByDocumentName]
    [Managed]
    public class FrameSeries<T> : ContentElement where T : FrameSerie
    {
        public virtual ManagedCollection<T> Series { get; set; }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // As in BrandDefaults, the Id held before base.Deserialize is restored afterwards.
            string id = Id;
            base.Deserialize(xml, ctx, args);
            Id = id;
            // Series are read directly from this element's children, with its ProtectionLevel and
            // SalesRegion as inherited defaults.
            Series = ctx.Deserialize<ManagedCollection<T>>(xml, ProtectionLevel, SalesRegion);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);
            // Series are written through SerializeAll under the element name FrameSerie, with the
            // caller's args forwarded.
            xml.Add(ctx.SerializeAll<FrameSerie>(Series, "FrameSerie", args));
            return xml;
        }

        protected override void CopyDataIntoClone(object clone, Welnevan.ProductModeling.DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            FrameSeries<T> target = ((FrameSeries<T>)clone);
            target.Series = ctx.Duplicate(Series);
        }
    }

    /// <summary>
    /// Adds nothing to ContentElement; Brand&lt;T&gt;, FrameSeries&lt;T&gt; and Contents&lt;T,
    /// T1&gt; use it as the constraint for their series type.
    /// </summary>
    [Managed]
    public class FrameSerie : ContentElement
    {

    }
}
