/*
 * Builds an XML document for an object graph and saves it, with attachments, into a zip. Serialize
 * runs the before-extenders, serializes the root into RootObject, appends orphan objects and
 * checks that no referenced holder is still a stub. It then runs the after-extenders and last
 * inserts a Components element before the root. During this, serializers register nodes through
 * the indexer, mark attachments and record types with RememberType. Save writes data.xml and then
 * one entry per attachment, named by its holder ID.
 */
using System;

using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Serialization.Serializers;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Welnevan.Serialization.Attributes;
using Welnevan.DebugUtils;
using Welnevan.Utils;

namespace Welnevan.Serialization
{
    public class SerializationContext
    {
        // Deklaráció-----------------

        private XmlNode _rootObjectNode;
        /// <summary>
        /// Set only when the context creates its own document; with a supplied document it stays
        /// null. Serialize and AddComponentInfos use it, so they need a context built without a
        /// document.
        /// </summary>
        private readonly XmlElement _serializationRootNode;
        private readonly Dictionary<object, RefXmlElementHolder> _objects2Nodes
            = new Dictionary<object, RefXmlElementHolder>(new ReferenceEqualityComparer<object>());
        private readonly HashSet<object> _skippedObjects
            = new HashSet<object>(new ReferenceEqualityComparer<object>());
        /// <summary>
        /// An object is appended each time an OrphanXmlElementHolder is assigned to it, and orphans
        /// are written in this order.
        /// </summary>
        private readonly List<object> _orphanObjects
            = new List<object>();
        /// <summary>
        /// Unlike the other collections, this set uses the objects' own Equals and GetHashCode.
        /// </summary>
        private readonly HashSet<object> _attachments
            = new HashSet<object>();
        private readonly HashSet<Type> _serializedTypes
            = new HashSet<Type>();
        /// <summary>
        /// Snapshot taken at construction, after initProfile has run.
        /// </summary>
        private readonly HashSet<Type> _allKnownSerializableTypes;

        public ObjectDictionary Data {
            get;
        } = new ObjectDictionary();

        public SerializationDebugger Debugger {
            get;
        } = new SerializationDebugger(false);

        // Public interface------

        public XmlDocument Document {
            get;
        }

        // Konstruktor---------------
        public SerializationContext(Action<SerializationProfile> initProfile = null) :
            this( null, initProfile )
        {
        }

        protected SerializationContext(XmlDocument pDocument, Action<SerializationProfile> initProfile = null )
        {
            // CreateProfile is called from the base constructor, before a subclass constructor
            // body runs, so an override cannot rely on fields set there.
            Profile = CreateProfile();
            if (initProfile != null)
                initProfile(Profile);
            _allKnownSerializableTypes = new HashSet<Type>(SerializationProfile.GetAllSerializableTypes());

            if (pDocument == null)
                Document = new XmlDocument();
            else
                Document = pDocument;

            if (pDocument == null)
            {
                _serializationRootNode = Document.CreateElement("Serialization");
                _serializationRootNode.SetAttribute("xmlns:s", "http://www.framework.example/serialization" );
                Document.AppendChild(_serializationRootNode);
            }
        }

        public static SerializationContext CreateForCustomUsage(XmlDocument pDocument)
        {
            return new SerializationContext(pDocument);
        }

        public SerializationProfile Profile {
            get;
        }

        protected virtual SerializationProfile CreateProfile()
        {
            return new SerializationProfile();
        }

        private void AddComponentInfos() {
            XmlElement componentsNode = Document.CreateElement("Components");
            HashSet<Assembly> neededAssemblies = new HashSet<Assembly>();
            // The types include base types added by RememberType, so the assemblies of base types
            // are covered too.
            foreach (var type in _serializedTypes)
            {
                neededAssemblies.Add(type.Assembly);
            }
            foreach (var cmd in ComponentSerializationMedatada.All)
            {
                if (neededAssemblies.Contains(cmd.Assembly))
                {
                    XmlElement node = cmd.CreateXmlNodeForSerializationFile(Document);
                    componentsNode.AppendChild(node);
                }
            }
            
            // Placed before RootObject, so Serialize must have set _rootObjectNode first.
            _serializationRootNode.InsertBefore(componentsNode, _rootObjectNode);
        }

