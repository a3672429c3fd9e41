/*
 * Combines hash codes by a base-31 polynomial, with each earlier value multiplied by one more
 * factor of 31. Combine folds one value into a running seed. The Hash overloads expand the same
 * polynomial inline for a fixed number of values, so Combine(Hash(a), b) equals Hash(a, b) for
 * ints. All arithmetic is on int, so large inputs overflow: in C#'s default unchecked context the
 * result wraps, and in a checked context it throws OverflowException.
 */
namespace Welnevan
{
    public static class HashCodeUtil
    {
        /// <summary>
        /// The multiplier weights argument order, so swapping values changes the result: Hash(1, 2)
        /// = 31 * 1 + 2 = 33, while Hash(2, 1) = 31 * 2 + 1 = 63.
        /// </summary>
        private const int P = 31;

        /// <summary>
        /// Returns seed * 31 + obj.GetHashCode(), so a chain of calls reproduces the Hash
        /// overloads. A null obj throws NullReferenceException.
        /// </summary>
        public static int Combine(int seed, object obj)
        {
            return seed * P + obj.GetHashCode();
        }

        /// <summary>
        /// An int's hash code is the int itself, so Combine(1, 2) = 33, the same as Hash(1, 2).
        /// </summary>
        public static int Combine(int seed, int obj)
        {
            return seed * P + obj.GetHashCode();
        }

        public static int Combine(int seed, double obj)
        {
            return seed * P + obj.GetHashCode();
        }

        public static int Combine(int seed, float obj)
        {
            return seed * P + obj.GetHashCode();
        }

        public static int Combine(int seed, long obj)
        {
            return seed * P + obj.GetHashCode();
        }

        /// <summary>
        /// Floating-point and object overloads hash each argument through GetHashCode first, then
        /// apply the same polynomial as the int overloads.
        /// </summary>
        public static int Hash(double a)
        {
            return a.GetHashCode();
        }

        public static int Hash(double a, double b)
        {
            return (P * a.GetHashCode()) + b.GetHashCode();
        }

        public static int Hash(double a, double b, double c)
        {
            // The nesting expands to hash(a) * 961 + hash(b) * 31 + hash(c); for ints, Hash(1, 2,
            // 3) = 31 * (31 * 1 + 2) + 3 = 1026.
            return (P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode();

        }

        public static int Hash(double a, double b, double c, double d)
        {
            return (P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode();
        }

        public static int Hash(double a, double b, double c, double d, double e)
        {
            return (P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode();
        }

        public static int Hash(double a, double b, double c, double d, double e, double f)
        {
            return (P * ((P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode())) + f.GetHashCode();
        }

        public static int Hash(float a)
        {
            return a.GetHashCode();
        }

        public static int Hash(float a, float b)
        {
            return (P * a.GetHashCode()) + b.GetHashCode();
        }

        public static int Hash(float a, float b, float c)
        {
            return (P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode();

        }

        public static int Hash(float a, float b, float c, float d)
        {
            return (P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode();
        }

        public static int Hash(float a, float b, float c, float d, float e)
        {
            return (P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode();
        }

        public static int Hash(float a, float b, float c, float d, float e, float f)
        {
            return (P * ((P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode())) + f.GetHashCode();
        }

        /// <summary>
        /// An int hashes to itself, with no mixing.
        /// </summary>
        public static int Hash(int a)
        {
            return a;
        }

        public static int Hash(int a, int b)
        {
            return (P * a) + b;
        }

        public static int Hash(int a, int b, int c)
        {
            return (P * ((P * a) + b)) + c;

        }

        public static int Hash(int a, int b, int c, int d)
        {
            return (P * ((P * ((P * a) + b)) + c)) + d;
        }

        public static int Hash(int a, int b, int c, int d, int e)
        {
            return (P * ((P * ((P * ((P * a) + b)) + c)) + d)) + e;
        }

        public static int Hash(int a, int b, int c, int d, int e, int f)
        {
            return (P * ((P * ((P * ((P * ((P * a) + b)) + c)) + d)) + e)) + f;
        }

        public static int Hash(int a, int b, int c, int d, int e, int f, int g)
        {
            // Here the first argument is weighted by 31^6 = 887,503,681, so a = 3 already exceeds
            // int.MaxValue and the result overflows.
            return (P * ((P * ((P * ((P * ((P * ((P * a) + b)) + c)) + d)) + e)) + f)) + g;
        }

        /// <summary>
        /// GetHashCode is called directly on each argument, so any null argument throws
        /// NullReferenceException.
        /// </summary>
        public static int Hash(object a)
        {
            return a.GetHashCode();
        }

        public static int Hash(object a, object b)
        {
            return (P * a.GetHashCode()) + b.GetHashCode();
        }

        public static int Hash(object a, object b, object c)
        {
            return (P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode();

        }

        public static int Hash(object a, object b, object c, object d)
        {
            return (P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode();
        }

        public static int Hash(object a, object b, object c, object d, object e)
        {
            return (P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode();
        }

        public static int Hash(object a, object b, object c, object d, object e, object f)
        {
            return (P * ((P * ((P * ((P * ((P * a.GetHashCode()) + b.GetHashCode())) + c.GetHashCode())) + d.GetHashCode())) + e.GetHashCode())) + f.GetHashCode();
        }

    }

}
