/*
 * A two-column control pairs a cost type code with its edit value. The code box takes 60% of the
 * width and accepts at most three typed characters. The edit box takes the remaining 40%. BindData
 * ties both boxes two-way to the Text and Edit properties of one IHN_CostType. AllowEditValue
 * turns the edit box on and off.
 */
using System.Windows.Forms;
using EvnoroComponents;
using HDialogsDataModels;

namespace HDialogs.CommonControls
{
    /// <summary>
    /// A calculation variable of the price: its cost type code, and beside it the edit value, which
    /// can be changed only while AllowEditValue is set.
    /// </summary>
    public class Dlg_WU_CostType : UserControl
    {
        private readonly TableLayoutPanel tlMain;
        private readonly VelranexTextBox tbText;
        private readonly VelranexTextBox tbEdit;
        /// <summary>
        /// Starts true to match the edit box, which is enabled when created; the setter keeps the
        /// flag and the box in step.
        /// </summary>
        private bool _allowEditValue = true;

        public Dlg_WU_CostType()
        {
            tlMain = new TableLayoutPanel();
            tbText = new VelranexTextBox();
            tbEdit = new VelranexTextBox();
            // Layout stays suspended while the grid and its boxes are configured.
            // ResumeLayout(false) at the end lifts the suspension without forcing an immediate
            // layout pass.
            tlMain.SuspendLayout();
            SuspendLayout();
            tlMain.ColumnCount = 2;
            tlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            tlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tlMain.RowCount = 1;
            tlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlMain.Controls.Add(tbText, 0, 0);
            tlMain.Controls.Add(tbEdit, 1, 0);
            tlMain.Dock = DockStyle.Fill;
            tlMain.Margin = new Padding(0);
            tlMain.Name = "tlMain";
            tbText.Dock = DockStyle.Fill;
            // Limits typing in the code box to three characters; the edit box has no such limit.
            tbText.MaxLength = 3;
            tbText.Name = "tbText";
            tbEdit.Dock = DockStyle.Fill;
            tbEdit.Name = "tbEdit";
            Controls.Add(tlMain);
            Name = "Dlg_WU_CostType";
            Size = new System.Drawing.Size(95, 31);
            tlMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        public bool AllowEditValue
        {
            get { return _allowEditValue; }
            set
            {
                _allowEditValue = value;
                // Only the edit box is switched; the code box stays editable whatever the value.
                tbEdit.Enabled = value;
            }
        }

        /// <summary>
        /// Call once per control: each call adds the bindings again.
        /// </summary>
        public void BindData(IHN_CostType costType)
        {
            // OnPropertyChanged pushes every text change to the cost type at once instead of
            // waiting for validation. The edit box binding below works the same way.
            tbText.DataBindings.Add("Text", costType, nameof(IHN_CostType.Text), true, DataSourceUpdateMode.OnPropertyChanged);
            tbEdit.DataBindings.Add("Text", costType, nameof(IHN_CostType.Edit), true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
