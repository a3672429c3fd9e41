/*
 * Reads a zip archive that holds data.xml plus attachment entries named by GUID, or takes an
 * already loaded XmlDocument. From its Components and RootObject elements it builds a
 * SerializationProfile. Deserialize first reads orphan objects, then the root object through its
 * serializer. During that pass serializers register objects by ID and record field-to-ID links and
 * weak collections, so references are written into fields only afterwards, once every object
 * exists. Deserialize then calls the AfterFullDeserialization callbacks in priority order. The
 * archive stays open from construction until Deserialize ends, so attachment streams can be read
 * in between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

using Welnevan.Serialization.Attributes;
using System.Linq;
using Welnevan.Utils;
using Welnevan.DebugUtils;


namespace Welnevan.Serialization
{
    public class DeserializationContext
    {
        // Deklaráció-----------------

        private readonly Dictionary<ConcreteField, Guid> _fields2IDs = new Dictionary<ConcreteField, Guid>();
        /// <summary>
        /// Maps each stored ID to its object. Storing a second object under the same ID replaces
        /// the first in this map.
        /// </summary>
        private readonly Dictionary<Guid, object> _IDs2Objects = new Dictionary<Guid, object>();
        private readonly Dictionary<ConcreteField, WeakCollectionDefinition> _weakCollections = new Dictionary<ConcreteField, WeakCollectionDefinition>();
        /// <summary>
        /// Holds every object handed to either StoreObject overload and feeds the
        /// after-deserialization callbacks. An object stored twice appears twice.
        /// </summary>
        private readonly List<object> _allObjects = new List<object>();
        /// <summary>
        /// Consulted before the field attribute whenever a referenced ID has no object.
        /// </summary>
        public MissingObjectHandlerDelegate HandleMissingObject;

        // Data Member-----------------
        public ObjectDictionary Data {
            get;
        } = new ObjectDictionary();

        public SerializationDebugger Debugger {
            get;
        } = new SerializationDebugger(true);

        public XmlDocument Document {
            get;
        }

        public SerializationProfile Profile {
            get;
            private set;
        }

        private ZipFile _zip;

        public object CurrentViewContext {
            get;
            set;
        }

        // Metódusok--------------------

        // Constructor/Destructor--

        public DeserializationContext(string pPath, string pPassword, Action<SerializationProfile> initProfile = null )
            : this(new FileStream(pPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), pPassword, initProfile )
        {
        }

        /// <summary>
        /// On failure the zip is closed before rethrowing. On success it stays open for
        /// GetAttachmentStream and is closed by Deserialize.
        /// </summary>
        public DeserializationContext(Stream pInputStream, string pPassword, Action<SerializationProfile> initProfile = null)
        {
            Document = new XmlDocument();
            try
            {
                LoadDocumentAndAttachments(pInputStream, pPassword);
                Prepare(false, initProfile);
            }
            catch
            {
                if (_zip != null)
                    _zip.Close();
                throw;
            }
        }

        public DeserializationContext(XmlDocument pDocument, Action<SerializationProfile> initProfile = null )
            : this(pDocument, false, initProfile )
        {
        }

        /// <summary>
        /// When pCustomUsage is true, Components and RootObject are not required and an empty
        /// profile is used.
        /// </summary>
        protected DeserializationContext(XmlDocument pDocument, bool pCustomUsage, Action<SerializationProfile> initProfile = null)
        {
            Document = pDocument;
            Prepare(pCustomUsage, initProfile );
        }

        private void Prepare(bool pCustomUsage, Action<SerializationProfile> initAction )
        {
            if (!pCustomUsage)
            {
                // For normal usage both elements must sit directly under the document element.
                XmlElement componentsElement = (XmlElement)Document.DocumentElement.SelectSingleNode("Components");
                Expect.ShouldNotBeNull(componentsElement);

                XmlElement rootObjectElement = (XmlElement)Document.DocumentElement.SelectSingleNode("RootObject");
                Expect.ShouldNotBeNull(rootObjectElement);
                Profile = CreateSerializationProfile( componentsElement, rootObjectElement );
            }
            else
            {
                Profile = new SerializationProfile();
            }
            // initAction runs in both cases, after the profile exists.
            if (initAction != null)
                initAction( Profile );
        }

        public static DeserializationContext CreateForCustomUsage(XmlDocument pDocument)
        {
            return new DeserializationContext(pDocument, true);
        }

        // Metódusok /
        // Missing Field Stuff

        private readonly Dictionary<object, MissingFieldInfo[]> _missingFields =
            new Dictionary<object, MissingFieldInfo[]>(new ReferenceEqualityComparer<object>());

        internal void SetMissingFields(object owner, MissingFieldInfo[] missingFields)
        {
            CheckMissingFieldOwner(owner);
            // Replaces any array recorded earlier for the same owner.
            _missingFields[owner] = missingFields;
        }

        public MissingFieldInfo[] GetMissingFields(object owner)
        {
            CheckMissingFieldOwner(owner);
            MissingFieldInfo[] result;
            // An owner with no record gets an empty array, never null.
            if (!_missingFields.TryGetValue(owner, out result)) result = new MissingFieldInfo[0];
            return result;
        }

        static void CheckMissingFieldOwner(object owner)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            // Both the setter and the getter run this check, so a null or value-type owner fails
            // on read as well as on write.
            if (owner.GetType().IsValueType) throw new ArgumentException("owner can't be value type!");
        }

        // Metódusok /
        // Template Method-----------

        protected virtual SerializationProfile CreateSerializationProfile(XmlElement componentsElement, XmlElement rootObjectElement )
        {
            // Virtual hook, so a subclass can build a different profile from the same two
            // elements.
            return new SerializationProfile(componentsElement, rootObjectElement);
        }

        // Metódusok /
        // Public method-----------

        public void StoreReference(FieldInfo pField, object pOwner, Guid pId)
        {
            // A kulcs a konkrét mező, az érték a hivatkozott objektum azonosítója.
            _fields2IDs[new ConcreteField(pOwner, pField)] = pId;
        }

        public void StoreObject(object pObject, Guid pId) {
            _IDs2Objects[pId] = pObject;
            _allObjects.Add(pObject);
        }

        public object GetObject(Guid id)
        {
            bool dummy;
            return GetObject(id, null, out dummy);
        }

        /// <summary>
        /// found becomes false only when the ID is missing and the miss is ignored; the result is
        /// then null. The public overload passes a null field, so any miss throws
        /// MissingObjectException.
        /// </summary>
        internal object GetObject(Guid id, FieldInfo field, out bool found)
        {
            found = true;
            object result;
            if (!_IDs2Objects.TryGetValue(id, out result))
            {
                if (field == null || !IgnoreMissingReference(id, field))
                    throw new MissingObjectException( id, field );
                found = false;
            }
            return result;
        }

        /// <returns>true if object should be ignored</returns>
        private bool IgnoreMissingReference(Guid id, FieldInfo field)
        {
            // The handler must set the ref flag to true, or a plain Exception is thrown. Ignore
            // returns true and ThrowException returns false; any other mode falls through to the
            // field attribute.
            if (HandleMissingObject != null)
            {
                bool acceptedMyTermsAndConditions = false;
                MissingObjectHandlingMode handling = HandleMissingObject(id, field, this, ref acceptedMyTermsAndConditions);
                if (!acceptedMyTermsAndConditions) throw new Exception("MissingReferenceHandler: Please accept my terms and conditions!");
                if (handling == MissingObjectHandlingMode.Ignore) return true;
                if (handling == MissingObjectHandlingMode.ThrowException) return false;
            }

            return FieldSerializationInfoAttribute.IgnoreMissingObject(field);
        }

        /// <summary>
        /// Adds the object to the callback list only. Without an ID it cannot be found by
        /// GetObject.
        /// </summary>
        protected internal void StoreObject(object pObject) {
            _allObjects.Add(pObject);
        }

        public T Deserialize<T>( ) {

			XmlElement rootObject = (XmlElement) Document.DocumentElement.SelectSingleNode("RootObject" );
            XmlAttribute typeAttribute = SpecialNames.GetTypeAttribute(rootObject);

            Type type = Profile.FindType(typeAttribute.Value);
            XmlSerializer serializer = Profile.GetSerializer(type);

            try
            {
                // Orphans are registered under their IDs before the root is read. Lookups made
                // while the root is deserialized, and the later reference pass, can then find
                // them.
                CollectOprhanObjects();

                object result = serializer.Deserialize(rootObject, this, type);
                // References are set only after the whole graph exists, and callbacks run only
                // after references are set, so callbacks see a complete graph.
                RestoreReferences();
                MakeAfterDeserializationCalls();

                return (T) result;
            }
            finally
            {
                // The attachments are all read by now, so the archive and its stream are closed.
                if (_zip != null)
                    _zip.Close();
            }
        }

        private void CollectOprhanObjects()
        {
            // OrphanContainer is optional. Each of its children must carry a type attribute and an
            // ID attribute.
            XmlElement orphanContainer = (XmlElement)Document.DocumentElement.SelectSingleNode("OrphanContainer");
            if( orphanContainer != null )
            {
                foreach( XmlElement child in orphanContainer.ChildNodes )
                {
                    XmlAttribute typeAttribute = SpecialNames.GetTypeAttribute(child);
                    Type type = Profile.FindType(typeAttribute.Value);
                    object orphanObject = Profile.GetSerializer(type).Deserialize(child, this, type);

                    XmlAttribute idAttribute = SpecialNames.GetIdAttribute(child);
                    Guid id = new Guid( idAttribute.Value );
                    StoreObject(orphanObject, id);
                }
            }
        }

        private void RestoreReferences()
        {
            foreach (var pair in _fields2IDs)
            {
                bool found;
                // found is not used here: an ignored missing reference writes null into the field.
                object referencedObject = GetObject(pair.Value, pair.Key.Field, out found);
                pair.Key.SetValue(referencedObject);
            }

            foreach (var pair in _weakCollections)
            {
                // Weak collections are built after the ID references are restored. Each definition
                // builds its collection with this context, and the result is written into its
                // field.
                object collection = pair.Value.CreateCollection(this, pair.Key.Field);
                pair.Key.SetValue(collection);
            }
        }

        private void MakeAfterDeserializationCalls()
        {
            // Array.Sort(keys, items) orders the objects by negated priority, so the highest
            // priority comes first. For priorities 5, 0 and 10 the keys are -5, 0 and -10, giving
            // the order 10, 5, 0. The sort is not stable, so objects with equal priority have no
            // fixed order.
            object[] objects = _allObjects.ToArray();
            Array.Sort( 
                objects.Select( o => -DeserializationCallbackPriorityAttribute.GetPriority( o ) ).ToArray(),
                objects );

            // Objects that do not implement IDeserializationExtender are passed over.
            foreach (object obj in objects)
                (obj as IDeserializationExtender)?.AfterFullDeserialization(this);
        }

        internal void StoreWeakCollection(object pOwner, FieldInfo pField, WeakCollectionDefinition pWeakDef )
        {
            // A later call for the same owner and field replaces the earlier definition.
            _weakCollections[new ConcreteField(pOwner, pField)] = pWeakDef;
        }

        private void LoadDocumentAndAttachments( Stream pInputStream, string pPassword ) {
			// The zip stays open until Deserialize has read the attachments from it.
			_zip = new ZipFile( pInputStream );
			
			// A null or empty password leaves the archive password unset.
			if ( !string.IsNullOrEmpty( pPassword ) )
				_zip.Password = pPassword;

			// Megnyitjuk az xml dokumentumot.
			ZipEntry xmlEntry = _zip.GetEntry( "data.xml" );
			using ( Stream xmlStream = _zip.GetInputStream( xmlEntry ) ) {
				// With no resolver, external resources referenced by the XML are not fetched
				// during Load.
				Document.XmlResolver = null;
				Document.Load( xmlStream );
			}
		}

        /// <summary>
        /// Attachment entries are named by Guid.ToString(). This needs the archive-based
        /// constructor and an open zip, that is, before Deserialize has finished.
        /// </summary>
        protected internal Stream GetAttachmentStream(Guid pAttachmentId)
        {
			ZipEntry entry = _zip.GetEntry( pAttachmentId.ToString() );
			return _zip.GetInputStream( entry );
		}
	
	}

}
