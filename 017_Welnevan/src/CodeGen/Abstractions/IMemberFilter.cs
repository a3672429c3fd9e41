/*
 * Declares member filters as predicates over type-system members, and a serialization filter that
 * also chooses element or attribute form for a member.
 */
namespace Welnevan.CodeGen.Abstractions
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;

	public enum XmlSerializationType
	{
		Element,
		Attribute
	}

	public interface IMemberFilter
	{
		bool Check(TsdMember member);
	}

	public interface IMemberSerializationFilter : IMemberFilter
	{
		XmlSerializationType GetXmlSerializationType(TsdMember member);
	}
}
