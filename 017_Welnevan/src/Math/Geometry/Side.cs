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
        /// <summary>
        /// The left side under the name 002's face division resources use.
        /// </summary>
        Positive = Left,
    }
}
