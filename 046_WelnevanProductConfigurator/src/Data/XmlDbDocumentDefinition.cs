using System;
using System.Collections.Generic;
using System.IO;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using System.Linq;

namespace Welnevan.ProductConfigurator.Data
{
	/// <summary>
	/// Finds XML database files and sorts them into named groups. Each file matched by the base
	/// search patterns forms its own group, named after the file. Each subdirectory matching a
	/// search pattern forms a group named after the directory, holding its files after Filter is
	/// applied. GroupDocuments later turns the recorded names into DocumentGroups. Register sets up
	/// the managers, the .xml patterns and a text definition for .rb files.
	/// </summary>
	public class XmlDbDocumentDefinition : XmlDocumentDefinition
	{
		public string[] Filter
		{
			get;
			set;
		}

		/// <summary>
		/// Maps a group name to the file names (without extension) of its documents; it is filled
		/// by EnumerateFiles and read by GroupDocuments.
		/// </summary>
		private readonly Dictionary<string, List<string>> _documentGroupNames = new Dictionary<string, List<string>>();

		public XmlDbDocumentDefinition(IObjectManager mgr, params string[] searchPatterns) : base(mgr, searchPatterns)
		{
		}

		protected XmlDbDocumentDefinition (
			IObjectManager rootManager,
			IEnumerable<IObjectManager> managers,
			IEnumerable<string> searchPatterns) : base(rootManager, managers, searchPatterns)
		{ }

		public override IEnumerable<FileInfo> EnumerateFiles (LibraryRoot root)
		{
			var fileInfos = base.EnumerateFiles(root).ToList();
			foreach (var f in fileInfos)
				AddDocumentGroup(f.Name).Add(Path.GetFileNameWithoutExtension(f.Name));

			foreach (var searchPattern in this.SearchPatterns)
			if (Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName, searchPattern))))
				foreach (var di in root.Directory.EnumerateDirectories(searchPattern))
				{
					// Files matching any Filter pattern are taken from the directory; if Filter is
					// null or nothing matches, every file in it is used.
					var filteredFileInfos = Filter != null
						                      ? Filter.Select(
							                      e => di.EnumerateFiles(e))
							                      .SelectMany(
								                      filteredFileInfos => filteredFileInfos,
								                      (filteredFileInfos, filteredFileInfo) => filteredFileInfo)
						                      : Enumerable.Empty<FileInfo>();
					if (!filteredFileInfos.Any())
						filteredFileInfos = di.EnumerateFiles();

					fileInfos.AddRange(filteredFileInfos);
					AddDocumentGroup(di.Name).AddRange(filteredFileInfos.Select(e => Path.GetFileNameWithoutExtension(e.Name)));
				}
			return fileInfos;
		}

		/// <summary>
		/// Returns the list for a group, creating one stored under the name without its extension
		/// when the lookup finds none.
		/// </summary>
		private List<string> AddDocumentGroup (string name)
		{
			List<string> group;
			if (!_documentGroupNames.TryGetValue(name, out group))
			{
				group = new List<string>();
				_documentGroupNames[Path.GetFileNameWithoutExtension(name)] = @group;
			}
			return @group;
		}

		/// <summary>
		/// Lazy, and only meaningful after EnumerateFiles has recorded the groups; a document is
		/// matched by name, so one name in several lists lands in several groups.
		/// </summary>
		public override IEnumerable<DocumentGroup> GroupDocuments (IEnumerable<ManagedDocument> definedDocuments)
		{
			foreach (var groupName in _documentGroupNames.Keys)
			{
				var docs = definedDocuments.Where(e => this._documentGroupNames[groupName].Contains(e.Name)).ToArray();
				yield return (new DocumentGroup(groupName, docs));
			}
		}

		/// <summary>
		/// Registers the database, record and record-collection managers, with the XmlDatabase
		/// manager as root. Files under the XmlDatabases root are covered, and the .rb text
		/// definition gets priority 1.
		/// </summary>
		public static void Register(ProductLibrary library)
		{
			var patterns = new[] {
				Path.Combine(library.Settings.LibraryRoots.XmlDatabases, "*.xml"),
			};

			var extPatterns = new[] {
				Path.Combine(library.Settings.LibraryRoots.XmlDatabases, "*.rb"),
			};

			library.Register<XmlDatabase, XmlDatabaseRecord, ManagedCollection<XmlDatabaseRecord>>();

			var managers = new List<IObjectManager>();
			managers.Add(library.GetManager(typeof(XmlDatabase)));
			managers.Add(library.GetManager(typeof(XmlDatabaseRecord)));
			managers.Add(library.GetManager(typeof(ManagedCollection<XmlDatabaseRecord>)));
			var definition = new XmlDbDocumentDefinition(managers[0], managers, patterns);
			library.Register(definition);

			TextDocumentDefinition.CreateAndRegister(library, extPatterns).Priority = 1;
		}
	}
}
