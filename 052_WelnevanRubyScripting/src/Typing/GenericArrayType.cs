/*
 * Describes an array whose elements all share one ElementType. Every operation loops over the
 * elements and delegates to that descriptor, so nested arrays recurse level by level. Framework
 * values are object[] and script values are RubyArray, and each conversion keeps length and order.
 * Text input is wrapped into a Ruby array literal and run by the interpreter. Parameter references
 * are built as one reference per element, held by a shared array reference.
 */
using System;
using System.Linq;
using System.Text;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using IronRuby.Builtins;
using Microsoft.Scripting.Hosting;

namespace Welnevan.RubyScripting.Typing
{
    public class GenericArrayType : ArrayType
    {
        public TypeDescriptor ElementType { get; private set; }

        /// <summary>
        /// Uses the protected ArrayType constructor, so every instance has the base name and object
        /// types and differs only in ElementType.
        /// </summary>
        internal GenericArrayType(TypeDescriptor elementType)
        {
        	ElementType = elementType;
        }
        
        /// <summary>
        /// Level 0 is this array itself, and each further level steps one element type down. For
        /// array(array(numeric)), level 1 is the inner array, and level 2 is passed to the numeric
        /// descriptor as level 0.
        /// </summary>
        internal override TypeDescriptor GetElementTypeAtDimensionLevel(int dimension)
        {
            if (dimension == 0)
                return this;
                
            return ElementType.GetElementTypeAtDimensionLevel(dimension - 1);
        }

        protected internal override object ScriptObjectToFrameworkObject(object scriptObject, ScriptInterpreter scriptInterpreter)
        {
            // The cast throws for anything but a RubyArray. Each element is converted by the
            // element type, so inner arrays become nested object[].
            var rubyArray = (RubyArray)scriptObject;
            object[] convertedArray = new object[rubyArray.Count];

            for (int i = 0; i < convertedArray.Length; i++)
                convertedArray[i] = ElementType.ConvertToFrameworkObject(rubyArray[i], scriptInterpreter);

            return convertedArray;
        }

        protected internal override object FrameworkObjectToScriptObject(object frameworkObject, ScriptInterpreter scriptInterpreter)
        {
            var arr = (object[])frameworkObject;

            RubyArray rubyArray = new RubyArray(arr.Length);

            for (int i = 0; i < arr.Length; i++)
                rubyArray.Add(ElementType.ConvertToScriptObject(arr[i], scriptInterpreter));

            return rubyArray;
        }

        protected internal override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
        {
            // Only spaces are trimmed, and a missing bracket is added on each side independently.
            // "1, 2" and "[1, 2" both become "return [1, 2]", and empty text becomes an empty
            // array. The result must be a RubyArray, or the cast throws.
            StringBuilder sb = new StringBuilder();
            sb.Append("return ");

            str = str.Trim(' ');

            if (str == "")
                sb.Append(" []");
            else
            {
                if (str[0] != '[')
                    sb.Append('[');

                sb.Append(str);

                if (str.Last() != ']')
                    sb.Append(']');
            }
            str = sb.ToString();

            RubyArray rubyArray = (RubyArray)scriptInterpreter.Execute(str, true);

            return ScriptObjectToFrameworkObject(rubyArray, scriptInterpreter);
        }

        protected internal override ParameterReferenceBase CreateParameterReference(ParameterInstance parameter, ParameterIndex index, ScriptInterpreter scriptInterpreter)
        {
            // The element count is read once from the current value, so the reference covers
            // exactly that many elements. Element i gets index.GetExtended(i), and nested arrays
            // extend that index again.
            int length = ((object[])parameter.GetValue(index)).Length;

            ParameterReferenceArray frameworkParamRef = new ParameterReferenceArray(parameter);
            ParameterReferenceBase[] paramRefArr = new ParameterReferenceBase[length];

            for (int i = 0; i < paramRefArr.Length; i++)
            {
                ParameterIndex elementIndex = index.GetExtended(i);

                paramRefArr[i] = ElementType.CreateParameterReference(parameter, elementIndex, scriptInterpreter);
            }

            ScriptParameterReferenceArray scriptParamRef = new ScriptParameterReferenceArray(paramRefArr);

            frameworkParamRef.ScriptParamRef = scriptParamRef;
            scriptParamRef.__FrameworkParameterReference = frameworkParamRef;

            return frameworkParamRef;
        }

        public override string ToString()
        {
            return string.Format("array({0})", ElementType);
        }

        public override bool FrameworkObjectsAreEqual(object val1, object val2)
        {
            object[] values1 = (object[])val1;
            object[] values2 = (object[])val2;

            if (values1.Length != values2.Length)
                return false;

            for (int i = 0; i < values1.Length; i++)
                if (!ElementType.FrameworkObjectsAreEqual(values1[i], values2[i]))
                    return false;

            return true;
        }

        public override int GetHashCodeOfFrameworkObject(object value)
        {
            // Only the length and the elements at 0, 1, 4, 16 and 32 feed the hash, which keeps
            // its cost fixed for long arrays. Equal arrays still hash alike. For length 3 the hash
            // is (3*31 + h0)*31 + h1, so arrays that differ only at index 2 collide.
            object[] arr = (object[])value;

            int hash = arr.Length;

            if (arr.Length > 0)
                hash = hash * 31 + ElementHash(arr[0]);
            if (arr.Length > 1)
                hash = hash * 31 + ElementHash(arr[1]);
            if (arr.Length > 4)
                hash = hash * 31 + ElementHash(arr[4]);
            if (arr.Length > 16)
                hash = hash * 31 + ElementHash(arr[16]);
            if (arr.Length > 32)
                hash = hash * 31 + ElementHash(arr[32]);

            return hash;
        }

        private int ElementHash(object element)
        {
            // Null elements hash to 0 and never reach the element type.
            return element == null ? 0 : ElementType.GetHashCodeOfFrameworkObject(element);
        }

        internal override IParameterDataInternal CreateParameterData()
        {
            return new ArrayParameterData(ElementType);
        }

        protected override string FrameworkObjectToString(object frameworkObject, ScriptInterpreter scriptInterpreter)
        {
            object[] array = (object[])frameworkObject;

            StringBuilder sb = new StringBuilder();
            // Each element is followed by "\n" and then by the line terminator that AppendLine
            // adds.
            for (int i = 0; i < array.Length; i++)
                sb.AppendLine(string.Format("{0}\n", ElementType.ConvertToString(array[i], scriptInterpreter)));

            return sb.ToString();
        }

        internal override object DuplicateValue(object value, DuplicationContext context)
        {
            object[] arr = (object[])value;
            object[] duplicate = new object[arr.Length];

            // The original-to-copy pair is stored before any element is duplicated, so the pair is
            // already in the context while the elements are copied.
            context.StoreClone(value, duplicate);

            for (int i = 0; i < arr.Length; i++)
                duplicate[i] = ElementType.DuplicateValue(arr[i], context);

            return duplicate;
        }

        internal override object EmptyValue 
        { 
            get 
            { 
                // Returns a new zero-length array on every read, so callers never share one
                // instance.
                return new object[0];
            }
        }
    }
}
