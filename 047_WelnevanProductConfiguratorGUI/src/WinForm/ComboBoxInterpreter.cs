/*
 * Creates a drop-down-list combo box filled from a value list component. It preselects the item
 * matching the current parameter value and, on each selection change, writes the selected item's
 * value back and updates the product.
 */
using System.Linq;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using ComboBox = System.Windows.Forms.ComboBox;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ComboBoxInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var combobox = component as ComboBox;
            var vlcomponent = guiObject as ValueListComponentBase;
            // The list is materialised once, so binding, display and lookup all use the same item
            // instances.
            var values = vlcomponent.GetValueList().ToList();

            var bs = new BindingSource();
            bs.DataSource = values;
            combobox.DataBindings.Add(new Binding("SelectedValue", bs, "Value", true));
            // A fresh BindingContext gives this control its own currency manager for the binding
            // source, set before the data source is assigned.
            combobox.BindingContext = new BindingContext();

            combobox.DataSource = bs.DataSource;
            combobox.DisplayMember = "DisplayName";
            combobox.ValueMember = "Value";
            // Matching compares each item value's string form with the parameter value, ignoring
            // case, so an item value 10 matches a parameter "10".
            combobox.SelectedItem = values.Find(e => e.Value.ToString().Equals(vlcomponent.ParameterValue, System.StringComparison.InvariantCultureIgnoreCase));

            // Attached after the preselection, so setting SelectedItem above does not write back.
            combobox.SelectedIndexChanged += (s, e) => ChangeParameterAndUpdate(vlcomponent, GetParameterValue(s), productGuiManager);
        }

        /// <summary>
        /// Reads the value of the selected ValueList item.
        /// </summary>
        private object GetParameterValue(object sender)
        {
            return ((sender as ComboBox).SelectedItem as RubyScripting.Utils.ValueList.Item).Value;
        }
    }
}
