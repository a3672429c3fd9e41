using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Velranex
{
    /// <summary>
    /// A treatment of the machining definition of a piece article as its property grid edits it:
    /// its name, description and position, and the values of its kind. Each value is read from and
    /// written to the kernel's treatment, and a change is reported. The values are expressions,
    /// which may name the definition's variables.
    /// </summary>
    public abstract unsafe class HN_IPATreatmentProperties : INotifyPropertyChanged
    {
        private readonly H_SubTreatment* m_pTreatment;

        protected HN_IPATreatmentProperties(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
        {
            Variables = variables;
            ChoiceLists = choiceLists;
            m_pTreatment = treatment;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public List<string> Variables { get; }

        [Browsable(false)]
        public List<string> ChoiceLists { get; }

        public string Name { get => Value(); set => SetValue(value); }

        public string Description { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string PositionX { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string PositionY { get => Value(); set => SetValue(value); }

        protected string Value([CallerMemberName] string field = null)
        {
            return global::Module1.Ipa_Value<string>(m_pTreatment, field) ?? "";
        }

        protected void SetValue(string value, [CallerMemberName] string field = null)
        {
            global::Module1.Ipa_SetValue(m_pTreatment, field, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(field));
        }
    }

    public unsafe class HN_IPATreatmentProperties_Drilling : HN_IPATreatmentProperties
    {
        public HN_IPATreatmentProperties_Drilling(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
            : base(variables, treatment, choiceLists)
        {
        }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Diameter { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Depth { get => Value(); set => SetValue(value); }
    }

    /// <summary>A slotted hole.</summary>
    public unsafe class HN_IPATreatmentProperties_Slot : HN_IPATreatmentProperties
    {
        public HN_IPATreatmentProperties_Slot(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
            : base(variables, treatment, choiceLists)
        {
        }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Length { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Width { get => Value(); set => SetValue(value); }
    }

    public unsafe class HN_IPATreatmentProperties_RectangularSlot : HN_IPATreatmentProperties
    {
        public HN_IPATreatmentProperties_RectangularSlot(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
            : base(variables, treatment, choiceLists)
        {
        }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Length { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Width { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Depth { get => Value(); set => SetValue(value); }
    }

    /// <summary>The mark of a connection: the connector placed there.</summary>
    public unsafe class HN_IPATreatmentProperties_ConnectorMask : HN_IPATreatmentProperties
    {
        public HN_IPATreatmentProperties_ConnectorMask(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
            : base(variables, treatment, choiceLists)
        {
        }

        public string Connector { get => Value(); set => SetValue(value); }
    }

    /// <summary>An action of the machine, with its value taken from a choice list of the permanent data.</summary>
    public unsafe class HN_IPATreatmentProperties_Action : HN_IPATreatmentProperties
    {
        public HN_IPATreatmentProperties_Action(List<string> variables, H_SubTreatment* treatment, List<string> choiceLists)
            : base(variables, treatment, choiceLists)
        {
        }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string ChoiceList { get => Value(); set => SetValue(value); }

        [TypeConverter(typeof(HN_IPAExpressionConverter))]
        public string Action { get => Value(); set => SetValue(value); }
    }

    /// <summary>
    /// Offers the variables of the machining definition for an expression (the choice lists for a
    /// choice list); any other text may be typed.
    /// </summary>
    public class HN_IPAExpressionConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> values = context?.Instance is HN_IPATreatmentProperties treatment
                ? context.PropertyDescriptor?.Name == "ChoiceList" ? treatment.ChoiceLists : treatment.Variables
                : (context?.Instance as HN_IPAMechanicalProperties)?.Variables;
            return new StandardValuesCollection(values ?? new List<string>());
        }
    }
}
