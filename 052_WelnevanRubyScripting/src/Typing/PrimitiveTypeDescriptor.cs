/*
 * Base class for the scalar types. One CLR type stands for both framework and script values, so
 * both conversions here pass the value through unchanged, and subclasses add any coercion in their
 * own overrides.
 */
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.RubyScripting.Typing
{
	public abstract class PrimitiveTypeDescriptor : TypeDescriptor
	{
        public PrimitiveTypeDescriptor(string typeName, string rubyClass, System.Type mainObjectType)
            : base(typeName, rubyClass, true, true, mainObjectType, mainObjectType)
        {
        }

        protected internal override object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter)
        {
            return scriptObject;
        }

        protected internal override object FrameworkObjectToScriptObject(object frameworkObject, ScriptInterpreter scriptInterpreter)
        {
            return frameworkObject;
        }
    }
}
