using System.Collections.Generic;
using System.Linq;

using Welnevan.Utils;
using System.IO;
using System.Xml.Schema;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Represents the document definition that uses the built-in ManagedText object type. Allows to manage textual documents.
    /// </summary>
    public class TextDocumentDefinition : DocumentDefinition
    {
        /// <summary>
        /// The root manager is also the only manager of the definition.
        /// </summary>
        protected TextDocumentDefinition(IObjectManager rootManager, IEnumerable<string> searchPatterns)
            : base(rootManager, Enumerable.Repeat(rootManager, 1), searchPatterns)
        {

        }

        protected TextDocumentDefinition(IObjectManager rootManager, params string[] searchPatterns)
            : base(rootManager, Enumerable.Repeat(rootManager, 1), searchPatterns)
        {

        }

        /// <summary>
        /// Creates an unregisrered document definition based on built-in ManagedText object type for the specified library instance.
        /// </summary>
        /// <param name="library">The library that will host the definition instance</param>
        /// <param name="searchPatterns">The search patterns for the source files that will be able to host the managed document</param>
        /// <returns>
        /// A document definition that uses the built-in ManagedText object type.
        /// </returns>
        public static TextDocumentDefinition Create(ILibrary library, IEnumerable<string> searchPatterns)
        {
            return new TextDocumentDefinition(library.GetManager<ManagedText>(), searchPatterns);
        }

        /// <summary>
        /// Creates and registers a document definition based on built-in ManagedText object type for the specified library instance.
        /// </summary>
        /// <param name="library">The library that will host the definition instance</param>
        /// <param name="searchPatterns">The search patterns for the source files that will be able to host the managed document</param>
        /// <returns>
        /// A document definition that uses the built-in ManagedText object type.
        /// </returns>
        public static TextDocumentDefinition CreateAndRegister(ILibrary library, IEnumerable<string> searchPatterns)
        {
            // The manager is registered before it is looked up, so GetManager finds it on a
            // library that did not know ManagedText yet.
            library.Register<ObjectManager<ManagedText>>();
            TextDocumentDefinition def = new TextDocumentDefinition(library.GetManager<ManagedText>(), searchPatterns);
            library.Register(def);
            return def;
        }

        /// <summary>
        /// Creates and registers a document definition based on built-in ManagedText object type for the specified library instance.
        /// </summary>
        /// <param name="library">The library that will host the definition instance</param>
        /// <returns>
        /// A document definition that uses the built-in ManagedText object type.
        /// </returns>
        public static TextDocumentDefinition CreateAndRegister(ILibrary library, params string[] searchPatterns)
        {
            // The params array is forwarded as an enumerable, so this call resolves to the other
            // overload and does not recurse.
            return CreateAndRegister(library, (IEnumerable<string>)searchPatterns);
        }

        /// <summary>
        /// Writes the Text of the root ManagedText as UTF-8; the stream stays open.
        /// </summary>
        public override void Serialize(object rootObject, Stream stream, ManagedSerializationContext ctx)
        {
            using (var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false), 4096, true))
                writer.Write(((ManagedText)rootObject).Text);
        }

        public override object Deserialize(Stream stream, ManagedDeserializationContext ctx)
        {
            // The whole stream becomes the Text of a single ManagedText. StreamReader detects the
            // encoding from a byte order mark and otherwise reads UTF-8.
            StreamReader reader = new StreamReader(stream);
            ManagedText managedText = ctx.Library.CreateUninitialized<ManagedText>();
            managedText.Text = reader.ReadToEnd();

            // The object is first attached to the document through its Stalker, then stored, so
            // the document receives it already attached. If the current document is null, storing
            // does nothing.
            RootObjectManager.AsCMFInternal().OnCreatedInDocument(managedText, ctx.CurrentDocument);
            RootObjectManager.AsCMFInternal().StoreIntoDocument(managedText, ctx.CurrentDocument);
            return managedText;
        }
    }
}
