/*
 * Root of the managed object hierarchy: it implements IXmlObject explicitly and forwards each call
 * to a protected member, so subclasses override _Serialize, _Deserialize, Initialize and
 * OnProxyCreated instead of the interface. Duplication has two steps: CreateClone makes an
 * uninitialized instance of the runtime type, and CopyDataIntoClone fills it.
 */
using System.Xml.Linq;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
	[Managed]
	public abstract class ManagedObjectBase : IXmlObject, IRegistratable, IDuplicatable
	{
		#region Serialization

		protected internal abstract XObject _Serialize(ManagedSerializationContext ctx,
		                                               string name, params object[] args);

		protected internal abstract void _Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args);

		#endregion

		#region Duplication

		public virtual object Duplicate(DuplicationContext ctx)
		{
			var clone = CreateClone(ctx);
			CopyDataIntoClone(clone, ctx);
			return clone;
		}

		/// <summary>
		/// Overrides call the base first and then copy their own fields, so each level of the
		/// hierarchy adds its own data.
		/// </summary>
		protected virtual void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
		}

		protected virtual object CreateClone(DuplicationContext ctx)
		{
			return ctx.CreateUninitialized(GetType());
		}

		#endregion

		#region IXmlObject

		XObject IXmlObject.Serialize(ManagedSerializationContext ctx, string name, params object[] args)
		{
			return _Serialize(ctx, name, args);
		}

		void IXmlObject.Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args)
		{
			_Deserialize(xml, ctx, args);
		}

		void IXmlObject.Initialize(IObjectManager mgr, params object[] args)
		{
			Initialize(mgr, args);
		}

		void IXmlObject.OnProxyCreated(IObjectManager mgr, object originalObject)
		{
			OnProxyCreated(mgr, originalObject);
		}

		protected virtual void Initialize(IObjectManager mgr, params object[] args)
		{
		}

		protected virtual void OnProxyCreated(IObjectManager mgr, object originalObject)
		{
		}

		#endregion
	}
}
