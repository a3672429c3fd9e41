/*
 * Abstract base for calculation panels: subclasses copy deflection limits between their controls
 * and a StaticConstruction model through UpdateFromModel and UpdateToModel, and hook control
 * change events to ValueChanged, which raises OnValueChanged unless DisableOnValueChanged is set.
 */
using System.Windows.Forms;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
    using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

    public abstract class CalculationForm : UserControl
    {
        public delegate void CalculationFormChange();

        public event CalculationFormChange OnValueChanged;
        protected bool DisableOnValueChanged;

        protected CalculationForm()
        {
            
        }

        protected void ValueChanged(object sender, System.EventArgs e)
        {
            if (!this.DisableOnValueChanged)
            {
                this.OnValueChanged?.Invoke();
            }
        }

        public abstract void UpdateFromModel(StaticConstruction model);
        public abstract void UpdateToModel(StaticConstruction model);
    }
}
