/*
 * A list of references stored as ids: _data holds strings, the element manager turns elements into
 * ids, and each read resolves an id back through the current container of the object's
 * interceptor. Initialization happens when a proxy is created, which passes the manager and
 * interceptor to both the proxy and the original object. The XML form holds one child element per
 * id, with the element and attribute names taken from the serialization arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF.Implementation;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ManagedReferenceCollection<T> : ListProxy<T, string>, IManagedReferenceCollection where T : class
	{
		#region Fields

		private IObjectManager _elementManager;

		private ManagedObjectInterceptor _interceptor;

		#endregion

		#region Public & proptected members

		/// <summary>
		/// Gets the context to use when a reference lookup occurs.
		/// </summary>
		protected IObjectContext LookupContext
		{
			get { return _interceptor.CurrentContainer; }
		}

		#endregion

		#region Overrides

		protected override void OnProxyCreated(IObjectManager mgr, object target)
		{
			base.OnProxyCreated(mgr, target);
			// Both instances share the interceptor, so the original and the proxy resolve ids
			// against the same container.
			_interceptor = this.GetInterceptor();
			((IManagedReferenceCollection) target).Init(mgr, _interceptor);
			((IManagedReferenceCollection) this).Init(mgr, _interceptor);
		}

		#endregion

		#region IManagedReferenceCollection

		void IManagedReferenceCollection.Init(IObjectManager mgr, ManagedObjectInterceptor interceptor)
		{
			_interceptor = interceptor;
			_elementManager = interceptor.Manager;

			var lib = (Library) mgr.Library;

			// The element manager is taken from the element type of the collection's own
			// enumerable type.
			var elementType = mgr.ObjectType.TryGetElementTypeOfEnumerableType();
			if (elementType == null) throw new Exception("Impossible!");
			_elementManager = lib.GetManager(elementType);
			if (_elementManager == null)
				throw new CMFException("bug");
		}

		public virtual IEnumerable<string> Ids
		{
			// Ids are read and replaced directly, without being resolved to objects.
			get { return _data; }
			set
			{
				_data.Clear();
				_data.AddRange(value);
			}
		}

		#endregion

		#region ListProxy support

		protected override T Proxy2Object(string proxy)
		{
			// Resolution happens on every read, so the collection stores no object references.
			return LookupContext.GetObject<T>(proxy);
		}

		protected override string Object2Proxy(T obj)
		{
			return _elementManager.GetObjectId(obj);
		}

		#endregion

		#region Serialization

		protected internal override XObject _Serialize(ManagedSerializationContext ctx,
		                                               string name, params object[] args)
		{
			return Serialize(ctx, name, args);
		}

		protected internal override void _Deserialize(XObject xml, ManagedDeserializationContext ctx,
		                                              params object[] args)
		{
			Deserialize((XElement)xml, ctx, args);
		}

		protected virtual XElement Serialize(ManagedSerializationContext ctx,
		                                     string name, params object[] args)
		{
			if (name == null)
				throw new MissingSerializationArgsException(GetType(), true, "name");
			// Example: the name Parts with the arguments Part and id, and the ids a and b, gives
			// <Parts><Part id="a"/><Part id="b"/></Parts>.
			var refElementName = args.TryGetString(0);
			var idAttributeName = args.TryGetString(1);
			CheckArgs(refElementName, idAttributeName, true);
			return new XElement(name,
			                    Ids.Select(
				                    id => new XElement(refElementName, new XAttribute(idAttributeName, id))));
		}

		protected virtual void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			var refElementName = args.TryGetString(0);
			var idAttributeName = args.TryGetString(1);
			CheckArgs(refElementName, idAttributeName, false);
			// Ids are resolved to objects through the deserialization context, and AddRange
			// converts them back to ids, so the stored ids come from the element manager.
			IEnumerable<T> vals = xml.Elements(refElementName)
				.Select(e => ctx.GetObject<T>((string)e.Attribute(idAttributeName)));
			AddRange(vals);
		}

		private void CheckArgs(string refElementName, string idAttributeName, bool serialize)
		{
			if (refElementName == null ||
			    idAttributeName == null)
			{
				throw new MissingSerializationArgsException(GetType(), serialize,
				                                            "refElementName", "idAttributeName");
			}
		}

		#endregion

		protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
			base.CopyDataIntoClone(clone, ctx);
			((ManagedReferenceCollection<T>) clone).AddRange(this.Select(ctx.Duplicate<T>));
		}
	}
}
