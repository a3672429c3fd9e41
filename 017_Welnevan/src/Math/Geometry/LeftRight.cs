namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Values are 0 and 1, unlike Side, which starts at 1.
	/// </summary>
	public enum LeftRight
	{
		Left,
		Right,

		// The name the grid manager tools use.
		LEFT = Left
	}
}
