using Welnevan.Math.Geometry;

namespace Welnevan.GridManager
{
    /// <summary>
    /// Holds the frame member width separately for the left and the right side of a line.
    /// </summary>
    public struct ProfileThickness
    {
        /// <summary>
        /// Both sides are zero, for a line that takes up no width.
        /// </summary>
        public static readonly ProfileThickness Zero = new ProfileThickness(0, 0);

        public double Left;
        public double Right;

        public ProfileThickness(double left, double right)
        {
            this.Left = left;
            this.Right = right;
        }

        /// <summary>
        /// Половина ширины профиля для данной стороны.
        /// </summary>
        /// <param name="side">Сторона.</param>
        /// <returns>Ширина в указанной стороне.</returns>
        public double AtSide(Side side)
        {
            // Any value of side other than Side.Left gives the right width.
            return side == Side.Left ? this.Left : this.Right;
        }
    }
}
