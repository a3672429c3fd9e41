/*
 * Three ways to choose how many straight segments approximate an arc, each behind the same
 * interface so callers can swap them. The first ignores the arc, the second scales with sweep
 * angle, and the third scales with arc length between a lower and an upper bound.
 */
using System;

namespace VisualDrawing.CADInterop
{
    public class UniformArcSegmentationStrategy : IArcSegmentationStrategy
    {
        private readonly uint _arcResolution;

        public UniformArcSegmentationStrategy(uint arcResolution = 16)
        {
            // Zero is raised to 1, so every arc gets at least one segment no matter its radius or
            // sweep.
            _arcResolution = Math.Max(1, arcResolution);
        }

        public uint GetNumberOfSegments(double radius, double sweepAngle)
        {
            return _arcResolution;
        }
    }

    public class ByArcAngleSegmentationStrategy : IArcSegmentationStrategy
    {
        private readonly uint _numSegmentOnFullCircle;

        public ByArcAngleSegmentationStrategy(uint numSegmentOnFullCircle = 32)
        {
            _numSegmentOnFullCircle = Math.Max(1, numSegmentOnFullCircle);
        }

        public uint GetNumberOfSegments(double radius, double sweepAngle)
        {
            // The count is |sweep| / π × N, truncated toward zero and floored at 1; with N = 32, a
            // sweep of π/4 gives 8.
            return Math.Max(1, (uint)(Math.Abs(sweepAngle) / Math.PI * _numSegmentOnFullCircle));
        }
    }

    public class ByArcLengthSegmentationStrategy : IArcSegmentationStrategy
    {
        private readonly uint _arcResolutionMin;
        private readonly uint _arcResolutionMax;

        public ByArcLengthSegmentationStrategy(uint arcResolutionMin = 4, uint arcResolutionMax = 16)
        {
            _arcResolutionMin = Math.Max(1, arcResolutionMin);
            _arcResolutionMax = arcResolutionMax;
        }

        public uint GetNumberOfSegments(double radius, double sweepAngle)
        {
            // Radius times |sweep| is the arc length, so this asks for one segment per 10 length
            // units, truncated: radius 50 with sweep π/2 gives 78.5 / 10, so 7.
            uint needed = (uint)(radius * Math.Abs(sweepAngle) / 10); //expect at least n argument lenght, i.e a d edge legth
            // The result is clamped to [min, max], with the minimum winning if max is below min;
            // radius 5 with sweep π/2 gives 0 and is raised to 4.
            return Math.Max(_arcResolutionMin, Math.Min(_arcResolutionMax, needed));
        }
    }
}
