/*
 * Holds the library-wide configuration from librarysettings.xml in the library's main root.
 * LibrarySettings builds three child nodes, the folder roots, the default product settings and the
 * client settings, either from that XML or, through CreateDefault, from built-in values, and Save
 * writes them back in the same order. LibraryRoots keeps each folder as text relative to the main
 * root and derives absolute Full paths from it whenever it loads or creates defaults.
 */
using System;
using System.IO;
using System.Xml.Linq;
using LegacyCMF = Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.Configuration
{
	//----------------------------------------------------------------
	public class LibrarySettings : ConfigurationNode
	{
		//------------------------------------------------------------
		// Properties

		//-----------------------------------------------------------
		public LibraryRoots LibraryRoots { get; private set; }

		//-----------------------------------------------------------
		public ProductSettings DefaultProductSettings { get; private set; }

		//-----------------------------------------------------------
		public ClientSettings ClientSettings { get; private set; }

		//------------------------------------------------------------
		public LibrarySettings(ProductLibrary library)
			: base(library, OpenXml(library), null)
		{
		}

		//------------------------------------------------------------
		protected override void Load(XContainer elementXml)
		{
			LibraryRoots = new LibraryRoots(Library, elementXml);
			DefaultProductSettings = new ProductSettings(Library, elementXml, null);
			ClientSettings = new ClientSettings(Library, elementXml);
		}

		private static XContainer OpenXml(ProductLibrary library)
		{
			// A missing settings file gives a null container instead of an exception.
			string path = Path.Combine(library.MainRoot.Path, "librarysettings.xml");

			return !File.Exists(path) ? null : XDocument.Load(path);
		}

		//------------------------------------------------------------
		protected override void CreateDefault()
		{
			LibraryRoots = new LibraryRoots(Library, null);
			DefaultProductSettings = new ProductSettings(Library, null, null);
			ClientSettings = new ClientSettings(Library, null);
		}


		//------------------------------------------------------------
		public void Save()
		{
			// Rebuilds the whole file from current values under a LibrarySettings root element and
			// overwrites librarysettings.xml in the main root.
			var xml = new XDocument();
			var rootElem = new XElement("LibrarySettings");
			SaveTo(rootElem);
			xml.Add(rootElem);
			xml.Save(Path.Combine(MainRootPath, "librarysettings.xml"));
		}

		//------------------------------------------------------------
		protected override void SaveTo(XElement elementXml)
		{
			// Each child appends its own elements to the shared root, so the output order follows
			// these calls.
			LibraryRoots.Save(elementXml);
			DefaultProductSettings.Save(elementXml);
			ClientSettings.Save(elementXml);
		}
	}

	//------------------------------------------------------------
	public class LibraryRoots : ConfigurationNode
	{
		//------------------------------------------------------------
		// Properties

		//-----------------------------------------------------------
		public string Products { get; set; }

		//-----------------------------------------------------------
		public string Functions { get; set; }

		//-----------------------------------------------------------
		public string Data { get; set; }

		//-----------------------------------------------------------
		public string Resources { get; set; }

		//-----------------------------------------------------------
		public string XmlDatabases { get; set; }

		//-----------------------------------------------------------
		public string Reports { get; set; }

		//-----------------------------------------------------------
		public string ProductsFull { get; private set; }

		//-----------------------------------------------------------
		public string FunctionsFull { get; private set; }

		//-----------------------------------------------------------
		public string DataFull { get; private set; }

		//-----------------------------------------------------------
		public string ResourcesFull { get; private set; }

		//-----------------------------------------------------------
		public string XmlDatabasesFull { get; private set; }

		//-----------------------------------------------------------
		public string ReportsFull { get; set; }

		//-----------------------------------------------------------
		public string AppDataResourcesFull { get; set; }

		//-----------------------------------------------------------
		public string AppData3DModelFull { get; set; }
		
		// ------------------------------------------------------------
		public LibraryRoots(ProductLibrary library, XContainer parentXml)
			: base(library, parentXml, null)
		{
		}

		//------------------------------------------------------------
		protected override void Load(XContainer elementXml)
		{
			// Each missing element falls back to a dot-relative folder of the same name, so an
			// absent Data element gives .\Data.
			Products = GetVal(elementXml, "Products");
			Functions = GetVal(elementXml, "Functions");
			Data = GetVal(elementXml, "Data");
			Resources = GetVal(elementXml, "Resources");
			// XmlDatabases is read inline because its default, .\Data\XmlDatabases, does not
			// follow the GetVal naming pattern.
			XmlDatabases = elementXml.Element("XmlDatabases") != null ? elementXml.Element("XmlDatabases").Attribute("value").Value : @".\Data\XmlDatabases";
			Reports = GetVal(elementXml, "Reports");
			// Full paths are computed only here and in CreateDefault, so later changes to the
			// relative properties leave the Full values as they were.
			InitFullPathRoots();
		}

		//------------------------------------------------------------
		private void InitFullPathRoots()
		{
			// AppDataResourcesFull and AppData3DModelFull are not derived here.
			ProductsFull = Combine(MainRootPath, Products);
			FunctionsFull = Combine(MainRootPath, Functions);
			DataFull = Combine(MainRootPath, Data);
			ReportsFull = Combine(MainRootPath, Reports);
			ResourcesFull = Combine(MainRootPath, Resources);
			XmlDatabasesFull = Combine(MainRootPath, XmlDatabases);
		}

		//------------------------------------------------------------
		private static string Combine(string root, string rel)
		{
			// The root is made absolute first, against the current directory if it is relative;
			// Path.Combine keeps the dot segment, so C:\Lib with .\Products gives
			// C:\Lib\.\Products, and a rooted rel replaces the root entirely.
			root = Path.GetFullPath(root);
			return Path.Combine(root, rel);
		}

		//------------------------------------------------------------
		private static string GetVal(XContainer elementXml, string name)
		{
			var el = elementXml.Element(name);
			if (el == null)
				return @".\" + name;
			// A present element must carry a value attribute; its text is returned as written, not
			// resolved.
			return el.Attribute("value").Value;
		}

		//------------------------------------------------------------
		protected override void CreateDefault()
		{
			// These defaults match the fallbacks Load uses for missing elements.
			Products = @".\Products";
			Functions = @".\Functions";
			Data = @".\Data";
			Resources = @".\Resources";
			XmlDatabases = @".\Data\XmlDatabases";
			Reports = @".\Reports";
			InitFullPathRoots();
		}

		//------------------------------------------------------------
		protected override void SaveTo(XElement elementXml)
		{
			// Only the relative values are written; the Full paths are recomputed on the next
			// load.
			elementXml.Add(new XElement("Products", new XAttribute("value", Products)));
			elementXml.Add(new XElement("Functions", new XAttribute("value", Functions)));
			elementXml.Add(new XElement("Data", new XAttribute("value", Data)));
			elementXml.Add(new XElement("Resources", new XAttribute("value", Resources)));
			elementXml.Add(new XElement("XmlDatabases", new XAttribute("value", XmlDatabases)));
			elementXml.Add(new XElement("Reports", new XAttribute("value", Reports)));
		}
	}
}
