/*
 * Defines a named script parameter from an element TypeDescriptor and an array dimension, which
 * together give EffectiveType. It also holds metric and imperial default-value strings and the
 * ScriptInterpreter used for every conversion. The parsed default is computed lazily and cached,
 * and assigning either default string clears that cache. Conversion, hashing and equality are
 * delegated to the type descriptors, some to the element type and most to the effective type.
 */
using System;
using Microsoft.Scripting.Runtime;
using IronRuby.Runtime;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.ParameterManagement
{
    /// <summary>
    /// Wraps any failure from parsing a default string and names the parameter it belongs to.
    /// </summary>
    public class DefaultValueParsingException : Exception
    {
        public DefaultValueParsingException(ParameterDefinition definition, Exception innerException)
            : base(string.Format("Error parsing default value for parameter <{0}>!", definition.ParameterName), innerException) { }
    }

    public class ParameterDefinition
    {
        public string ParameterName { get; set; }
        public string Description { get; set; }

        public ScriptInterpreter ScriptInterpreter { get; private set; }

        public TypeDescriptor EffectiveType { get; private set; }

        string _metricDefaultValueString, _imperialDefaultValueString;

        public string MetricDefaultValueString
        {
            get { return _metricDefaultValueString; }
            // Clearing the cache makes the next GetDefaultValueObject parse the new string.
            set { _metricDefaultValueString = value; _defaultValueObject = null; }
        }

        public string ImperialDefaultValueString
        {
            get { return _imperialDefaultValueString; }
            set { _imperialDefaultValueString = value; _defaultValueObject = null; }
        }

        public ParameterDefinition(string name, TypeDescriptor elementType, int arrayDimension,
            string metricDefaultValueString, string imperialDefaultValueString, 
            string description, ScriptInterpreter scriptInterpreter)
        {
            // The check runs before any property is assigned, so a rejected descriptor leaves
            // nothing half set.
            if (!elementType.CanBeParameter)
            {
                throw new ArgumentException("This TypeDescriptor can not be used for ParameterDefinition-s (CanBeParameter = false", "typeDescriptor");
            }
            this.ScriptInterpreter = scriptInterpreter;
            ParameterName = name;
            // ArrayDimension is set before ElementType, so its UpdateEffectiveType call runs with
            // a null element. EffectiveType is only complete after ElementType is assigned.
            ArrayDimension = arrayDimension;
            MetricDefaultValueString = metricDefaultValueString;
            ImperialDefaultValueString = imperialDefaultValueString;
            Description = description;
            ElementType = elementType;
        }

        TypeDescriptor _elementType;
        public TypeDescriptor ElementType
        {
            get { return _elementType; }
            set { _elementType = value; UpdateEffectiveType(); }
        }

        int _arrayDimension;
        public int ArrayDimension
        {
            get { return _arrayDimension; }
            set { _arrayDimension = value; UpdateEffectiveType(); }
        }

        /// <summary>
        /// Wraps the element type once per dimension. Dimension 2 of X gives
        /// GenericArrayType(GenericArrayType(X)), while 0 or a negative value leaves X itself.
        /// </summary>
        void UpdateEffectiveType()
        {
            var eff = _elementType;
            for (int i = 0; i < ArrayDimension; i++)
                eff = new GenericArrayType(eff);
            EffectiveType = eff;
        }

        object _defaultValueObject;

        /// <summary>
        /// The metric string is used when the interpreter is Metric or the imperial string is null
        /// or empty; otherwise the imperial string is used. Both are parsed through EffectiveType.
        /// Only a non-null result is cached, so a null result is parsed again on every call.
        /// Callers receive DuplicateMe's result rather than the cached object.
        /// </summary>
        public object GetDefaultValueObject()
        {
            if (_defaultValueObject == null)
            {
                try
                {
                    // Requires ScriptInterpreter to be non-null.
                    if (ScriptInterpreter.MeasurementSystem == MeasurementSystem.Metric || string.IsNullOrEmpty(ImperialDefaultValueString))
                        _defaultValueObject = ConvertToFrameworkObject(MetricDefaultValueString);
                    else
                        _defaultValueObject = ConvertToFrameworkObject(ImperialDefaultValueString);
                }
                catch (Exception ex)
                {
                    throw new DefaultValueParsingException(this, ex);
                }
            }
            return _defaultValueObject.DuplicateMe<object>(null);
        }

        public object ConvertToScriptObject(object sourceObject)
        {
            return EffectiveType.ConvertToScriptObject(sourceObject, ScriptInterpreter);
        }

        /// <summary>
        /// The Element variants convert a single element with ElementType, while the unprefixed
        /// variants use the full EffectiveType including array nesting.
        /// </summary>
        public object ConvertElementToFrameworkObject(object sourceObject)
        {
            return ElementType.ConvertToFrameworkObject(sourceObject, ScriptInterpreter);
        }

        public string ConvertElementToString(object sourceObject)
        {
            return ElementType.ConvertToString(sourceObject,ScriptInterpreter);
        }

        public object ConvertToFrameworkObject(object sourceObject)
        {
            return EffectiveType.ConvertToFrameworkObject(sourceObject, ScriptInterpreter);
        }

        public virtual string ConvertToString(object sourceObject)
        {
            return EffectiveType.ConvertToString(sourceObject, ScriptInterpreter);
        }

        /// <summary>
        /// Only the metric default is shown.
        /// </summary>
        public override string ToString()
        {
            return string.Format("name: {0}, type: {1}, dim: {2}, default value: {3}",
                ParameterName, ElementType, ArrayDimension, MetricDefaultValueString);
        }

        /// <summary>
        /// This is an overload that takes a value, not an override of object.GetHashCode. It pairs
        /// with ValuesEqual, so equal values hash alike under EffectiveType.
        /// </summary>
        public int GetHashCode(object value)
        {
            return EffectiveType.GetHashCodeOfFrameworkObject(value);
        }

        public bool ValuesEqual(object val1, object val2)
        {
            return EffectiveType.FrameworkObjectsAreEqual(val1, val2);
        }
        /// <summary>
        /// Compares the outer lengths first, then each inner array element by element through
        /// ElementType.
        /// </summary>
        bool EqualNestedArrays(object[][] arr1, object[][] arr2)
        {
            if (arr1.Length != arr2.Length)
                return false;
            for (int i = 0; i < arr1.Length; i++)
                if (!EqualArrays(arr1[i], arr2[i]))
                    return false;
            return true;
        }

        bool EqualArrays(object[] arr1, object[] arr2)
        {
            if (arr1.Length != arr2.Length)
                return false;
            for (int i = 0; i < arr1.Length; i++)
                if (!ElementType.FrameworkObjectsAreEqual(arr1[i], arr2[i]))
                    return false;
            return true;
        }

        internal ParameterReferenceBase CreateParameterReference(ParameterInstance parameter)
        {
            // The reference is created with ParameterIndex.Simple through EffectiveType.
            return EffectiveType.CreateParameterReference(parameter, ParameterIndex.Simple, ScriptInterpreter);

        }
        public ParameterDefinition Clone()
        {
            // Cloning goes through the constructor, so CanBeParameter is checked again and the
            // cached default is not carried over. ElementType and ScriptInterpreter are shared by
            // reference.
            return new ParameterDefinition(this.ParameterName, this.ElementType, this.ArrayDimension, this.MetricDefaultValueString, this.ImperialDefaultValueString, this.Description, this.ScriptInterpreter);
        }
    }
}
