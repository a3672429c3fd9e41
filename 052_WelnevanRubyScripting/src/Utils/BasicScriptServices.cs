/*
 * Supplies helper functions that scripts can call: global setting lookup, trigonometry, imperial
 * formatting, URL encoding, random value creation, debug block tracking and null-argument checks.
 * Each upper-case member forwards to its lower-case twin, so scripts may call either spelling.
 * getglobal reads from the interpreter held in __ScriptInterpreter, so that property must be set
 * first.
 */
using System;

namespace Welnevan.RubyScripting.Utils
{
    public abstract class BasicScriptServices
    {
        /// <summary>
        /// Dereferenced by getglobal without a null check.
        /// </summary>
        internal ScriptInterpreter __ScriptInterpreter { get; set; }
        
        public string getglobal(object value)
        {
            // Keys are matched case-insensitively through ToLower. Any key other than
            // "measurement" or "language" yields an empty string.
            var val = ScriptUtils.TryGetString(value);

            if (val.ToLower() == "measurement")
                return __ScriptInterpreter.MeasurementSystem.ToString().ToLower();

            if (val.ToLower() == "language")
                return __ScriptInterpreter.CurrentLanguageId.ToLower();

            return String.Empty;
        }
        public string GETGLOBAL(object value) { return getglobal(value); }

        
        public double sin(object val)
        {
            double valAsDouble = Typing.NumericType.ToDouble(val);
            // The argument passes through ScriptUtils.Deg2Rad before System.Math.Sin, which
            // expects radians. cos and tan follow the same path.
            return System.Math.Sin(ScriptUtils.Deg2Rad(valAsDouble));
        }

        public double cos(double val)
        {
            double valAsDouble = Typing.NumericType.ToDouble(val);
            return System.Math.Cos(ScriptUtils.Deg2Rad(valAsDouble));
        }

        public double tan(object val)
        {
            double valAsDouble = Typing.NumericType.ToDouble(val);
            return System.Math.Tan(ScriptUtils.Deg2Rad(valAsDouble));
        }

        public double SIN(object val) { return sin(val); }
        public double COS(double val) { return cos(val); }
        public double TAN(object val) { return tan(val); }

        public string ToImperial(object val)
        {
            double valAsDouble = Typing.NumericType.ToDouble(val);
            return ScriptUtils.ToImperial(valAsDouble);
        }

        public string UrlEncode(object val)
        {
            return System.Web.HttpUtility.UrlEncode(ScriptUtils.TryGetString(val));
        }

        #region Random functions
        /// <summary>
        /// With max given, both bounds are converted to double. With max null, only min reaches the
        /// one-argument constructor. grand differs only in building the base RandomValue instead of
        /// LocallyRandomValue.
        /// </summary>
        public ProductModeling.Utils.RandomValue lrand(object min, object max = null)
        {
            if (max != null)
            {
                return new ProductModeling.Utils.LocallyRandomValue(
                    Typing.NumericType.ToDouble(min),
                    Typing.NumericType.ToDouble(max));
            }
            else
            {
                return new ProductModeling.Utils.LocallyRandomValue(Typing.NumericType.ToDouble(min));
            }
        }

        public ProductModeling.Utils.RandomValue LRAND(object min, object max = null) { return lrand(min, max); }

        public ProductModeling.Utils.RandomValue grand(object min, object max = null)
        {
            if (max != null)
            {
                return new ProductModeling.Utils.RandomValue(
                    Typing.NumericType.ToDouble(min),
                    Typing.NumericType.ToDouble(max));
            }
            else
            {
                return new ProductModeling.Utils.RandomValue(Typing.NumericType.ToDouble(min));
            }
        }

        public ProductModeling.Utils.RandomValue GRAND(object min, object max = null) { return grand(min, max); }
        #endregion Random functions

        /// <summary>
        /// Stores idx as the current debug code block on ExecutionContext.Current.
        /// </summary>
        public void __block(int idx)
        {
            ExecutionContext.Current.SetDebugCodeBlock(idx);
        }

        /// <summary>
        /// Returns silently for non-null values. Otherwise it throws a plain Exception, e.g.
        /// "Parameter 'x' cannot be null in a Foo method call !".
        /// </summary>
        public void __check(string method, object parameter, string parameterName)
        {
            if (parameter != null)
                return;

            throw new Exception(String.Format("Parameter '{0}' cannot be null in a {1} method call !", parameterName, method));
        }
    }
}
