// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): the
// DataGridView column whose cells are edited with a ComboBoxEx.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A combo box column; its cells are edited with a ComboBoxEx in the DropDownStyle set.</summary>
    public class DataGridViewComboBoxExColumn : DataGridViewComboBoxColumn
    {
        public DataGridViewComboBoxExColumn()
        {
            CellTemplate = new DataGridViewComboBoxExCell();
        }

        public ComboBoxStyle DropDownStyle { get; set; } = ComboBoxStyle.DropDown;
    }

    internal class DataGridViewComboBoxExCell : DataGridViewComboBoxCell
    {
        /// <summary>A copy of this cell's list settings in a cell of this type (the rows' cells are made so).</summary>
        public override object Clone()
        {
            var copy = new DataGridViewComboBoxExCell
            {
                DataSource = DataSource,
                DisplayMember = DisplayMember,
                ValueMember = ValueMember,
                DisplayStyle = DisplayStyle,
                FlatStyle = FlatStyle,
                MaxDropDownItems = MaxDropDownItems,
                Sorted = Sorted,
                ValueType = ValueType,
                Style = Style,
                Tag = Tag,
            };
            foreach (var item in Items) copy.Items.Add(item);
            return copy;
        }

        public override Type EditType
        {
            get { return typeof(ComboBoxExEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var column = OwningColumn as DataGridViewComboBoxExColumn;
            var combo = DataGridView.EditingControl as ComboBoxEx;
            if (column != null && combo != null) combo.DropDownStyle = column.DropDownStyle;
        }
    }

    /// <summary>The ComboBoxEx a DataGridView shows while a DataGridViewComboBoxExColumn cell is edited.</summary>
    internal class ComboBoxExEditingControl : ComboBoxEx, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set
            {
                var text = value as string;
                if (text == null) return;
                Text = text;
                int i = FindStringExact(text);
                if (i >= 0) SelectedIndex = i;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style)
        {
            Font = style.Font;
            ForeColor = style.ForeColor;
            BackColor = Color(style.BackColor);
        }

        private static System.Drawing.Color Color(System.Drawing.Color c)
        {
            return c.A < 255 ? System.Drawing.Color.FromArgb(255, c) : c;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Down:
                case Keys.Up:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.Enter when DroppedDown:
                case Keys.Escape when DroppedDown:
                    return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll && DropDownStyle != ComboBoxStyle.DropDownList) SelectAll();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndex < 0 || EditingControlDataGridView == null) return;
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
