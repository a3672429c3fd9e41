/*
 * Decides which XML files hold product documents and registers that document kind with a
 * ProductLibrary. Register builds a definition whose root manager is the ProductDefinition manager
 * and whose only search pattern is "*.xml" under the library's products root. EnumerateFiles
 * returns the base file list and, when the owning library is a ProductLibrary, adds the XML files
 * found in directories located through each pattern's directory part, skipping any directory whose
 * name contains ".svn".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator
{
    internal class ProductDocumentDefinition : XmlDocumentDefinition
    {
        protected ProductDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, IEnumerable<string> searchPatterns) : base(rootManager, managers, searchPatterns)
        {
        }

        public override IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root)
        {
            // Libraries of any other type get the base enumeration unchanged.
            if(!(Library is ProductLibrary))
                return base.EnumerateFiles(root);

            // The base results are copied into a list so that files from subdirectories can be
            // appended to them.
            var infoz = base.EnumerateFiles(root).ToList();
            foreach (string pattern in SearchPatterns)
            {
                // The directory part of the pattern is checked against the root; for a pattern
                // such as "Products\*.xml" that part is "Products".
                if(Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName,pattern))))
                    foreach (DirectoryInfo dir in root.Directory.EnumerateDirectories(Path.GetDirectoryName(pattern) + Path.DirectorySeparatorChar).Where(d=>!d.Name.Contains(".svn")))
                    {
                        // Only files directly inside each found directory are added; this loop
                        // goes no deeper.
                        IEnumerable<FileInfo> subInfos = dir.EnumerateFiles("*.xml");
                        infoz.AddRange(subInfos);
                    }
            }
            return infoz;
        }

        public static void Register(ProductLibrary library)
        {
            string searchPattern = Path.Combine(library.Settings.LibraryRoots.Products, "*.xml");

            // The two types are registered before their managers are requested below.
            library.Register<ProductDefinition, FunctionalityDefinitionGroup>();
            var objectManagers = new List<IObjectManager>();
            objectManagers.Add(library.GetManager(typeof (ProductDefinition)));
            objectManagers.Add(library.GetManager(typeof (FunctionalityDefinitionGroup)));
            // First() is the ProductDefinition manager, so product definitions become the
            // document's root objects.
            var productDocd = new ProductDocumentDefinition(objectManagers.First(), objectManagers, new[]{searchPattern});
            library.Register(productDocd);
        }
    }
}
