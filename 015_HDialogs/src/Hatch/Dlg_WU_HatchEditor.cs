/*
 * A user control for a hatch pattern's code, description and pattern, laid out as three label and
 * text box rows. BindData ties the boxes to a model, and every keystroke writes back to it.
 * ReleaseData drops those ties, and it must run before another model is bound. The code box stays
 * disabled until SetEditableDbId(true) is called.
 */
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.Hatch
{
    /// <summary>
    /// Defines a hatch pattern: its database code (editable only for a new pattern), description
    /// and pattern.
    /// </summary>
    public class Dlg_WU_HatchEditor : UserControl
    {
        private readonly TableLayoutPanel tlMain;
        private readonly TextBox tbCode;
        private readonly TextBox tbDescription;
        private readonly TextBox tbPattern;

        /// <summary>
        /// The first column sizes to its labels, and the second takes the rest of the width (100
        /// percent).
        /// </summary>
        public Dlg_WU_HatchEditor()
        {
            tlMain = new TableLayoutPanel { ColumnCount = 2, RowCount = 3, Dock = DockStyle.Fill, Name = "tlMain" };
            tlMain.ColumnStyles.Add(new ColumnStyle());
            tlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // Disabled by default, so an existing pattern's code cannot be edited unless
            // SetEditableDbId enables it.
            tbCode = new TextBox { Dock = DockStyle.Fill, Name = "tbCode", Enabled = false };
            tbDescription = new TextBox { Dock = DockStyle.Fill, Name = "tbDescription" };
            tbPattern = new TextBox { Dock = DockStyle.Fill, Name = "tbPattern" };
            tlMain.Controls.Add(new Label { Text = "_Code:", AutoSize = true }, 0, 0);
            tlMain.Controls.Add(tbCode, 1, 0);
            tlMain.Controls.Add(new Label { Text = "_Description:", AutoSize = true }, 0, 1);
            tlMain.Controls.Add(tbDescription, 1, 1);
            tlMain.Controls.Add(new Label { Text = "_Pattern:", AutoSize = true }, 0, 2);
            tlMain.Controls.Add(tbPattern, 1, 2);
            Controls.Add(tlMain);
            Size = new System.Drawing.Size(360, 90);
        }

        public void SetEditableDbId(bool editable)
        {
            tbCode.Enabled = editable;
        }

        public void BindData(HN_HatchModel model)
        {
            // The code is bound to model.DbId, not to the model itself, so its data source is the
            // id object. OnPropertyChanged writes each change back immediately rather than when
            // focus leaves the box. Binding "Text" again without ReleaseData makes
            // DataBindings.Add throw, because a control property can carry only one binding.
            tbCode.DataBindings.Add("Text", model.DbId, nameof(IHN_DbIdModel.Code), true, DataSourceUpdateMode.OnPropertyChanged);
            tbDescription.DataBindings.Add("Text", model, nameof(HN_HatchModel.Description), true, DataSourceUpdateMode.OnPropertyChanged);
            tbPattern.DataBindings.Add("Text", model, nameof(HN_HatchModel.Pattern), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        public void ReleaseData()
        {
            // Clearing the bindings stops the boxes from writing into the model, so edits made
            // afterwards no longer reach it.
            tbCode.DataBindings.Clear();
            tbDescription.DataBindings.Clear();
            tbPattern.DataBindings.Clear();
        }
    }
}
