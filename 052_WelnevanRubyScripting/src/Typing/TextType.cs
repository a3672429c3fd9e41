/*
 * Describes the text script type. The framework side uses CLR strings, while IronRuby strings and
 * symbols are also accepted as script values, and any value is turned into text using the
 * invariant culture.
 */
using System.Globalization;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;

namespace Welnevan.RubyScripting.Typing
{
	public class TextType : PrimitiveTypeDescriptor
	{
        public static readonly TextType Instance = new TextType();

        private TextType()
            : base("text", "String", typeof(string))
        {
        }

        public override bool IsScriptObjectType(System.Type type)
        {
            // MutableString and RubySymbol are IronRuby's string and symbol types, so Ruby strings
            // and symbols count as text without being converted first.
            return type == typeof(string) || type == typeof(MutableString) || type == typeof(RubySymbol);
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return ConvertToCultureInvariantString(sourceObject);
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return ConvertToCultureInvariantString(sourceObject);
        }

        /// <summary>
        /// IFormattable values use the invariant culture, so 1.5 gives "1.5" in every locale. Other
        /// objects use ToString, and null throws NullReferenceException.
        /// </summary>
        public static string ConvertToCultureInvariantString(object sourceObject)
        {
            var formattable = sourceObject as System.IFormattable;

            if (formattable != null)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            else
                return sourceObject.ToString();
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            return str;
        }

        protected internal override object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter)
        {
            // ToString turns a MutableString or RubySymbol into a plain CLR string.
            return scriptObject.ToString();
        }

        /// <summary>
        /// Unlike the similar checks on the other types, this is an instance method. It unwraps
        /// only one level of ScriptParameterReference.
        /// </summary>
        public bool IsStringOrParamRef(object obj)
        {
            if (obj.IsString())
                return true;

            var paramRef = obj as ScriptParameterReference;
            return paramRef != null && paramRef.__ScriptObject.IsString();
        }

        public override object DefaultValue
        {
            get { return ""; }
        }
    }
}
