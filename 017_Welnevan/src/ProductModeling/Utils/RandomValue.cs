/*
 * Describes a numeric range and draws values from it, mapping a fraction from Random.NextDouble
 * onto Min to Max. FromExpression parses text of the form name(max) or name(min,max) into a range
 * and picks the class by name. ToString writes the range back in the grand form. Equality requires
 * the same runtime type and the same two bounds. ValueRandomizer wraps a seeded Random and
 * forwards each draw to the value itself.
 */
using System;
using System.Globalization;

namespace Welnevan.ProductModeling.Utils
{
    public class RandomValue : IDuplicatable, IEquatable<RandomValue>
    {
        protected const double Deg2RadScale = System.Math.PI / 180d;
        protected const double Rad2DegScale = 180d / System.Math.PI;
        /// <summary>
        /// Max minus Min, computed once in the constructor; the bounds can only be set there.
        /// </summary>
        protected double _diff;

        public double Min { get; private set; }
        public double Max { get; private set; }

        public RandomValue(double max) : this(0d, max) { }

        public RandomValue(double min, double max)
        {
            Min = min;
            Max = max;
            _diff = Max - Min;
        }

        protected double GetDoubleValueImpl(Random random)
        {
            var val = random.NextDouble();
            // Rounding to 8 places turns a fraction of 0.999999995 or more into 1, so Max itself
            // can be returned. For example, with Min 10 and Max 20, a fraction of 0.25 gives 12.5.
            val = System.Math.Round(val, 8);
            return Min + val * _diff;
        }

        /// <summary>
        /// The base version ignores the randomizer and draws from the shared GlobalRandom; an
        /// override can use the randomizer instead.
        /// </summary>
        protected virtual double GetDoubleValueImpl(ValueRandomizer randomizer) { return GetDoubleValueImpl(ValueRandomizer.GlobalRandom); }

        public double GetDoubleValue(ValueRandomizer randomizer) { return GetDoubleValueImpl(randomizer); }
        public Single GetSingleValue(ValueRandomizer randomizer) { return (Single)GetDoubleValueImpl(randomizer); }

        /// <summary>
        /// Converts both bounds; the result is a plain RandomValue unless a subclass overrides this
        /// method.
        /// </summary>
        public virtual RandomValue ToRadian() { return new RandomValue(Min * Deg2RadScale, Max * Deg2RadScale); }
        public virtual RandomValue ToDegree() { return new RandomValue(Min * Rad2DegScale, Max * Rad2DegScale); }

        public static RandomValue FromExpression(string expression)
        {
            var lbIndex = expression.IndexOf('(');
            var rbIndex = expression.IndexOf(')');
            // The closing bracket must be the last character, so trailing spaces or any text after
            // it make the parse fail.
            if (lbIndex < 0 || rbIndex < 0 || rbIndex != (expression.Length - 1))
                { return null; }
            var funcName = expression.Substring(0, lbIndex).Trim().ToLower();
            var argsExpr = expression.Substring(lbIndex + 1, rbIndex - lbIndex - 1);

            // An empty argument list splits into one empty string, which fails to parse, so name()
            // returns null.
            var args = argsExpr.Split(',');
            if (args.Length > 2)
                { return null; }

            double minVal, maxVal;
            if (args.Length == 1)
            {
                minVal = 0d;
                // A single argument is the maximum, with 0 as the minimum: lrand(3) gives the
                // range 0 to 3. Parsing uses the invariant culture, so decimals need a dot.
                if (!double.TryParse(args[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out maxVal))
                    { return null; }
            }
            else
            {
                if (!double.TryParse(args[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out minVal)
                    || !double.TryParse(args[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out maxVal))
                    { return null; }
            }

            // The name is compared after trimming and lower-casing, so GRAND(1,5) is also
            // accepted; any other name returns null.
            if (funcName == "lrand")
                { return new LocallyRandomValue(minVal, maxVal); }
            if (funcName == "grand")
                { return new RandomValue(minVal, maxVal); }
            return null;
        }

        public object Duplicate(DuplicationContext context)
        {
            return Clone();
        }

        public virtual RandomValue Clone()
        {
            return new RandomValue(Min, Max);
        }

        public override bool Equals(object obj)
        {
            // Values of different runtime types never compare equal, even with the same bounds,
            // and the hash code also mixes in the type so it agrees with this.
            if (obj == null || obj.GetType() != GetType())
                { return false; }

            var other = (RandomValue)obj;
            return Min == other.Min && Max == other.Max;
        }

        public override int GetHashCode()
        {
            return unchecked((Min.GetHashCode()*31 + Max.GetHashCode())) ^ GetType().GetHashCode();
        }

        public bool Equals(RandomValue other)
        {
            return Equals((object) other);
        }

        public static bool operator ==(RandomValue x, RandomValue y)
        {
            if (ReferenceEquals(x, null))
                { return ReferenceEquals(y, null); }
            if (ReferenceEquals(y, null))
                { return false; }
            return x.Equals(y);
        }

        public static bool operator !=(RandomValue x, RandomValue y)
        {
            if (ReferenceEquals(x, null))
                { return !ReferenceEquals(y, null); }
            if (ReferenceEquals(y, null))
                { return true; }
            return !x.Equals(y);
        }

        public override string ToString()
        {
            // Uses the same grand form that FromExpression accepts.
            return string.Format(CultureInfo.InvariantCulture, "grand({0},{1})", Min, Max);
        }
    }

    public class ValueRandomizer
    {
        /// <summary>
        /// Used by the base RandomValue draw, whatever randomizer is passed.
        /// </summary>
        readonly internal static Random GlobalRandom = new Random();
        internal Random Random { get; private set; }

        public ValueRandomizer(object seed)
        {
            // Seeded from the seed's hash code, so seeds with equal hashes produce the same
            // sequence; a null seed throws.
            Random = new Random(seed.GetHashCode());
        }

        public double GetDoubleValue(RandomValue value)
        {
            return value.GetDoubleValue(this);
        }

        public Single GetSingleValue(RandomValue value)
        {
            return value.GetSingleValue(this);
        }
    } 
}