        public RefXmlElementHolder this[object obj] {
            get {
                RefXmlElementHolder holder;
				// An unknown object gives null rather than an exception.
				if (!_objects2Nodes.TryGetValue(obj, out holder))
					return null;
                return holder;
            }
            set {
				if ( obj == null )
					throw new ArgumentNullException("Ez így nem lesz jó...");
                _objects2Nodes[obj] = value;
                if (value is OrphanXmlElementHolder)
                    _orphanObjects.Add(obj);
			}
		}

        public void Skip(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj", "SerializationContext.Skip(obj): obj can't be null!");
            Type type = obj.GetType();
            if (type.IsValueType || type == typeof(string) ) throw new Exception("Can not programatically skip value type objects or strings!");
            _skippedObjects.Add(obj);
        }

        public bool IsSkipped(object obj)
        {
            if (obj == null) return false;
            Type type = obj.GetType();
            return !type.IsValueType && type != typeof(string) && _skippedObjects.Contains(obj);
        }

        private void SerializeOrphans()
        {
            if (_orphanObjects.Count > 0)
            {
                XmlElement orphanContainer = Document.CreateElement("OrphanContainer");
                foreach (var obj in _orphanObjects)
                {
                    // The serializer must return the holder already registered for this orphan,
                    // which Expect checks, so the node it filled is the one appended.
                    var holder = (OrphanXmlElementHolder)_objects2Nodes[obj];
                    Type type = obj.GetType();
                    var nodeHolder = Profile.GetSerializer( type ).Serialize(obj, this, type.Name);
                    XmlSerializer.AddTypeInfo(this, type, holder.Node );
                    Expect.ShouldBeTrue(holder == nodeHolder);
                    orphanContainer.AppendChild(holder.Node);
                }

                _serializationRootNode.AppendChild(orphanContainer);
            }
        }

        public XmlNode Serialize(object pRootObject)
        {
            CallSerializationExtenders( pRootObject, true );
			XmlSerializer serializer = Profile.GetSerializer( pRootObject.GetType() );
            // On the first call the root element has no children. Afterwards RootObject and
            // Components make at least two, so a second call throws, though the before-extenders
            // have already run by then.
            if (_serializationRootNode.ChildNodes.Count > 1)
                throw new Exception("A rootObject is already serialized!");
			_rootObjectNode = serializer.Serialize(pRootObject, this, "RootObject" ).Node;
            XmlSerializer.AddTypeInfo(this, pRootObject.GetType(), _rootObjectNode );
			_serializationRootNode.AppendChild( _rootObjectNode );
            SerializeOrphans();
            // A stub holder is an object that was referenced but never serialized.
            CheckRefHolders();
            CallSerializationExtenders( pRootObject, false );
			AddComponentInfos();

			return _rootObjectNode;
		}

        private void CheckRefHolders()
        {
            foreach (var holder in _objects2Nodes.Values)
                if (holder.IsStub)
                    throw new ReferencedObjectNotSerializedException(holder);
        }

        private void CallSerializationExtenders(object root, bool before )
        {
            // visited persists across rounds, so each extender is called at most once per phase
            // even when the graph is collected again.
            HashSet<ISerializationExtender> visited = new HashSet<ISerializationExtender>(new ReferenceEqualityComparer<object>());
            bool ready = false; // ha bármelyik extender leiratkozik vagy feliratkozik akkor false
            while (!ready)
            {
                var newExtenders = CollectSerializationExtenders(root);
                ready = true;
                for (int i = 0; i < newExtenders.Length; i++)
                {
                    var ext = newExtenders[i];
                    if (!visited.Contains(ext))
                    {
                        // A true result restarts collection. For example, if A, B and C are found
                        // and A returns true, the graph is collected again; A is skipped, and B, C
                        // and any newly reachable extender are called.
                        bool unsubscribedOrSubscribedOthers = (before) ? ext.BeforeSerialization(this) : ext.AfterSerialization(this);
                        visited.Add(ext);
                        if (unsubscribedOrSubscribedOthers)
                        {
                            ready = false;
                            break;
                        }
                    }
                }
            }
        }

