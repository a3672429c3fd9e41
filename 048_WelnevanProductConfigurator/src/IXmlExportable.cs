/*
 * Contract for any object that can render itself as one LINQ to XML element.
 */
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator
{
	public interface IXmlExportable
	{
		XElement GetXml();
	}
}
