/*
 * Chooses between inheriting a view context and defining an own one.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	public enum ViewContextInheritanceMode
	{
		InheritViewContext,
		DefineOwnViewContext,
	}
}
