/*
 * Explicit values 0 to 3; Unspecified is 0, which is also the enum's default value.
 */
namespace Presentation.Winforms.Managers
{
	public enum HN_Accelerators
	{
		Unspecified = 0,
		Copy = 1,
		Paste = 2,
		Cut = 3,
	}
}
