namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Horizontal is 0, so it is the default value.
	/// </summary>
	public enum Orientation
	{
		Horizontal,
		Vertical,

		// The names the grid manager tools use.
		HORIZONTAL = Horizontal,
		VERTICAL = Vertical,
		Horziontal = Horizontal,
		horizontal = Horizontal,

		// The name the RenviRen angle pickers give the orientation of the folding handles.
		CLOCKWISE = Vertical
	}
}
