/*
 * Describes the integer script type, coercing values to int and unwrapping parameter references.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling.Utils;

namespace Welnevan.RubyScripting.Typing
{
    public class IntegerType : PrimitiveTypeDescriptor
    {
        public static readonly IntegerType Instance = new IntegerType();

        private IntegerType()
            : base("integer", "Integer", typeof(int))
        {
        }

        protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            // Convert.ToInt32 rounds doubles to the nearest even number on ties (2.5 gives 2, 3.5
            // gives 4). It throws OverflowException outside the int range.
            return Convert.ToInt32(sourceObject);
        }

        protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
        {
            return Convert.ToInt32(sourceObject);
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // Accepts only integer text, so "4.0" throws FormatException.
            return int.Parse(str);
        }

        /// <summary>
        /// Only a boxed int counts, either directly or behind one ScriptParameterReference. A long
        /// or a double does not.
        /// </summary>
        public static bool IsInstanceOrParamRef(object obj)
        {
            if (obj is int)
                return true;

            var paramRef = obj as ScriptParameterReference;

            if (paramRef == null)
                return false;

            return paramRef.__ScriptObject is int;
        }

        /// <summary>
        /// Unwraps one level of ScriptParameterReference before converting, so a reference holding
        /// 3.0 yields 3.
        /// </summary>
        public static int ToInt32(object obj)
        {
            var paramRef = obj as ScriptParameterReference;

            if (paramRef != null)
                obj = paramRef.__ScriptObject;

            return Convert.ToInt32(obj);
        }

        public override object DefaultValue
        {
            get { return 0; }
        }
    }
}
