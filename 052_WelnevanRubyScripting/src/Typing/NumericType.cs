using System;
using System.Linq;
using System.Globalization;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling.Utils;
using System.Text.RegularExpressions;

namespace Welnevan.RubyScripting.Typing
{
    public class NumericType : PrimitiveTypeDescriptor
    {
        public const double FeetMultiplier = 304.8;
        public const double InchMultiplier = 25.4;

        private static readonly Regex MetricRegex = new Regex(@"^[\+-]?[0-9]+([,\.][0-9]+)?$");
        /// <summary>
        /// Matches an optional sign, then optional feet with an optional decimal part ending in ',
        /// | or -, then optional inches with an optional decimal part and an optional ". Every part
        /// is optional, so an empty string also matches.
        /// </summary>
        private static readonly Regex ImperialRegex = new Regex(@"^(?<sign>[\+-]?)((?<feet>[0-9]+)(\.(?<feetfract>[0-9]+))?['|-])?((?<inch>[0-9]+)(\.(?<inchfract>[0-9]+))?""?)?$");

        public static readonly NumericType Instance = new NumericType();

        private NumericType()
            : base("numeric", "Numeric", typeof(double))
        {
        }

        /// <summary>
        /// Accepts every type that IsNumericType recognises, not only double, so ints and other
        /// numbers count as numeric values.
        /// </summary>
        public override bool IsFrameworkObjectType(Type type)
        {
            return type.IsNumericType();
        }

        public override bool IsScriptObjectType(Type type)
        {
            return type.IsNumericType();
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return ToDouble(sourceObject);
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return ToDouble(sourceObject);
        }

        protected override string FrameworkObjectToString(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            // Invariant culture keeps the decimal point, so 1.5 becomes "1.5" in every locale.
            return string.Format(CultureInfo.InvariantCulture, "{0}", sourceObject);
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // Uses the string overload, which throws a plain Exception on failure rather than
            // ConversionFailedException.
            return ToDouble(str);
        }

        /// <summary>
        /// Only float and double count, either directly or behind one ScriptParameterReference. An
        /// int does not, unlike in IsFrameworkObjectType.
        /// </summary>
        public static bool IsNumericOrParamRef(object obj)
        {
            if (obj is float || obj is double)
                return true;

            var paramRef = obj as ScriptParameterReference;

            if (paramRef == null)
                return false;

            obj = paramRef.__ScriptObject;
            return obj is float || obj is double;
        }

        public static double ToDouble(object obj)
        {
            double result;
            if (TryConvertToDouble(obj, out result))
                return result;

            throw new ConversionFailedException(string.Format("Cant convert {0} to {1}", obj, typeof(float)), obj, BuiltinTypes.Numeric);
        }

        public static float ToSingle(object obj)
        {
            float result;
            if (TryConvertToSingle(obj, out result))
                return result;

            throw new ConversionFailedException(string.Format("Cant convert {0} to {1}", obj, typeof(float)), obj, BuiltinTypes.Numeric);
        }

        /// <summary>
        /// Tries a numeric value first, then text, then a parameter reference whose value is
        /// retried recursively, so nested references unwrap fully. Anything else fails with result
        /// 0.
        /// </summary>
        public static bool TryConvertToDouble(object obj, out double result)
        {
            // primitive type?
            if (obj.IsNumeric())
            {
                result = Convert.ToDouble(obj);
                return true;
            }

            // string?
            var str = obj.TryGetString();
            if (str != null && TryConvertToDouble(str, out result))
                return true;

            // paramref?
            var paramRef = obj as ScriptParameterReference;
            if (paramRef != null)
                return TryConvertToDouble(paramRef.__ScriptObject, out result);

            // fail.
            result = 0;
            return false;
        }

        /// <summary>
        /// Works like TryConvertToDouble, except that a parameter reference is checked before text.
        /// </summary>
        public static bool TryConvertToSingle(object obj, out float result)
        {
            // primitive type?
            if (obj.IsNumeric())
            {
                result = Convert.ToSingle(obj);
                return true;
            }

            // paramref?
            var paramRef = obj as ScriptParameterReference;
            if (paramRef != null)
                return TryConvertToSingle(paramRef.__ScriptObject, out result);

            // string?
            var str = obj.TryGetString();
            if (str != null && TryConvertToSingle(str, out result))
                return true;

            // fail.
            result = 0;
            return false;
        }

        public static double ToDouble(string str)
        {
            double result;
            if (!TryConvertToDouble(str, out result))
                throw new Exception(string.Format("Failed to convert {0} to System.Double!", str));

            return result;
        }

        public static float ToSingle(string str)
        {
            float result;
            if (!TryConvertToSingle(str, out result))
                throw new Exception(string.Format("Failed to convert {0} to System.Single!", str));

            return result;
        }

        public static bool TryConvertToDouble(string str, out double result)
        {
            // Text such as "1.5" or "1e3" parses here. Only text that fails, such as 5'6", reaches
            // the imperial pattern.
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return true;

            var match = ImperialRegex.Match(str);
            if (match.Success)
            {
                result = ParseImperial(match);
                return true;
            }

            return false;
        }

        public static bool TryConvertToSingle(string str, out float result)
        {
            if (float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return true;

            var match = ImperialRegex.Match(str);
            if (match.Success)
            {
                result = (float)ParseImperial(match);
                return true;
            }

            return false;
        }

        public static double[] AllToDouble(System.Collections.Generic.IEnumerable<object> values)
        {
            return values.Select(obj => ToDouble(obj)).ToArray();
        }

        public static float[] AllToSingle(System.Collections.Generic.IEnumerable<object> values)
        {
            return values.Select(obj => ToSingle(obj)).ToArray();
        }

        /// <summary>
        /// Missing groups become "0", and each whole part and fraction are joined with "." and read
        /// in invariant culture. 5'6" gives 5.0*304.8 + 6.0*25.4 = 1524 + 152.4 = 1676.4. -2.5'
        /// gives -(2.5*304.8) = -762, and an empty match gives 0.
        /// </summary>
        private static double ParseImperial(Match pMatch)
        {
            double sign = pMatch.Groups["sign"].ToString() == "-" ? -1 : 1;

            string f1 = pMatch.Groups["feet"].ToString() != "" ? pMatch.Groups["feet"].ToString() : "0";
            string f2 = pMatch.Groups["feetfract"].ToString() != "" ? pMatch.Groups["feetfract"].ToString() : "0";
            double feet = Convert.ToDouble(f1 + "." + f2, CultureInfo.InvariantCulture) * FeetMultiplier;

            string i1 = pMatch.Groups["inch"].ToString() != "" ? pMatch.Groups["inch"].ToString() : "0";
            string i2 = pMatch.Groups["inchfract"].ToString() != "" ? pMatch.Groups["inchfract"].ToString() : "0";
            double inch = Convert.ToDouble(i1 + "." + i2, CultureInfo.InvariantCulture) * InchMultiplier;

            return sign * (feet + inch);
        }

        public override object DefaultValue
        {
            get { return 0.0; }
        }
    }
}
