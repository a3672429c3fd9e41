/*
 * Reads product library resources in two ways. The managed path has ProductLibraryResources, a
 * collection with an optional brand, and ProductLibraryResource, which reads type, file, directory
 * and brand; an item without a brand attribute takes the brand passed in as its first argument.
 * The lightweight path, ProductLibraryResourcesFromContent, loads a file directly and wraps the
 * descendants of the first ProductLibraryResources element. It keeps those whose brand text allows
 * the hard-coded brand id and answers queries by exact type string.
 */
using System;
using System.Linq;
using Welnevan;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using RenviRen.Common;

namespace RenviRen.Common.Content
{
    [Managed]
    public class ProductLibraryResources : ManagedCollection<ProductLibraryResource>
    {
        public virtual ContentElementA<ContentBrand> Brand
        {
            get;
            set;
        }

        /// <summary>
        /// The brand is read before the base so it can be passed as the only argument to
        /// base.Deserialize; without the attribute, Brand is passed as it stands.
        /// </summary>
        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            if(xml.HasAttribute("brand"))
            {
                Brand = ctx.Deserialize<ContentElementA<ContentBrand>>(xml.Attribute("brand"),args);
            }
            base.Deserialize(xml, ctx, Brand);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement xml = base.Serialize(ctx, name, args);

