/*
 * Lets the user set a component's colour in one of two ways: from a database entry chosen by
 * prefix and code, or from a colour picked freely. BindData ties the prefix combo, the code box
 * and two preview labels to the component and its ColorDbId. It then expands one of two layout
 * columns. The toggle button switches columns through DbPickerActive and SwitchPicker, which share
 * the _isDbPickerActive flag. The choose button hands the colour id to OnOpenObjectPicker
 * handlers, and the colour button edits PickedColor through a ColorDialog.
 */
using HDialogs.CommonControls;
using HDialogsDataModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HDialogs.GlassPanelTable
{
    public partial class DLG_WU_ColorPickerForComponent : UserControl
    {
        private bool _isDbPickerActive;
        IHN_GlassTableModel_Component _panelComponent;

        public event ObjectDbId OnOpenObjectPicker;

        public DLG_WU_ColorPickerForComponent()
        {
            InitializeComponent();
            _panelComponent = null;
            // The field starts false, so this assignment differs from it and the setter runs
            // SwitchPicker(true) before any data is bound.
            DbPickerActive = true;
        }

        /// <summary>
        /// Column 0 holds the toggle button. True collapses it to zero width and disables it, and
        /// false restores the 28 pixel width.
        /// </summary>
        public void OnlyColorPicker(bool onlyColor)
        {
            bToggle.Enabled = !onlyColor;
            if (onlyColor)
            {
                tlMain.ColumnStyles[0].SizeType = SizeType.Absolute;
                tlMain.ColumnStyles[0].Width = 0;
            } else
            {
                tlMain.ColumnStyles[0].SizeType = SizeType.Absolute;
                tlMain.ColumnStyles[0].Width = 28;
            }
        }

        /// <summary>
        /// panelComponent and its ColorDbId are dereferenced at once, so neither may be null.
        /// </summary>
        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_GlassTableModel_Component panelComponent)
        {
            _panelComponent = panelComponent;
            IHN_DbIdModel currentDbId = _panelComponent.ColorDbId;
            cbPrefix.DataSource = fabricatorList.ToList();
            cbPrefix.ValueMember = "Name";

            // Because ValueMember is Name, picking a fabricator writes its Name into the Prefix
            // object's Name. OnPropertyChanged pushes each change at once rather than on
            // validation.
            cbPrefix.DataBindings.Add("SelectedValue", currentDbId.Prefix, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCode.DataBindings.Add("text", currentDbId, "Code", true, DataSourceUpdateMode.OnPropertyChanged);

            dbColorPreview.DataBindings.Add("BackColor", panelComponent, "Color");
            colorPreview.DataBindings.Add("BackColor", panelComponent, "PickedColor");

            currentDbId.PropertyChanged += currentDbId_PropertyChanged;
            // This is called directly rather than through DbPickerActive, so the layout is applied
            // even when the flag already matches. For example, UseExternalColor false passes true.
            SwitchPicker(!panelComponent.UseExternalColor);
        }

        private void currentDbId_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void bToggle_Click(object sender, EventArgs e)
        {
            DbPickerActive = !DbPickerActive;
        }

        public bool DbPickerActive
        {
            get { return _isDbPickerActive; }
            set
            {
                // Equal values return early, so no relayout happens.
                if (_isDbPickerActive != value)
                {
                    SwitchPicker(value);
                    _isDbPickerActive = value;
                }
            }
        }

        private void SwitchPicker(bool activePicker)
        {
            _isDbPickerActive = activePicker;
            // One of columns 1 and 2 takes all the width left after column 0, and the other
            // shrinks to zero. This hides its panel without removing it.
            if (activePicker)
            {
                tlMain.ColumnStyles[1].SizeType = SizeType.Percent;
                tlMain.ColumnStyles[1].Width = 100;
                tlMain.ColumnStyles[2].SizeType = SizeType.Absolute;
                tlMain.ColumnStyles[2].Width = 0;
            }
            else
            {
                tlMain.ColumnStyles[2].SizeType = SizeType.Percent;
                tlMain.ColumnStyles[2].Width = 100;
                tlMain.ColumnStyles[1].SizeType = SizeType.Absolute;
                tlMain.ColumnStyles[1].Width = 0;
            }
        }

        private void bChoose_Click(object sender, EventArgs e)
        {
            if (_panelComponent == null) { return; }
            OnOpenObjectPicker(this._panelComponent.ColorDbId);
        }

        private void bColorChooser_Click(object sender, EventArgs e)
        {
            if (_panelComponent == null) { return; }
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.AllowFullOpen = true;
                // The dialog opens on the current picked colour and the shared custom palette.
                // Cancel leaves both unchanged.
                colorDialog.Color = this._panelComponent.PickedColor;
                colorDialog.CustomColors = Utils.CustomColorRepository.CustomColors;

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    _panelComponent.PickedColor = colorDialog.Color;
                    Utils.CustomColorRepository.CustomColors = colorDialog.CustomColors;
                }
            }
        }

        private void tlMain_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tMiddlePanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cbPrefix_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tbCode_TextChanged(object sender, EventArgs e)
        {

        }

        private void dbColorPreview_Click(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel29_Paint(object sender, PaintEventArgs e)
        {

        }

        private void colorPreview_Click(object sender, EventArgs e)
        {

        }
    }
}
