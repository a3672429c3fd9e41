/*
 * Treats image files as library documents: each file found under a library root is loaded with
 * Image.FromStream into one ImageReference, which is then registered with the current document.
 * The static factories register an object manager type for ImageReference before building the
 * definition, and CreateAndRegister also registers the definition with the library. File discovery
 * adds, to whatever the base definition finds, the files directly inside every subdirectory that
 * matches a search pattern.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ImageDocumentDefinition : DocumentDefinition
	{
		/// <summary>
		/// The root manager is also the only manager handed to the base class.
		/// </summary>
		protected ImageDocumentDefinition(IObjectManager rootManager, IEnumerable<string> searchPatterns) :
			base(rootManager, Enumerable.Repeat(rootManager, 1), searchPatterns)
		{
		}

		protected ImageDocumentDefinition(IObjectManager rootManager, params string[] searchPatterns) :
			this(rootManager, (IEnumerable<string>)searchPatterns)
		{
		}

		public override IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root)
		{
			List<FileInfo> result = new List<FileInfo>();
			result.AddRange(base.EnumerateFiles(root));

			foreach (var pattern in SearchPatterns)
			{
				if (Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName, pattern))))
					foreach (var dir in root.Directory.EnumerateDirectories(pattern))
					{
						// Only files directly in each matched directory are added, not files in
						// deeper subdirectories.
						result.AddRange(dir.EnumerateFiles());
					}
			}

			return result;
		}

		public static ImageDocumentDefinition CreateAndRegister(ILibrary library, params string[] searchPatterns)
		{
			return CreateAndRegister(library, (IEnumerable<string>)searchPatterns);
		}

		public static ImageDocumentDefinition CreateAndRegister(ILibrary library,
		                                                        IEnumerable<string> searchPatterns)
		{
			// The manager type is registered before GetManager is asked for it.
			library.Register<ObjectManager<ImageReference>>();
			var definition = new ImageDocumentDefinition(library.GetManager<ImageReference>(),
			                                             searchPatterns);
			library.Register(definition);
			return definition;
		}

		public static ImageDocumentDefinition Create(ILibrary library, IEnumerable<string> searchPatterns)
		{
			library.Register<ObjectManager<ImageReference>>();
			var definition = new ImageDocumentDefinition(library.GetManager<ImageReference>(),
			                                             searchPatterns);
			return definition;
		}

		public override object Deserialize(Stream stream, ManagedDeserializationContext ctx)
		{
			var root = ctx.Library.CreateUninitialized<ImageReference>();
			try
			{
				root.Image = Image.FromStream(stream);
			} catch (System.ArgumentException)
			{
				// ArgumentException is what Image.FromStream raises for data it cannot read as an
				// image; the new message names the file through CurrentDocument, which
				// DeserializeDocumentContent sets before calling this method.
				throw new System.Exception(string.Format(
					"\r\n===============================================================================\r\n" +
					"Error reading image file during Content initialization !\r\n" +
					"File name: {0}\r\n" +
					"File path: {1}\r\n" +
					"===============================================================================",
					ctx.CurrentDocument.FileName, ctx.CurrentDocument.FullPath));
			}
			RootObjectManager.AsCMFInternal().OnCreatedInDocument(root, ctx.CurrentDocument);
			RootObjectManager.AsCMFInternal().StoreIntoDocument(root, ctx.CurrentDocument);
			return root;
		}

		public override void Serialize(object rootObject, Stream stream, ManagedSerializationContext ctx)
		{
		}
	}
}
