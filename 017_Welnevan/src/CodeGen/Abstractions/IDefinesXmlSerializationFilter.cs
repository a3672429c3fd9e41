/*
 * Exposes the XML serialization member filter and the name mangling that goes with it.
 */
namespace Welnevan.CodeGen.Abstractions
{
	public interface IDefinesXmlSerializationFilter
	{
		IMemberSerializationFilter XmlSerializationFilter { get; }

		IMangling Mangling { get; }
	}
}
