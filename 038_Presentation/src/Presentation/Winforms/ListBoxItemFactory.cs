/*
 * Factory contract producing ListBoxItem implementations through one parameterless creation
 * method.
 */
namespace Presentation.Winforms
{
	public interface ListBoxItemFactory
	{
		#region METHODS

		ListBoxItem NewInstance();

		#endregion
	}

}