            if(this.Brand != null)
            {
                xml.Add(ctx.Serialize(this.Brand,"brand"));
            }
            return xml;
        }

       
        /// <summary>
        /// Profile group files for the "Zalderex" brand only; resources with a null Brand are
        /// skipped.
        /// </summary>
        public IEnumerable<string> GetProfileGroups(IObjectContext context)
        {
            var brandid = "Zalderex";
            var brand = context.GetObject<ContentBrand>(brandid);
            // Matching needs ResourceType to equal "ProfileGroup" exactly; the result is lazy and
            // can yield null for resources without a file attribute.
            return this.Where(e => e.Brand != null && e.Brand.Elements.Contains(brand) && e.ResourceType == "ProfileGroup").Select(rsc => rsc.File);
        }

    }

    [Managed]
    public class ProductLibraryResource : ManagedObject
    {

        public virtual ContentElementA<ContentBrand> Brand
        {
            get;
            set;
        }

        public virtual String ResourceType
        {
            get;
            set;
        }

        public virtual String File
        {
            get;
            set;
        }

        public virtual String Directory
        {
            get;
            set;
        }

        protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            // The type attribute is required: XElement.Attribute returns null when it is missing,
            // and reading Value then throws.
            ResourceType = xml.Attribute("type").Value;

            if (xml.HasAttribute("file"))
            {
                File = xml.Attribute("file").Value;
            }

            if (xml.HasAttribute("directory"))
            {
                Directory = xml.Attribute("directory").Value;
            }

            // Without its own brand attribute, the item takes args[0]; an argument of another type
            // yields null through the as cast.
            if (!xml.HasAttribute("brand"))
            {
                if (args.Length > 0)
                {
                    Brand = args[0] as ContentElementA<ContentBrand>;
                }
                return;
            }
            Brand = ctx.Deserialize<ContentElementA<ContentBrand>>(xml.Attribute("brand"), args);
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            // The element is built directly rather than through the base, with type first;
            // optional values are written only when non-null, matching how Deserialize treats
            // absent attributes.
            XElement xml = new XElement(name, new XAttribute("type", ResourceType));

            if (File != null)
            {
                xml.Add(ctx.Serialize<String>(File,"file"));
            }

            if (Directory != null)
            {
                xml.Add(ctx.Serialize<String>(Directory, "directory"));
            }
            if (this.Brand != null)
            {
                xml.Add(ctx.Serialize(this.Brand, "brand"));
            }

            return xml;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ProductLibraryResource rsc = (ProductLibraryResource)clone;

            // The type, file, directory and brand are copied into the clone.
            rsc.ResourceType = ResourceType;
            rsc.File = File;
            rsc.Directory = Directory;
            // Brand is assigned, not duplicated through ctx, so the clone and the original refer
            // to the same brand object.
            rsc.Brand = Brand;
               
        }

    }

    /// <summary>
    /// Lightweight reader that loads resources straight from a content file and keeps only those
    /// enabled for "Zalderex".
    /// </summary>
    class ProductLibraryResourcesFromContent
    {

        /// <summary>
        /// Starts empty so the queries work, returning false or nothing, when the file has no
        /// ProductLibraryResources element.
        /// </summary>
        IEnumerable<ProductLibraryResourceFromContent> _resources = Enumerable.Empty<ProductLibraryResourceFromContent>();

        internal bool HasProfiles
        {
            get
            {
                // Any stops at the first match.
                return this._resources.Any(e => e.IsProfile);
            }
        }

        internal bool HasProfileGroups
        {
            get
            {
                return this._resources.Any(e => e.IsProfileGroup);
            }
        }

        internal bool HasProducts
        {
            get
            {
                return this._resources.Any(e => e.IsProduct);
            }
        }

        internal bool HasIcons
        {
            get
            {
                return this._resources.Any(e => e.IsIcon);
            }
        }

        public ProductLibraryResourcesFromContent(string path)
        {
            var xDoc = XDocument.Load(path);
            // Only the first ProductLibraryResources element is used. If none exists, _resources
            // stays empty.
            var res = xDoc.Descendants("ProductLibraryResources").FirstOrDefault();
            if (res == null)
            {
                return;
            }

            var brandid = "Zalderex";
            // Descendants includes nested elements at every depth. The query is deferred, so each
            // Has or Get call builds new wrappers and filters again.
            _resources = res.Descendants().Select(e => new ProductLibraryResourceFromContent(e)).Where(e => e.IsEnabledForBrand(brandid));
        }

        internal IEnumerable<ProductLibraryResourceFromContent> GetProfiles()
        {
            return this._resources.Where(e => e.IsProfile);
        }

        internal IEnumerable<ProductLibraryResourceFromContent> GetProfileGroups() 
        {
            return this._resources.Where(e => e.IsProfileGroup);
        }

        internal IEnumerable<ProductLibraryResourceFromContent> GetProducts()
        {
            return this._resources.Where(e => e.IsProduct);
        }

        internal IEnumerable<ProductLibraryResourceFromContent> GetIcons()
        {
            return this._resources.Where(e => e.IsIcon);
        }
    }

    class ProductLibraryResourceFromContent
    {
        public string Brand { get; private set; }
        public string Type{ get; private set; }
        public string File { get; private set; }
        public string Directory { get; private set; }

        public ProductLibraryResourceFromContent(XElement node)
        {
            Type = node.GetAttribute("type");
            // Attributes that are absent leave their properties null; a null Brand counts as
            // enabled for every brand.
            if (node.HasAttribute("file"))
            {
                File = node.GetAttribute("file");
            }

            if (node.HasAttribute("directory"))
            {
                Directory = node.GetAttribute("directory");
            }

            if (node.HasAttribute("brand"))
            {
                Brand = node.GetAttribute("brand");
            }
        }

        public Boolean IsProfile
        {
            get
            {
                // Type checks are exact and case-sensitive, so "profile" matches none of these
                // properties.
                return Type == "Profile";
                
            }
        }

        public Boolean IsProfileGroup
        {
            get
            {
                return Type == "ProfileGroup";

            }

        }
        public Boolean IsProduct
        {
            get
            {
                return Type == "Product"; 

            }
        }

        public Boolean IsIcon
        {
            get
            {
                return Type == "Icon";

            }

        }

        public bool IsEnabledForBrand(string brandId)
        {
            // A missing brand, or "All" in any case, enables the resource for every brand id.
            if (Brand == null || Brand.Equals("All",StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            // Substring match, so "Zalderex,Other" is enabled for "Zalderex", as is any brand text
            // containing the id.
            return Brand.Contains(brandId);
        }
    }
}
