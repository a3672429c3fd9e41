using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// A definition of XML documents: the root element is the root object as its manager writes
    /// and reads it.
    /// </summary>
    public class XmlDocumentDefinition : DocumentDefinition
    {
        public XmlDocumentDefinition(IObjectManager rootManager, params string[] searchPatterns)
            : base(rootManager, new[] { rootManager }, searchPatterns)
        {
        }

        public XmlDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, IEnumerable<string> searchPatterns)
            : base(rootManager, managers, searchPatterns)
        {
        }

        public XmlDocumentDefinition(IObjectManager rootManager, IEnumerable<IObjectManager> managers, params string[] searchPatterns)
            : base(rootManager, managers, searchPatterns)
        {
        }

        /// <summary>
        /// The root element takes the name of the root type.
        /// </summary>
        public override void Serialize(object rootObject, Stream stream, ManagedSerializationContext ctx)
        {
            var root = ctx.Serialize(rootObject, RootObjectManager.ObjectType.PrefixOfGenericTypeName());
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// Reads the root object; in a document, it is then attached to the document and stored
        /// in it, so an id taken from the document name is set before it is stored.
        /// </summary>
        public override object Deserialize(Stream stream, ManagedDeserializationContext ctx)
        {
            var xml = XDocument.Load(stream);
            var root = ctx.Deserialize(RootObjectManager, xml.Root);
            if (ctx.CurrentDocument != null)
            {
                var manager = RootObjectManager.AsCMFInternal();
                manager.OnCreatedInDocument(root, ctx.CurrentDocument);
                manager.StoreIntoDocument(root, ctx.CurrentDocument);
            }
            return root;
        }
    }
}
