namespace Welnevan.AppFwExt.ProjectFramework
{
	/// <summary>
	/// Marks an index that finds the only child of a given type.
	/// </summary>
	public interface IIdentityIndex : IProjectElementIndex
	{
	}
}
