using System;

namespace PrintControl
{
    /// <summary>
    /// Static parsing helpers that always use the invariant culture, so a comma in a user locale
    /// never changes how a number is read.
    /// </summary>
    class Numbers
    {
        /// <summary>
        /// ParseToFloat
        /// </summary>
        /// <param name="str">Number to be parsed. Can contain scientific notation.</param>
        /// <returns>Floatvalue of Number String</returns>
        public static float ParseToFloat(string str)
        {
            float ret;
            // Splits at the first E or e and parses mantissa and exponent separately. "1.5e3"
            // becomes 1.5 * 10^3 = 1500.
            int idx = str.IndexOfAny(new char[] { 'E', 'e' });
            if (idx > -1)
            {
                float m = ParseToFloat(str.Substring(0, idx));
                float p = ParseToFloat(str.Substring(idx + 1));
                // The power is computed in double and cast to float, so large exponents can
                // overflow to infinity instead of throwing.
                ret = (float)Math.Pow(10, p) * m;
            }
            else
            {
                try
                {
                    ret = Single.Parse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    // Wraps the parse failure so the message carries the offending text; the
                    // original exception is kept as the inner exception.
                    throw new Exception("Input string was not in a correct format: " + str, e);
                }

            }
            return ret;
        }



        /// <summary>
        /// static method to validate an integer number
        /// </summary>
        /// <param name="p_text">the text to be validated</param>
        /// <param name="p_rv">out: the number</param>
        public static bool ParseInteger(string p_text, out int p_rv)
        {
            int result;

            // On failure the out value is -1, which can't be told apart from a real -1, so callers
            // must check the return value.
            if (!int.TryParse(p_text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                p_rv = -1;
                return false;
            }
            p_rv = result;
            return true;
        }

        /// <summary>
        /// static method to validate a double number
        /// </summary>
        /// <param name="p_text">the text to be validated</param>
        /// <param name="p_rv">out: the number</param>
        public static bool ParseDouble(string p_text, out double p_rv)
        {
            double result;

            // Commas are replaced by dots first, so "2,5" parses as 2.5; a thousands separator
            // such as "1,000.5" then fails to parse.
            if (!double.TryParse(p_text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                p_rv = -1.0;
                return false;
            }
            p_rv = result;
            return true;
        }

        /// <summary>
        /// static method to validate a double number
        /// </summary>
        /// <param name="p_text">the text to be validated</param>
        public static double ParseDouble(string p_text)
        {
            // Returns 0 for unparsable text only by chance: the out parameter is set to -1.0 on
            // failure, so the caller gets -1.
            double result = 0;

            Numbers.ParseDouble(p_text, out result);
            return result;
        }

    }
}
