using System;

namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Marks a property that report templates can show, with a translation id and a fallback label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ContextProperty : Attribute
    {
        private int _translateId;
        private string _defaultLabel;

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
    /// Marks a class that report templates can show, with a translation id and a fallback label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextClass : Attribute
    {
        private int _translateId;
        private string _defaultLabel;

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
}
