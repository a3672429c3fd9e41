/*
 * Represents one library file: its location, the definition that reads and writes it, its root
 * object, and a per-manager index of id-bearing objects stored in it. A document joins the library
 * in Init and leaves it in Unload. Reload clears the index and rereads the file; ReplaceRoot
 * clears it and rebuilds it from a new root object graph. Objects enter the index through
 * OnObjectReady, and the GetObject overloads look them up by manager or type and id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public abstract class ManagedDocument
	{
		public Action<DocumentStatus> Changed;

		public LibraryRoot Root { get; private set; }

		public string Name { get; internal set; }

		public DocumentGroup Group { get; internal set; }

		public string FileName { get; private set; }

		public string FullPath { get; private set; }

		public IDocumentDefinition Definition { get; private set; }

		public XmlLibrary Library { get; private set; }

		public object RootObject { get; internal set; }

		public DocumentStatus Status { get; internal set; }

		public FileInfo FileInfo { get; private set; }

		internal static ManagedDocument Create(IDocumentDefinition definition)
		{
			var instanceType = definition.RootObjectManager.ObjectType;
			// The instance is a ManagedDocument<T>, with T the root manager's object type, so
			// RootObject can be read typed.
			var doc = (ManagedDocument)typeof (ManagedDocument<>).CreateGenericInstance(instanceType);
			doc.Library = definition.Library;
			doc.Definition = definition;
			return doc;
		}

		internal void Init(LibraryRoot root, FileInfo fi)
		{
			Root = root;
			Library.AddDocument(this);

			FileInfo = fi;
			FullPath = fi.FullName;
			FileName = fi.Name;

			// The name drops the directory and the extension: a file at lib/parts/gear.xml is
			// named gear.
			Name = Path.GetFileNameWithoutExtension(FullPath);
			Status = DocumentStatus.Valid;
		}

		public void Unload()
		{
			Library.RemoveDocument(this);
			// Handlers run before Status changes, so they receive the status the document had
			// until now.
			CallChanged();
			Status = DocumentStatus.Unloaded;
		}

		public void Reload()
		{
			if (Status == DocumentStatus.Unloaded)
				Library.AddDocument(this);

			// Both indexes are emptied before rereading, so objects from the previous load do not
			// remain.
			_objects.Clear();
			_objectMap.Clear();
			try
			{
				new ManagedDeserializationContext(Library).DeserializeDocumentContent(this);
			}
			catch (Exception ex)
			{
				throw new DocumentLoadException(Name, ex);
			}
			CallChanged();
			Status = DocumentStatus.Valid;
		}

		private void CallChanged()
		{
			if (Changed != null)
				Changed(Status);
		}

		internal void Save()
		{
			Save(new ManagedSerializationContext(Library));
		}

		internal void Save(ManagedSerializationContext ctx)
		{
			var fileInfo = FileInfo;
			// An existing file is removed first, so the written stream replaces it entirely.
			if (fileInfo.Exists)
				fileInfo.Delete();
			using (Stream stream = fileInfo.Create())
			{
				Definition.Serialize(RootObject, stream, ctx);
				stream.Close();
			}
		}

		#region Object map

		public int ObjectCount
		{
			get { return _objects.Count; }
		}

		public virtual ManagedDocument[] Children
		{
			get { return new ManagedDocument[0]; }
		}

		internal void OnObjectReady(IObjectManager mgr, object obj)
		{
			// Only objects that have ids and whose manager belongs to this document's definition
			// are indexed.
			if (!mgr.HasId || !Definition.Managers.Contains(mgr))
				return;
			var objId = mgr.GetObjectId(obj);
			var idToObject = TryGetSubdict(mgr);
			if (idToObject == null)
			{
				idToObject = new Dictionary<string, object>();
				_objectMap[mgr] = idToObject;
			}
			// The first object stored under an id wins; later objects with the same id are ignored
			// and not counted.
			if (!idToObject.ContainsKey(objId))
			{
				idToObject[objId] = obj;
				_objects.Add(obj);
			}
		}

		private readonly Dictionary<IObjectManager, Dictionary<string, object>> _objectMap =
			new Dictionary<IObjectManager, Dictionary<string, object>>();

		private readonly List<object> _objects = new List<object>();

		public void ReplaceRoot(object root)
		{
			_objects.Clear();
			_objectMap.Clear();
			RootObject = root;
			// Each object in the new graph gets the same two calls that
			// ImageDocumentDefinition.Deserialize makes for its root.
			foreach (var child in Library.EnumerateWithChildren(root, true))
			{
				var cmf = Library.GetManagerChecked(child).AsCMFInternal();
				cmf.OnCreatedInDocument(child, this);
				cmf.StoreIntoDocument(child, this);
			}
		}

		private Dictionary<string, object> TryGetSubdict(IObjectManager mgr)
		{
			Dictionary<string, object> dict;  
			_objectMap.TryGetValue(mgr, out dict);
			return dict;
		}

		public IEnumerable<object> GetAll(IObjectManager mgr)
		{
			Dictionary<string, object> dict;
			if (_objectMap.TryGetValue(mgr, out dict))
				return dict.Values;
			return Enumerable.Empty<object>();
		}

		public object GetObject(IObjectManager mgr, string id)
		{
			// Looking up by id is meaningless for a manager without ids, so that case throws
			// instead of returning null.
			if (!mgr.HasId)
				throw new ObjectHasNoIdException(mgr);
			var dict = TryGetSubdict(mgr);
			if (dict == null)
				return null;
			return dict.GetValueOrDefault(id);
		}

		public T GetObject<T>(string id)
		{
			var mgr = Definition.Managers.ManagerOf<T>();
			return (T)GetObject(mgr, id);
		}

		public object GetObject(Type type, string id)
		{
			var mgr = Definition.Managers.ManagerOf(type);
			return GetObject(mgr, id);
		}

		public object this[IObjectManager mgr, string id]
		{
			get { return GetObject(mgr, id); }
		}

		public object this[Type type, string id]
		{
			get { return GetObject(type, id); }
		}

		#endregion

		public override string ToString()
		{
			return string.Format("[DOC: {0}]", Name);
		}
	}
}
