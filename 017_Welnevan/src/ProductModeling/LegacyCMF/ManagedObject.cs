/*
 * Base for managed objects that serialize to an XML element: the untyped hooks cast the node to
 * XElement and forward it to the typed abstract methods that subclasses implement.
 */
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public abstract class ManagedObject : ManagedObjectBase
	{
		protected abstract XElement Serialize(ManagedSerializationContext ctx,
		                                      string name, params object[] args);

		protected abstract void Deserialize(XElement xml,
		                                    ManagedDeserializationContext ctx, params object[] args);

		protected internal override XObject _Serialize(ManagedSerializationContext ctx,
		                                               string name, params object[] args)
		{
			return Serialize(ctx, name, args);
		}

		protected internal override void _Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args)
		{
			// A node that is not an XElement fails this cast with InvalidCastException.
			Deserialize((XElement)xml, ctx, args);
		}
	}
}
