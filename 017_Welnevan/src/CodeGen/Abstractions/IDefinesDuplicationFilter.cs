/*
 * Exposes the member filter used for duplication.
 */
namespace Welnevan.CodeGen.Abstractions
{
	public interface IDefinesDuplicationFilter
	{
		IMemberFilter DuplicationFilter { get; }
	}
}
