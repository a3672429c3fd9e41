/*
 * Gives a view a shared object dictionary and the view registry.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	public interface IViewContext
	{
		ObjectDictionary Data { get; }

		ViewRegistry ViewRegistry { get; }
	}
}
