/*
 * Collects the singleton descriptors of the built-in types and guesses the fitting type for a raw
 * value or for its text.
 */
using System;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.Typing
{
	public static class BuiltinTypes
	{
	    public static readonly TypeDescriptor Integer  = IntegerType.Instance;
	    public static readonly TypeDescriptor Numeric  = NumericType.Instance;
	    public static readonly TypeDescriptor Boolean  = BooleanType.Instance;
	    public static readonly TypeDescriptor Text     = TextType.Instance;
	    public static readonly TypeDescriptor Array    = ArrayType.Instance;

        /// <summary>
        /// Static fields are initialized in textual order, so this array must stay declared after
        /// the five fields or it would hold nulls.
        /// </summary>
        public static readonly TypeDescriptor[] All = new TypeDescriptor[]
        {
            Integer, Numeric, Boolean, Text, Array
        };

        public static TypeDescriptor PrimitiveTypeOf(object value)
        {
            // A null value throws here. Strings, and values of types not tested below, are
            // classified by their text; for example, the decimal 1.5m becomes "1.5" and then
            // Numeric.
            Type type = value.GetType();

            if (type == typeof(string))
                return PrimitiveTypeOf((string)value);
            else if (type.IsIntegerType())
                return Integer;
            else if (type == typeof(double) || type == typeof(float))
                return Numeric;
            else if (type == typeof(bool))
                return Boolean;

            return PrimitiveTypeOf(value.ToString());
        }

        /// <summary>
        /// Checks bool, then int, then double, using the current culture for numbers. "true" gives
        /// Boolean, "42" gives Integer, "3000000000" gives Numeric because it overflows int, and
        /// "abc" gives Text.
        /// </summary>
        public static TypeDescriptor PrimitiveTypeOf(string valueStr)
        {
            bool boolValue;
            if (bool.TryParse(valueStr, out boolValue))
                return Boolean;

            int intValue;
            if (int.TryParse(valueStr, out intValue))
                return Integer;

            double doubleValue;
            if (double.TryParse(valueStr, out doubleValue))
                return Numeric;

            return Text;
        }
	}
}
