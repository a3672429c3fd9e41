/*
 * Carries the state of one deserialization pass: the document being read and the library used to
 * resolve managers. DeserializeDocumentContent opens a document's file, records the document as
 * current and hands the stream to the document's definition. The generic helpers route XML nodes
 * to the XML serializer service of the manager for the requested type; DeserializeOrDefault
 * returns an uninitialized instance for null XML.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ManagedDeserializationContext : ObjectContainer
	{
		private ProxyGenerator _proxyGenerator = new ProxyGenerator();

		public ManagedDeserializationContext(ILibrary library) : base(library, library)
		{
		}

		internal ManagedDocument CurrentDocument { get; set; }

		internal LibraryRoot CurrentRoot
		{
			get { return CurrentDocument == null ? null : CurrentDocument.Root; }
		}

		public string CurrentRootPath
		{
			get
			{
				var currentRoot = CurrentRoot;
				return currentRoot != null ? currentRoot.Path : "";
			}
		}

		internal void DeserializeDocumentContent(ManagedDocument doc)
		{
			var fileInfo = doc.FileInfo;
			// FileShare.ReadWrite lets the file be opened while other handles read or write it.
			using (Stream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				// This is set before Deserialize runs, so a definition can read the current
				// document and root, as ImageDocumentDefinition does for its error message.
				CurrentDocument = doc;
				doc.RootObject = doc.Definition.Deserialize(stream, this);
			}
		}

		public IEnumerable<T> DeserializeAll<T>(IEnumerable<XObject> elements, params object[] args)
			where T : class
		{
			// Lazy: nothing is deserialized until the result is enumerated.
			return elements.Select(e => Deserialize<T>(e, args));
		}

		public T DeserializeOrDefault<T, TXml>(TXml xml) where TXml : XObject
		{
			if (xml == null)
				return Library.CreateUninitialized<T>();

			T target;
			if (!ObjectServices.TryDeserializeByService(this, xml, out target))
				target = Deserialize<T>(xml);
			return target;
		}

		public T Deserialize<T>(XObject xml, params object[] args)
		{
			var mgr = Library.GetManagerChecked(typeof (T));
			return (T)Deserialize(mgr, xml, args);
		}

		public T DeserializeOrNull<T>(XObject xml, params object[] args) where T : class
		{
			{
				if (xml == null)
					return default(T);
			}
			return Deserialize<T>(xml, args);
		}

		public object Deserialize(IObjectManager mgr, XObject xml, params object[] args)
		{
			return mgr.AsCMFInternal().Services.CurrentXmlSerializerService.Deserialize(xml, this, args);
		}
	}
}
