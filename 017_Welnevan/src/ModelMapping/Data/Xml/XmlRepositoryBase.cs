/*
 * Holds a repository's content as an in-memory XML document, backed by a file reached through a
 * stream resolver. Init only records the virtual path, and the document stays null until
 * EnsureLoaded or Reload runs, so Root, Count and saving depend on one of them being called first.
 * Reload clears the cache, then either parses the existing file or starts a document with an empty
 * root, and finally calls the subclass's Validate. SerializeIntoBackingStream writes the current
 * document back through the same resolver.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ModelMapping.Data.Xml;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ModelMapping.Data.Xml {

	using Contract = System.Diagnostics.Contracts.Contract;

	/// <summary>
	/// Represents a repository that acts on a <see cref="XDocument"/>.
	/// </summary>
	public abstract class XmlRepositoryBase : IFileSystemRepository, ICachingRepository {

		private string _virtualFilePath;
		
		private XDocument _document;

		public abstract Type Type { get; }

		public abstract IAnyRepository ToAnyRepository();

		protected abstract void Validate();

		public XElement Root => _document.Root;

		public event Action<RepositoryChangedMessage> Changed = _ => { };

		public ILibrary Library { get; }

		protected IServiceLocator Services => Library.Services;

		protected IStreamResolver StreamResolver { get; }

		public virtual int Count => Root.Elements().Count();

		protected virtual string RootName => "Root";

		public bool IsReadonly { get; set; }

		public virtual DateTime? LastWriteTime => StreamResolver.GetLastWriteTime(_virtualFilePath);

		public bool EnableEntityCaching { get; set; } = true;

		protected XmlRepositoryBase(ILibrary library, IStreamResolver streamResolver) {
			Library = library;
			StreamResolver = streamResolver;
		}

		/// <summary>
		/// Only stores the path; nothing is read here, and preloadAllContent is not used by this
		/// base implementation.
		/// </summary>
		public virtual void Init(string filePath, bool preloadAllContent) => _virtualFilePath = filePath;

		public void SerializeIntoBackingStream() {
			using (var stream = StreamResolver.OpenWrite(_virtualFilePath)) {
				_document.Save(stream);
				StreamResolver.FlushOutputStream(stream);
			}
		}

		/// <summary>
		/// An element without an Id attribute makes Attribute return null, so reading Value throws.
		/// </summary>
		public static EntityId GetId(XElement element) {
			return EntityId.FromAnyString(element.Attribute("Id").Value);
		}

		public virtual void ResetCache() { }

		protected void InvokeChanged(RepositoryChangedMessage msg) {
			Changed(msg);
		}

		public void EnsureLoaded() {
			if (_document == null) {
				Reload();
			}
		}

		public void Reload() {
			// The document is cleared first, so if parsing throws it stays null and a later
			// EnsureLoaded tries again.
			_document = null;

			ResetCache();

			// Existence is checked on the mangled path, while reading still passes the virtual
			// path to the resolver.
			if (File.Exists(StreamResolver.ManglingStrategy.Mangle(_virtualFilePath))) {
				var settings = new XmlReaderSettings {
					DtdProcessing = DtdProcessing.Ignore,
					XmlResolver = null,
					IgnoreWhitespace = true
				};
				using (var stream = StreamResolver.OpenRead(_virtualFilePath))
				using (var reader = XmlReader.Create(stream, settings))
					_document = XDocument.Load(reader);
			}
			else {
				// A missing file gives an empty root named by RootName, so Count is zero.
				_document = new XDocument(new XElement(RootName));
			}

			// Validate runs on both a parsed document and a newly created one.
			Validate();
		}

		public virtual void Dispose() { }
	}
}
