/*
 * Lets a lookup ask for a special indexing parent of a child, or a special child of a parent for
 * an index.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	public interface IProjectElementLookupContext
	{
		IProjectElement TryGetSpecialIndexingParent(ICoreProjectElement child);

		IProjectElement FindSpecialChild(ICoreProjectElement parent,
		                                 IProjectElementIndex index);
	}
}
