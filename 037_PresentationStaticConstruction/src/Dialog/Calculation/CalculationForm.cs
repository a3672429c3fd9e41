/*
 * Base for calculation option panels. Subclasses override the two model-transfer methods, which do
 * nothing here, and route control events to ValueChanged, which raises changed.
 */
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
	public class CalculationForm : UserControl
	{
		public delegate void CalculationChanged();
		
		public event CalculationChanged changed;
		public virtual void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{}

		public virtual void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
		{}

		protected void ValueChanged(object sender, System.EventArgs e)
		{
			// Null when nothing has subscribed.
			if (changed != null)
				changed();
		}
	}
}
