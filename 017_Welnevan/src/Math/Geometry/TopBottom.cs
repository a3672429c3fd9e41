namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Top is 0, so it is the default value.
	/// </summary>
	public enum TopBottom
	{
		Top,
		Bottom,

		// The name the grid manager tools use.
		BOT = Bottom
	}
}
