using System;

namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Helpers for the values shown in reports.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Rounds a price to cents, halves away from zero.
        /// </summary>
        public static double round(double value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }
    }
}
