/*
 * Names two drawing modes, Open and Closed, with no logic attached.
 */
namespace Welnevan.VisualModeler3.Appearance
{
	public enum DrawMode
	{
		Open,
		Closed
	}
}