        private ISerializationExtender[] CollectSerializationExtenders( object root )
        {
            // Depth-first walk with an explicit stack. Primitives, enums and strings are not
            // expanded, and value types are expanded but never added to visited, so only reference
            // objects can be returned.
            Stack<Tuple<object, NodeType>> stack = new Stack<Tuple<object, NodeType>>();
            HashSet<object> visited = new HashSet<object>(new ReferenceEqualityComparer<object>());
            stack.Push( new Tuple<object, NodeType>( root, NodeType.Child ) );
            while (stack.Count > 0)
            {
                var el = stack.Pop();
                var obj = el.Item1;
                var nodeType = el.Item2;
                Type type = obj.GetType();
                if (!type.IsPrimitive && !type.IsEnum && type != typeof(string))
                {
                    if (!type.IsValueType)
                        visited.Add(obj);
                    // Null children and childless node types are dropped. Reference objects
                    // already visited are dropped, while value types are always pushed.
                    var children = Profile.GetSerializer(type).GetAvailableObjects(obj, nodeType, this)
                        .Where(t => t.Item1 != null && !FieldSerializationInfoAttribute.IsChildlessNodetype(t.Item2) && (t.Item1.GetType().IsValueType || !visited.Contains(t.Item1)));
                    foreach (var tuple in children)
                        stack.Push(tuple);
                }
            }
            var toReturn =
                visited.Where(obj => obj is ISerializationExtender).Cast<ISerializationExtender>().ToArray();
            // Same ordering as on deserialization: the highest priority first, with no fixed order
            // among equal priorities.
            Array.Sort( toReturn.Select( obj => -SerializationCallbackPriorityAttribute.GetPriority( obj ) ).ToArray(), toReturn );
            return toReturn;
        }

        public void Save(string pPath, string pPassword)
		{
            // FileMode.Create overwrites an existing file.
            using (FileStream fileStream = new FileStream(pPath, FileMode.Create))
            {
                Save(fileStream, pPassword);
            }
		}

		public void NotifyIsAttachment(object pObject) {
			// Each object is kept once, compared by its own Equals.
			if ( ! _attachments.Contains( pObject ) )
				_attachments.Add( pObject );
		}

        public void Save(Stream pOutputSream, string pPassword)
        {
            ZipOutputStream zipStream = new ZipOutputStream(pOutputSream);
            if (!string.IsNullOrEmpty(pPassword))
                zipStream.Password = pPassword;

			ZipEntry xmlEntry = new ZipEntry( "data.xml" );
			xmlEntry.DateTime = DateTime.Now;

			zipStream.PutNextEntry( xmlEntry );
			// The document is first saved to a memory buffer, then copied into the entry in
			// 4096-byte chunks.
			using ( MemoryStream syncStream = new MemoryStream() ) {
				Document.Save( syncStream );
				syncStream.Position = 0;
				StreamUtils.Copy( syncStream, zipStream, new byte[4096] );
				zipStream.CloseEntry();
			}

			SaveAttachments( zipStream );
			// With IsStreamOwner false, Close finishes the zip but leaves the caller's stream
			// open; the path overload disposes its own file stream.
			zipStream.IsStreamOwner = false;
            zipStream.Close();
        }

        private void SaveAttachments(ZipOutputStream zipStream)
        {
			foreach ( object attachment in _attachments ) {

				// The entry name is the holder's Id, the same text GetAttachmentStream looks up.
				// Each attachment must therefore be registered through the indexer, and its
				// serializer must be an AttachmentSerializer.
				ZipEntry entry = new ZipEntry( _objects2Nodes[attachment].Id.ToString() );
				entry.DateTime = DateTime.Now;

				zipStream.PutNextEntry(entry);

				AttachmentSerializer serializer = ( AttachmentSerializer ) Profile.GetSerializer( attachment.GetType() );
					serializer.SaveAttachment( zipStream, attachment );
				
				zipStream.CloseEntry();
			}
		}

		public string GetDocumentText() {
			// Indented text for reading. It does not change Document.
			StringWriter strWtr = new StringWriter();
			using ( XmlTextWriter xmlTxtWtr = new XmlTextWriter(strWtr) ) {

				xmlTxtWtr.Formatting = Formatting.Indented; 
				Document.WriteTo ( xmlTxtWtr );
			}
			return strWtr.GetStringBuilder().ToString(); 
		}

        internal void RememberType(Type type)
        {
            // Returns early only when the type itself is recorded; otherwise the base chain is
            // walked and each known serializable type is added. For Derived : Base with only Base
            // known, only Base is added, so every later call for Derived walks the chain again.
            if (_serializedTypes.Contains(type))
                return;
            while (type != null)
            {
                if( _allKnownSerializableTypes.Contains( type ) )
                    _serializedTypes.Add(type);
                type = type.BaseType;
            }
        }
    }
}
