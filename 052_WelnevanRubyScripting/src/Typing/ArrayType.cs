/*
 * Describes the untyped Ruby array type. It installs Ruby helpers that let plain arrays and
 * parameter-reference arrays be used the same way, and offers static helpers that turn either form
 * into a RubyArray. Value conversions are refused here; they are left to GenericArrayType, which
 * knows the element type and derives from this class.
 */
using System;
using Welnevan.RubyScripting.Typing;
using Microsoft.Scripting;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting;
using Microsoft.Scripting.Hosting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling.Utils;

namespace Welnevan.RubyScripting.Typing
{
	public class ArrayType : TypeDescriptor
	{
        /// <summary>
        /// Shared descriptor for arrays with no element type. The constructor is protected, so only
        /// subclasses such as GenericArrayType create further instances.
        /// </summary>
        public static readonly ArrayType Instance = new ArrayType();

        /// <summary>
        /// Format applied to a script expression to reach its underlying value. It works for plain
        /// arrays and for reference arrays alike, because the Ruby definitions give both a
        /// __ScriptObject method.
        /// </summary>
        protected override string ValueExtractorFuncion { get { return "{0}.__ScriptObject"; } }

        public override bool ThrowDebugErrorWhenMissing { get { return true; } }

        protected ArrayType()
            : base("array", null, false, false, typeof(object[]), typeof(RubyArray))
        {
        }

        protected override string CreateRubyDefinitions()
        {
            // Braces are doubled because the text goes through string.Format, and {0} becomes the
            // Ruby name of the reference-array class. Plain Array gets a __ScriptObject that
            // returns itself. The reference-array class gets inspect, << and the two change
            // queries, which rely on setval, __Changed and changetype from that class.
            // changed_with_priority? is true only when the value changed and changetype is 'user'
            // or 'locked'.
            return string.Format(@"
Array.module_eval {{
    def __ScriptObject
        self
    end
}}

{0}.module_eval {{
    def inspect
        __ScriptObject.inspect
    end

    def <<(val)
        setval(val)
    end

    def changed?
        __Changed
    end

    def changed_with_priority?
        return __Changed && (changetype == 'user' || changetype == 'locked')
    end
}}
", ScriptParameterReferenceArray.FullRubyName);
        }

        protected internal override object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter)
        {
            // Without an element type no conversion is possible, so all three conversion paths
            // here throw.
            throw new Exception("Use GenericArrayType please!");
        }

        protected internal override object FrameworkObjectToScriptObject(object frameworkObject, ScriptInterpreter scriptInterpreter)
        {
            throw new Exception("Use GenericArrayType please!");
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            throw new Exception("Use GenericArrayType please!");
        }

        /// <summary>
        /// A RubyArray is returned as is. A ScriptParameterReferenceArray is unwrapped through
        /// __ScriptObject, which the cast requires to be a RubyArray. Any other input gives false
        /// with result null.
        /// </summary>
        public static bool TryConvertToRubyArray(object obj, out RubyArray result)
        {
            result = obj as RubyArray;

            if (result != null)
                return true;

            var scriptParameterReferenceArray = obj as ScriptParameterReferenceArray;

            if (scriptParameterReferenceArray != null)
            {
                result = (RubyArray)scriptParameterReferenceArray.__ScriptObject;
                return true;
            }

            return false;
        }

        public static RubyArray ConvertToRubyArray(object obj)
        {
            RubyArray result;
            if (!TryConvertToRubyArray(obj, out result))
                throw new ConversionFailedException(obj, Instance);

            return result;
        }

        public static RubyArray[] ConvertAllToRubyArray(params object[] stuff)
        {
            // Fails as a whole: if any argument cannot be converted, the method returns null
            // rather than a partly filled array. No arguments give an empty array.
            RubyArray[] array = new RubyArray[stuff.Length];

            for (int i = 0; i < stuff.Length; i++)
            {
                if (!TryConvertToRubyArray(stuff[i], out array[i]))
                    return null;
            }

            return array;
        }

        public override object DefaultValue
        {
            get { return null; }
        }
    }
}
