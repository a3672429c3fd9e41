using System.Windows.Forms;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The parameters area of the edge, node and infill tabs: the values of the selected element,
    /// one name and value per row, filled again by UpdateControl.
    /// </summary>
    public abstract class ParameterControl : UserControl
    {
        protected readonly MainForm mainForm;
        protected readonly ListView lv_parameters = new ListView();

        protected ParameterControl(MainForm mainForm)
        {
            this.mainForm = mainForm;
            lv_parameters.Dock = DockStyle.Fill;
            lv_parameters.View = View.Details;
            lv_parameters.HeaderStyle = ColumnHeaderStyle.None;
            lv_parameters.Columns.Add("", 120);
            lv_parameters.Columns.Add("", 160);
            Controls.Add(lv_parameters);
        }

        /// <summary>
        /// Empties the area, before a framework is shown.
        /// </summary>
        public void InitDialog()
        {
            lv_parameters.Items.Clear();
        }

        /// <summary>
        /// Shows the values of the selected element again.
        /// </summary>
        public void UpdateControl()
        {
            lv_parameters.BeginUpdate();
            lv_parameters.Items.Clear();
            FillParameters();
            lv_parameters.EndUpdate();
        }

        protected abstract void FillParameters();

        protected void AddParameter(string name, string value)
        {
            lv_parameters.Items.Add(new ListViewItem(new[] { name, value }));
        }
    }
}
