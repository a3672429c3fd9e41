/*
 * Holds global repair tolerances as static state that every caller shares: an auto-fix switch and
 * three epsilons for joining, hatch building and removal. Each epsilon is stored as a comparer
 * object, and setting it replaces that comparer.
 */
using System;
using Welnevan.Math;

namespace VisualDrawing.CADInterop
{
    public class DwgRepairSettings
    {
        public static bool AutoFixEnabled { get; set; } = true;

        /// <summary>
        /// Starts as ApproximateComparer.Default, so JoinEps reads back that comparer's Eps until
        /// it is set.
        /// </summary>
        internal static ApproximateComparer JoinApx = ApproximateComparer.Default;

        internal const double MinJoinEps = 1e-7;
        internal const double MaxJoinEps = 1000.0;

        public static double JoinEps
        {
            get { return JoinApx.Eps; }
            set
            {
                // Out-of-range values are clamped rather than rejected: setting 0 gives 1e-7, and
                // setting 5000 gives 1000.
                var correctedEps = Math.Min(MaxJoinEps, Math.Max(MinJoinEps, value));
                // A new comparer is built each time, so code that has already read JoinApx keeps
                // using the old tolerance.
                JoinApx = new ApproximateComparer(correctedEps);
            }
        }

        internal static ApproximateComparer HatchifyApx = ApproximateComparer.Default;

        internal const double MinHatchifyEps = 1e-7;
        internal const double MaxHatchifyEps = 1000.0;

        public static double HatchifyEps
        {
            get { return HatchifyApx.Eps; }
            set
            {
                // Same clamp to [1e-7, 1000] as JoinEps, for example 1e-9 becomes 1e-7.
                var correctedEps = Math.Min(MaxHatchifyEps, Math.Max(MinHatchifyEps, value));
                HatchifyApx = new ApproximateComparer(correctedEps);
            }
        }

        internal static ApproximateComparer ExorciseApx = ApproximateComparer.Default;

        internal const double MinExorciseEps = 1e-7;
        internal const double MaxExorciseEps = 1000.0;

        public static double ExorciseEps
        {
            get { return ExorciseApx.Eps; }
            set
            {
                // Same clamp again; a new comparer replaces ExorciseApx on each set.
                var correctedEps = Math.Min(MaxExorciseEps, Math.Max(MinExorciseEps, value));
                ExorciseApx = new ApproximateComparer(correctedEps);
            }
        }
    }
}
