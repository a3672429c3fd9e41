using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator.ContextTree
{
    /// <summary>
    /// A parameter as the parameters tree shows and edits it: its name, its label in the language
    /// shown, its protection (a protected parameter keeps the report's value; a protected yes/no
    /// parameter protects the parameters under it) and its value.
    /// </summary>
    public interface IParameterElement
    {
        string ParameterName { get; set; }
        string TranslatedName { get; set; }
        Dictionary<eLanguageCode, string> Translations { get; }
        bool IsTranslated { get; }
        bool MissingTranslation { get; set; }
        bool IsProtected { get; set; }
        bool IsCut { get; set; }
        ParameterElementBoolean Parent { get; set; }
        Parameter.eParameterType GetParameterType();
        void SetViewerModeAndLanguage(eDisplayMode displayMode, eLanguageCode language);
        void OverrideValue(Parameter parameter, bool applyProtection, bool isBasedValue);
        Parameter GenerateModel();
        ParameterElementBoolean IsProtectedByParent();
        IParameterElement IsElementProtectedByChild();
    }

    public class ParameterElement : IParameterElement, INotifyPropertyChanged
    {
        private string _name;
        private string _translatedName;
        private bool _isProtected;
        private bool _isCut;
        private bool _missingTranslation;
        private eLanguageCode _language;

        public event PropertyChangedEventHandler PropertyChanged;

        protected Parameter.eParameterType Type { get; }
        public Dictionary<eLanguageCode, string> Translations { get; } = new Dictionary<eLanguageCode, string>();
        public ParameterElementBoolean Parent { get; set; }
        public eDisplayMode DisplayMode { get; private set; }
        public string Value { get; set; }

        public ParameterElement(string name, Parameter.eParameterType type)
        {
            _name = name;
            _translatedName = name;
            Type = type;
        }

        protected void Changed(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public string ParameterName
        {
            get { return _name; }
            set { _name = value; Changed(nameof(ParameterName)); }
        }

        public string TranslatedName
        {
            get { return _translatedName; }
            set { _translatedName = value; Changed(nameof(TranslatedName)); }
        }

        public bool IsTranslated
        {
            get { return Translations.ContainsKey(_language); }
        }

        public bool MissingTranslation
        {
            get { return _missingTranslation; }
            set { _missingTranslation = value; Changed(nameof(MissingTranslation)); }
        }

        public bool IsProtected
        {
            get { return _isProtected; }
            set { _isProtected = value; Changed(nameof(IsProtected)); }
        }

        public bool IsCut
        {
            get { return _isCut; }
            set { _isCut = value; Changed(nameof(IsCut)); }
        }

        public Parameter.eParameterType GetParameterType()
        {
            return Type;
        }

        /// <summary>
        /// Shows the label of the language, the name when it has none.
        /// </summary>
        public virtual void SetViewerModeAndLanguage(eDisplayMode displayMode, eLanguageCode language)
        {
            DisplayMode = displayMode;
            _language = language;
            string label;
            TranslatedName = Translations.TryGetValue(language, out label) ? label : ParameterName;
            MissingTranslation = !Translations.ContainsKey(language);
        }

        /// <summary>
        /// Takes the value of a saved parameter; a protected element keeps its own unless the
        /// protection is not applied, and with applyProtection the saved protection is taken too.
        /// </summary>
        public virtual void OverrideValue(Parameter parameter, bool applyProtection, bool isBasedValue)
        {
            if (IsProtected && !applyProtection)
                return;
            Value = parameter.Value;
            if (applyProtection)
                IsProtected = parameter.IsProtected;
            Changed(nameof(Value));
        }

        public virtual Parameter GenerateModel()
        {
            Parameter model = new Parameter(ParameterName, Type)
            {
                ParentName = Parent?.ParameterName,
                Value = Value,
                IsProtected = IsProtected
            };
            foreach (KeyValuePair<eLanguageCode, string> translation in Translations)
                model.Translations[translation.Key] = translation.Value;
            return model;
        }

        /// <summary>
        /// The nearest yes/no parameter above that is protected, or null.
        /// </summary>
        public ParameterElementBoolean IsProtectedByParent()
        {
            for (ParameterElementBoolean parent = Parent; parent != null; parent = parent.Parent)
                if (parent.IsProtected)
                    return parent;
            return null;
        }

        /// <summary>
        /// This element when it is protected, else the first protected element under it, or null.
        /// </summary>
        public virtual IParameterElement IsElementProtectedByChild()
        {
            return IsProtected ? this : null;
        }
    }

    /// <summary>
    /// A yes/no parameter; the parameters under it apply when it is yes.
    /// </summary>
    public class ParameterElementBoolean : ParameterElement
    {
        public ObservableCollection<IParameterElement> Items { get; } = new ObservableCollection<IParameterElement>();

        public ParameterElementBoolean(string name, Parameter.eParameterType type) : base(name, type)
        {
        }

        public void SetChildrenProtection(bool isProtected)
        {
            foreach (IParameterElement child in Items)
            {
                child.IsProtected = isProtected;
                (child as ParameterElementBoolean)?.SetChildrenProtection(isProtected);
            }
        }

        public override Parameter GenerateModel()
        {
            Parameter model = base.GenerateModel();
            model.ChildrenParametersNames = Items.Select(i => i.ParameterName).ToList();
            return model;
        }

        public override IParameterElement IsElementProtectedByChild()
        {
            return base.IsElementProtectedByChild() ?? Items.Select(i => i.IsElementProtectedByChild()).FirstOrDefault(i => i != null);
        }
    }

    /// <summary>
    /// A title the parameters under it are shown beneath.
    /// </summary>
    public class ParameterElementGroup : ParameterElementBoolean
    {
        public ParameterElementGroup(string name) : base(name, Parameter.eParameterType.eptGroup)
        {
        }
    }

    /// <summary>
    /// A parameter whose value is the id of a permanent data object (a choice).
    /// </summary>
    public class ParameterElementChoice : ParameterElement
    {
        public ParameterElementChoice(string name) : base(name, Parameter.eParameterType.eptChoice)
        {
        }

        public void SetChoice(string code, int index, eLanguageCode language, eDisplayMode displayMode)
        {
            Value = code;
            Changed(nameof(Value));
        }
    }

    /// <summary>
    /// A parameter whose value is an image (its encoded bytes; null for none).
    /// </summary>
    public class ParameterElementImage : ParameterElement
    {
        private byte[] _image;

        public ParameterElementImage(string name) : base(name, Parameter.eParameterType.eptImage)
        {
        }

        public new byte[] Value
        {
            get { return _image; }
            set { _image = value; Changed(nameof(Value)); }
        }

        public override void OverrideValue(Parameter parameter, bool applyProtection, bool isBasedValue)
        {
            base.OverrideValue(parameter, applyProtection, isBasedValue);
            if (!IsProtected || applyProtection)
                Value = parameter.Image;
        }

        public override Parameter GenerateModel()
        {
            Parameter model = base.GenerateModel();
            model.Image = _image;
            return model;
        }
    }

    public static class ParameterElementFactory
    {
        public static IParameterElement CreateFrom(string name, Parameter.eParameterType type)
        {
            switch (type)
            {
                case Parameter.eParameterType.eptBoolean:
                    return new ParameterElementBoolean(name, type);
                case Parameter.eParameterType.eptGroup:
                    return new ParameterElementGroup(name);
                case Parameter.eParameterType.eptChoice:
                    return new ParameterElementChoice(name);
                case Parameter.eParameterType.eptImage:
                    return new ParameterElementImage(name);
                default:
                    return new ParameterElement(name, type);
            }
        }

        /// <summary>
        /// The element of a parameter, with its value, protection and labels.
        /// </summary>
        public static IParameterElement CreateFrom(Parameter parameter)
        {
            IParameterElement element = CreateFrom(parameter.Name, parameter.Type);
            foreach (KeyValuePair<eLanguageCode, string> translation in parameter.Translations)
                element.Translations[translation.Key] = translation.Value;
            element.OverrideValue(parameter, true, true);
            return element;
        }
    }
}
