/*
 * Counterpart of ManagedObject for objects stored as a single XML attribute: the untyped hooks
 * cast the node to XAttribute and forward it to the typed abstract methods.
 */
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public abstract class ManagedObjectA : ManagedObjectBase
	{
		protected abstract XAttribute Serialize(ManagedSerializationContext ctx,
		                                      string name, params object[] args);

		protected abstract void Deserialize(XAttribute xml,
		                                    ManagedDeserializationContext ctx, params object[] args);

		protected internal override XObject _Serialize(ManagedSerializationContext ctx,
		                                               string name, params object[] args)
		{
			return Serialize(ctx, name, args);
		}

		protected internal override void _Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args)
		{
			// A node that is not an XAttribute fails this cast with InvalidCastException.
			Deserialize((XAttribute)xml, ctx, args);
		}
	}
}
