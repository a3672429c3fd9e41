/*
 * Lists the two pen styles, Solid and Dashed, and nothing else.
 */
namespace Welnevan.VisualModeler3.Appearance
{
	public enum PenStyle
	{
		Solid,
		Dashed
	}
}
