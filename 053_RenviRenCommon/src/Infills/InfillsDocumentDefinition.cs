/*
 * Tells an XmlLibrary how to find the infill data document and which object managers read it.
 * Register builds a single search pattern and registers each infill-related managed type with the
 * library in a fixed order. It collects the library's manager for each type and registers a
 * definition whose root manager is the first one collected. EnumerateFiles adds, for each search
 * pattern, the *.xml files in matching directories under the library's main root, skipping names
 * containing .svn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;

namespace RenviRen.Common.Infills
{
	public class InfillsDocumentDefinition : XmlDocumentDefinition
	{
		/// <summary>
		/// Protected, so instances are made through Register.
		/// </summary>
		protected InfillsDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, IEnumerable<string> searchPatterns)
			: base(rootManager, managers, searchPatterns)
		{
		}

		#region XmlDocumentDefinition

		public override IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root)
		{
			// Base results come first and pattern hits are appended after them, with no removal of
			// duplicates.
			List<FileInfo> results = base.EnumerateFiles(root).ToList();
			
			foreach (var searchPattern in SearchPatterns)
			{				
				// The directory comes from Library.MainRoot, not from the root argument, so every
				// root searches the same directory.
				DirectoryInfo glassRoot = Library.MainRoot.Directory;
				IEnumerable<DirectoryInfo> dirHits = glassRoot.EnumerateDirectories(searchPattern).Where(d => !d.Name.Contains(".svn"));
				foreach (DirectoryInfo dInfo in dirHits)
				{
					// Only *.xml files lying directly in each matched directory are added.
					IEnumerable<FileInfo> fileHits = dInfo.EnumerateFiles("*.xml");
					results.AddRange(fileHits);
				}
			}

			return results;
		}

		#endregion

		public static void Register(XmlLibrary library)
		{
			// There is a single search pattern, the Infills.xml path under RenviRenData.
			IEnumerable<string> searchPatterns = Enumerable.Repeat(Path.Combine("RenviRenData", "Infills.xml"), 1);

			List<IObjectManager> managers = new List<IObjectManager>();

			// Order matters: the first manager added, for the Infills type, becomes the root
			// manager when the definition is created below.
			RegisterAndGetManagerOfType<Infills, ManagedCollection<ApplicationParameter>, ApplicationParameter>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillGeometry>, InfillGeometry>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillType>, InfillType>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillBrand>, InfillBrand>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillSerie>, InfillSerie>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillProductDefinition>, InfillProductDefinition>(library, ref managers);	
			RegisterAndGetManagerOfType<ManagedParameterCollection, GenericParameter>(library, ref managers);
			RegisterAndGetManagerOfType<ManagedCollection<InfillSashDivision>, InfillSashDivision>(library, ref managers);
			RegisterAndGetManagerOfType<InfillTypesAsAttribute>(library, ref managers);


			// managers[0] is the root manager; the full list, root included, is passed as the
			// document's managers.
			InfillsDocumentDefinition definition = new InfillsDocumentDefinition(managers[0], managers, searchPatterns);
			library.Register(definition);
		}

		/// <summary>
		/// These overloads add only the IRegistratable constraint at compile time and forward their
		/// type arguments to the shared helper.
		/// </summary>
		private static void RegisterAndGetManagerOfType<T>(XmlLibrary library, ref List<IObjectManager> managers)
			where T : IRegistratable
		{
			RegisterAndGetManagerOfTypes(library, ref managers, typeof(T));
		}
		private static void RegisterAndGetManagerOfType<T1, T2>(XmlLibrary library, ref List<IObjectManager> managers)
			where T1 : IRegistratable
			where T2 : IRegistratable
		{
			RegisterAndGetManagerOfTypes(library, ref managers, typeof(T1), typeof(T2));
		}
		private static void RegisterAndGetManagerOfType<T1, T2, T3>(XmlLibrary library, ref List<IObjectManager> managers)
			where T1 : IRegistratable
			where T2 : IRegistratable
			where T3 : IRegistratable
		{
			RegisterAndGetManagerOfTypes(library, ref managers, typeof(T1), typeof(T2), typeof(T3));
		}
		/// <summary>
		/// Each type is registered before its manager is requested, and managers are appended in
		/// type-argument order, which keeps the root manager first.
		/// </summary>
		private static void RegisterAndGetManagerOfTypes(XmlLibrary library, ref List<IObjectManager> managers, params Type[] types)
		{
			foreach (var type in types)
			{
				library.Register(type);
				managers.Add(library.GetManager(type));
			}
		}
	}
}
