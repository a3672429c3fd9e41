/*
 * Builds the library document definition for material files and widens the set of files it reads.
 * EnumerateFiles starts from the files the base definition finds. For each search pattern it then
 * adds the *.xml files of every matching subdirectory of the library root, skipping directories
 * whose name contains ".svn". Register registers the six material types, collects their managers
 * in a fixed order and uses the first, the MaterialCollection manager, as the root. A new root
 * object starts from an XML template embedded as a resource of the executing assembly.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Welnevan.VisualModeler3.Appearance.Content
{
	internal class MaterialDocumentDefinition : XmlDocumentDefinition
	{
		protected MaterialDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, IEnumerable<string> searchPatterns)
			: base(rootManager, managers, searchPatterns)
		{}
		
		public override System.Collections.Generic.IEnumerable<System.IO.FileInfo> EnumerateFiles(LibraryRoot root)
        {
            var files = base.EnumerateFiles(root).ToList();
            //we search every subdirectory of Root
            foreach (var pattern in SearchPatterns)
            {
                // A pattern is skipped when the directory that root plus pattern would sit in does
                // not exist, so enumeration only runs for patterns whose containing path is
                // present.
                if (!Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName, pattern))))
                        continue;

                var subDirs = root.Directory
                    .EnumerateDirectories(pattern)
                    .Where(d => !d.Name.Contains(".svn"));

                foreach (var subDir in subDirs)
                {
                    // Only the top level of each matching subdirectory is read, because
                    // EnumerateFiles with just a pattern does not recurse.
                    var candidates = subDir.EnumerateFiles("*.xml");
                    files.AddRange(candidates);
                }
            }
            return files;
        }

		protected override object CreateRootObjectTemplate(LibraryRoot root, ManagedDocument doc)
        {
			return base.LoadTemplateFromAssemblyResource(System.Reflection.Assembly.GetExecutingAssembly(), "Welnevan.VisualModeler3.Appearance.Schema.AppDataDefaultMaterials.xml", doc);
        }

		public static void Register(ILibrary library, string searchPattern)
		{
			library.Register<MaterialCollection, MaterialDefinition, ColorRGB, MaterialCategoryCollection, MaterialGroupCollection, MaterialDefinitionGroup>();
			var managers = new List<IObjectManager>();
			managers.Add(library.GetManager(typeof(MaterialCollection)));
			managers.Add(library.GetManager(typeof(MaterialDefinition)));
			managers.Add(library.GetManager(typeof(ColorRGB)));
			managers.Add(library.GetManager(typeof(MaterialCategoryCollection)));
			managers.Add(library.GetManager(typeof(MaterialGroupCollection)));
			managers.Add(library.GetManager(typeof(MaterialDefinitionGroup)));
			// The manager order set above matters, because First() picks MaterialCollection as the
			// root manager; the single pattern is wrapped in a one-element array.
			var documentDefiniton = new MaterialDocumentDefinition(managers.First(), managers, new [] {searchPattern});
			library.Register(documentDefiniton);
		}
	}
}
