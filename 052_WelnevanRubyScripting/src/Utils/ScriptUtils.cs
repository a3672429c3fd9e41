using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.Utils
{
    /// <summary>
    /// Conversions between Ruby values and host values, and helpers for the generated Ruby code.
    /// </summary>
    public static class ScriptUtils
    {
        /// <summary>
        /// The text of a string, Ruby string or symbol; null for any other value.
        /// </summary>
        public static string TryGetString(this object value)
        {
            if (value is string || value is MutableString || value is RubySymbol)
                return value.ToString();
            return null;
        }

        public static bool IsString(this object value)
        {
            return TryGetString(value) != null;
        }

        public static bool IsNumeric(this object value)
        {
            return value != null && value.GetType().IsNumericType();
        }

        public static double ToDouble(this object value)
        {
            return NumericType.ToDouble(value);
        }

        public static float ToSingle(this object value)
        {
            return NumericType.ToSingle(value);
        }

        public static bool ToBoolean(this object value)
        {
            return BooleanType.ToBoolean(value);
        }

        public static double[] AllToDouble(this IEnumerable<object> values)
        {
            return NumericType.AllToDouble(values);
        }

        public static bool TryConvertToBoolean(this object value, out bool result)
        {
            return BooleanType.TryConvertToBoolean(value, out result);
        }

        public static bool TryConvertToSingle(this object value, out float result)
        {
            return NumericType.TryConvertToSingle(value, out result);
        }

        public static bool TryConvertToRubyArray(this object value, out RubyArray result)
        {
            return ArrayType.TryConvertToRubyArray(value, out result);
        }

        private static readonly HashSet<string> RubyKeywords = new HashSet<string>
        {
            "BEGIN", "END", "__ENCODING__", "__END__", "__FILE__", "__LINE__", "alias", "and", "begin", "break",
            "case", "class", "def", "defined?", "do", "else", "elsif", "end", "ensure", "false", "for", "if", "in",
            "module", "next", "nil", "not", "or", "redo", "rescue", "retry", "return", "self", "super", "then",
            "true", "undef", "unless", "until", "when", "while", "yield"
        };

        /// <summary>
        /// Whether the name is a reserved word of Ruby, which no method or parameter may take.
        /// </summary>
        public static bool IsRubyKeyword(this string name)
        {
            return RubyKeywords.Contains(name);
        }

        /// <summary>
        /// How deeply arrays are nested inside the array, following the first element: 0 for a
        /// value that is not an array and for [1, 2], 1 for [[1, 2], [3, 4]], 2 for [[[1, 2]]].
        /// </summary>
        public static int GetArrayDepth(this object value)
        {
            int depth = 0;
            var array = value as RubyArray;
            while (array != null && array.Count > 0 && array[0] is RubyArray)
            {
                depth++;
                array = (RubyArray)array[0];
            }
            return depth;
        }

        /// <summary>
        /// The hash with its keys as strings; a key that is no string or symbol throws.
        /// </summary>
        public static Dictionary<string, object> RubyHashToDictionary(Hash hash)
        {
            var result = new Dictionary<string, object>();
            foreach (var kvp in hash)
            {
                var key = TryGetString(kvp.Key);
                if (key == null)
                    throw new Exception("Non-string key in hash: " + kvp.Key);
                result[key] = kvp.Value;
            }
            return result;
        }

        /// <summary>
        /// Evaluates the text, such as "[[0, 0], [100, 0]]", as a Ruby array literal.
        /// </summary>
        public static RubyArray ParseRubyArray(string str, ScriptInterpreter scriptInterpreter)
        {
            return (RubyArray)scriptInterpreter.Execute(str, true);
        }

        public static double Deg2Rad(double degrees)
        {
            return degrees * System.Math.PI / 180.0;
        }

        /// <summary>
        /// Millimetres as feet and inches, in the form NumericType reads back: 1000 gives 3'3.37".
        /// </summary>
        public static string ToImperial(double millimetres)
        {
            var sign = millimetres < 0 ? "-" : "";
            var value = System.Math.Abs(millimetres);
            var feet = System.Math.Floor(value / Typing.NumericType.FeetMultiplier);
            var inches = (value - feet * Typing.NumericType.FeetMultiplier) / Typing.NumericType.InchMultiplier;
            return sign + feet.ToString(CultureInfo.InvariantCulture) + "'" + inches.ToString("0.##", CultureInfo.InvariantCulture) + "\"";
        }

        /// <summary>
        /// The Ruby name of a CLR type: namespaces and outer classes become Ruby modules, as in
        /// "Welnevan::RubyScripting::Utils::BasicScriptServices".
        /// </summary>
        public static string GetFullRubyTypeName(this Type type)
        {
            return type.FullName.Replace(".", "::").Replace("+", "::");
        }

        /// <summary>
        /// Appends the given number of tabs.
        /// </summary>
        public static void Indent(this StringBuilder bld, int level = 1)
        {
            bld.Append('\t', level);
        }

        /// <summary>
        /// A path with forward slashes only, none doubled and no leading or trailing one.
        /// </summary>
        public static string NormalizePath(string path)
        {
            if (path == null)
                return null;
            var parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join("/", parts);
        }
    }
}
