using System;
using System.Collections.Generic;
using System.IO;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Describes one kind of library document: how it is found, grouped and serialized.
    /// </summary>
    public interface IDocumentDefinition : IRegistratable
    {
        XmlLibrary Library { get; }                   // Owning library

        IObjectManager RootObjectManager { get; }     // Object manager for the root object
        IObjectManager[] Managers { get; }            // Object infos of all objects stored in this document

        string[] SearchPatterns { get; set; }               // Helper for document location - glob style
        /// <summary>
        /// Uses SearchPatterns to find files under the given root.
        /// </summary>
        IEnumerable<FileInfo> EnumerateFiles(LibraryRoot root);

        // Document (de)serialization
        void Serialize(
            object rootObject,
            Stream stream,
            ManagedSerializationContext ctx
        );

        /// <summary>
        /// Reverses Serialize, reading the root object back from the stream.
        /// </summary>
        object Deserialize(
            Stream stream, 
            ManagedDeserializationContext ctx
        );


        /// <summary>
        /// Groups the defined documents together.
        /// </summary>
        IEnumerable<DocumentGroup> GroupDocuments(IEnumerable<ManagedDocument> definedDocuments);

        /// <summary>
        /// Ordering value between document definitions.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// doc is optional and defaults to null.
        /// </summary>
        Object GetRootObjectTemplate(LibraryRoot libraryRoot,
            ManagedDocument doc = null);


        /// <summary>
        /// Binds the definition to its library.
        /// </summary>
        void Init(XmlLibrary library);
    }
}
