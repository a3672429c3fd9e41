namespace Welnevan.GridManager.CalculatedObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds profile dimensions regarding the view of a single half profile
    /// </summary>
    public struct HalfprofileDimensions
    {
        /// <summary>
        /// The width of the profile.
        /// Positive -> Profile sticks out
        /// Negative -> Profile does not reach the mid beam
        /// </summary>
        public double ProfileWidth;

        /// <summary>
        /// The offset (from the profile center to the glass) that has to be considered
        /// Usually negative
        /// </summary>
        public double GlassOffset;

        /// <summary>
        /// The absolute (non signed) profile width
        /// </summary>
        public double AbsProfileWidth
        {
            get
            {
                return Math.Abs(ProfileWidth);
            }
        }

        /// <summary>
        /// Negative infinity is the neutral start for Max, so an empty input gives widths of
        /// negative infinity.
        /// </summary>
        const double _Inf = double.NegativeInfinity;

        public HalfprofileDimensions(double profileWidth, double glassOffset)
        {
            ProfileWidth = profileWidth;
            GlassOffset = glassOffset;
        }

        /// <summary>
        /// Takes each field's maximum separately, so the result can mix values from a and b.
        /// </summary>
        public static HalfprofileDimensions Max(HalfprofileDimensions a, HalfprofileDimensions b)
        {
            return new HalfprofileDimensions(Math.Max(a.ProfileWidth, b.ProfileWidth), Math.Max(a.GlassOffset, b.GlassOffset));
        }

        public static HalfprofileDimensions Max(IEnumerable<HalfprofileDimensions> input)
        {
            return input.Aggregate(new HalfprofileDimensions(_Inf, _Inf), Max);
        }

        public override string ToString()
        {
            return string.Format("[pv:{0} go:{1}]", ProfileWidth, GlassOffset);
        }
    }
}
