/*
 * Creates the view object for a given project element.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	public interface IViewFactory
	{
		ProjectElementView CreateView(ProjectElement element);
	}
}
