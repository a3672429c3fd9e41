/*
 * Binds the shared product component serialization fixtures to the XML serializer and deserializer
 * contexts and XElement.
 */
using System.Xml.Linq;

namespace Welnevan.ProductModeling.Data.Serialization
{
	public class BasicProductCompnentXmlSerializationFixtures :
			BasicProductComponentSerializationFixtures<ProductComponentXmlSerializerContext, ProductComponentXmlDeserializerContext, XElement>
	{

	}
}
