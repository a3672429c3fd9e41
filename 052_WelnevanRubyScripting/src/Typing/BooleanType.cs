/*
 * Describes the boolean script type and converts values to and from bool, unwrapping parameter
 * references that a script passes in place of plain values.
 */
using System.Globalization;
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.RubyScripting.Typing
{
	public class BooleanType : PrimitiveTypeDescriptor
	{
        public static readonly BooleanType Instance = new BooleanType();

        private BooleanType()
            : base("boolean", "Object", typeof(bool))
        {
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            // Convert.ToBoolean accepts bools, numbers (0 is false, anything else true) and the
            // strings True or False in any case. Other strings throw FormatException.
            return System.Convert.ToBoolean(sourceObject, CultureInfo.InvariantCulture);
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return System.Convert.ToBoolean(sourceObject, CultureInfo.InvariantCulture);
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // bool.Parse accepts only the words true or false, in any case, so "1" throws
            // FormatException.
            return bool.Parse(str);
        }

        /// <summary>
        /// Unwraps one level of ScriptParameterReference and then converts loosely as above. A null
        /// value yields false.
        /// </summary>
        public static bool ToBoolean(object obj)
        {
            var paramRef = obj as ScriptParameterReference;

            if (paramRef != null)
                obj = paramRef.__ScriptObject;

            return System.Convert.ToBoolean(obj);
        }

        /// <summary>
        /// Strict check: succeeds only for a boxed bool, unwrapping parameter references
        /// recursively. Strings and numbers give false with result false.
        /// </summary>
        public static bool TryConvertToBoolean(object obj, out bool result)
        {
            if (obj is bool)
            {
                result = (bool)obj;
                return true;
            }

            var paramRef = obj as ScriptParameterReference;

            if (paramRef != null)
            {
                obj = paramRef.__ScriptObject;
                return TryConvertToBoolean(obj, out result);
            }

            result = false;
            return false;
        }

        public static bool[] ConvertAll(object[] values)
        {
            // Any element that ToBoolean rejects throws and aborts the whole conversion.
            return values.Select(obj => ToBoolean(obj)).ToArray();
        }

        public override object DefaultValue
        {
            get { return false; }
        }
    }
}
