/*
 * A managed object whose only data is a string id, written to and read from an id attribute on its
 * element.
 */
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	[Managed]
	public class ManagedObjectWithId : ManagedObject
	{
		[Id]
		public virtual string Id { get; set; }

		protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			// For an element with no id attribute, Attribute returns null, so Value throws
			// NullReferenceException.
			Id = xml.Attribute("id").Value;
		}

		protected override XElement Serialize(ManagedSerializationContext ctx,
		                                      string name, params object[] args)
		{
			return new XElement(name, new XAttribute("id", Id));
		}

		protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
			base.CopyDataIntoClone(clone, ctx);
			((ManagedObjectWithId) clone).Id = Id;
		}

		public override string ToString()
		{
			return Id;
		}
	}
}
