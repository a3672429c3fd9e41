using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Velranex
{
    /// <summary>
    /// A mechanical property of the machining definition of a piece article (how the article moves)
    /// as its property grid edits it: its description and the values of its kind, read from and
    /// written to the kernel's property; a change is reported.
    /// </summary>
    public abstract unsafe class HN_IPAMechanicalProperties : INotifyPropertyChanged
    {
        private readonly H_SubMechanicalProperty* m_pProperty;

        protected HN_IPAMechanicalProperties(List<string> variables, H_SubMechanicalProperty* property)
        {
            Variables = variables;
            m_pProperty = property;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public List<string> Variables { get; }

        public string Description { get => Value(); set => SetValue(value); }

        protected string Value([CallerMemberName] string field = null)
        {
            return global::Module1.Ipa_Value<string>(m_pProperty, field) ?? "";
        }

        protected void SetValue(string value, [CallerMemberName] string field = null)
        {
            global::Module1.Ipa_SetValue(m_pProperty, field, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(field));
        }
    }

    /// <summary>A rotation of the article about an axis, between two angles.</summary>
    public unsafe class HN_IPAMechanicalPropertiesRotation : HN_IPAMechanicalProperties
    {
        public HN_IPAMechanicalPropertiesRotation(List<string> variables, H_SubMechanicalProperty* property)
            : base(variables, property)
        {
        }

        public string Axis { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string MinimumAngle { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string MaximumAngle { get => Value(); set => SetValue(value); }
    }
}
