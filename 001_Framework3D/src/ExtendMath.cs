/*
 * Computes decimal square roots by refining a double-precision estimate with Newton's method;
 * negative input yields 0 rather than an error, and Abs measures each step's change.
 */
using System;

namespace Framework3D
{
    public static class ExtendMath
    {
        public static decimal Sqrt(decimal x, decimal epsilon = 0.000000000000000000000001M)
        {
            if (x < 0) return 0.0M;

            decimal current = (decimal)Math.Sqrt((double)x), previous;
            decimal delta = decimal.MaxValue, lastDelta;
            do
            {
                previous = current;
                if (previous == 0.0M) return 0;
                // Newton step; for x = 2 and previous = 1.5, current becomes (1.5 + 2/1.5) / 2 ≈
                // 1.41667.
                current = (previous + x / previous) / 2;
                lastDelta = delta;
                delta = Abs(previous - current);
            }
            // Stop once the step no longer shrinks: rounding has reached its limit.
            while (delta > epsilon && delta < lastDelta);
            return current;
        }
        public static decimal Abs(decimal x)
        {
            if (x < 0.0M)
            {
                return -x;
            }
            return x;
        }
    }
}
