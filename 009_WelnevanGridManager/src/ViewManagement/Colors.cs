using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.ViewManagement
{
    /// <summary>
    /// The named colours of the default view configuration, from 0 to 255 channel values.
    /// </summary>
    internal static class Colors
    {
        public static readonly Vect4 Black = Vect4.Color(0, 0, 0);
        public static readonly Vect4 Red = Vect4.Color(255, 0, 0);
        public static readonly Vect4 Blue = Vect4.Color(0, 0, 255);
        public static readonly Vect4 LightBlue = Vect4.Color(120, 120, 255);
        public static readonly Vect4 DarkGray = Vect4.Color(100, 100, 100);
        public static readonly Vect4 LightGray = Vect4.Color(230, 230, 230);
        public static readonly Vect4 DarkKhaki = Vect4.Color(240, 230, 140);
        public static readonly Vect4 LightKhaki = Vect4.Color(250, 245, 190);
        public static readonly Vect4 Brown = Vect4.Color(165, 42, 42);
        public static readonly Vect4 DarkSalmon = Vect4.Color(233, 150, 122);
    }
}
