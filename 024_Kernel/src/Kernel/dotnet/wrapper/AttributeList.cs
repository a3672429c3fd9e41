/*
 * Two attributes tag wrapper properties and classes with a numeric translation ID and a default
 * label, and reflection code reads them back through each attribute's static CreateFrom.
 */
using System;
using System.Reflection;

namespace Kernel.dotnet
{
    /// <summary>
    /// AllowMultiple is left at false, so a property carries at most one ContextProperty and the
    /// cast in CreateFrom has a single candidate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ContextProperty : Attribute
    {
        private int _translateId;
        private string _defaultLabel;

        /// <summary>
        /// The attribute on the property, or null when it has none.
        /// </summary>
        public static ContextProperty CreateFrom(PropertyInfo property)
        {
            return (ContextProperty)GetCustomAttribute(property, typeof(ContextProperty));
        }

        /// <summary>
        /// Set through named arguments where the attribute is applied, for example TranslateID =
        /// 20; when it is not set it stays 0.
        /// </summary>
        public int TranslateID
        {
            get
            {
                return _translateId;
            }
            set
            {
                _translateId = value;
            }
        }

        public string DefaultLabel
        {
            get
            {
                return _defaultLabel;
            }
            set
            {
                _defaultLabel = value;
            }
        }
    }

    /// <summary>
    /// Inherited defaults to true and GetCustomAttribute searches base types by default, so a class
    /// without its own ContextClass reports the one on its nearest base class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextClass : Attribute
    {
        private int _translateId;
        private string _defaultLabel;

        /// <summary>
        /// The attribute on the class, or null when it has none.
        /// </summary>
        public static ContextClass CreateFrom(Type type)
        {
            return (ContextClass)GetCustomAttribute(type, typeof(ContextClass));
        }

        public int TranslateID
        {
            get
            {
                return _translateId;
            }
            set
            {
                _translateId = value;
            }
        }

        /// <summary>
        /// A label that is never set stays null; nothing here supplies a fallback.
        /// </summary>
        public string DefaultLabel
        {
            get
            {
                return _defaultLabel;
            }
            set
            {
                _defaultLabel = value;
            }
        }
    }
}
