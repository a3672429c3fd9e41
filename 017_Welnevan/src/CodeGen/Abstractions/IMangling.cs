/*
 * Maps a type-system member to a mangled name string.
 */
namespace Welnevan.CodeGen.Abstractions
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;

	public interface IMangling
	{
		string MangleName(TsdMember member);
	}
}
