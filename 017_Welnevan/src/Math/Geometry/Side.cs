namespace Welnevan.Math.Geometry
{
	using Welnevan.ProductModeling;

	[ProductModelEnabledPrimitiveType]
    public enum Side
    {
        /// <summary>
        /// Starts at 1, so default(Side) is 0 and matches neither member.
        /// </summary>
        Left = 1,
        Right = 2,
        LeftSide = Left,
        RightSide = Right,
    }
}
