/*
 * Shows a prefix drop-down, a code box, a read-only description box and two buttons in one row,
 * and two-way binds them to one IHN_DbIdModel. BindData stores the model that both click handlers
 * pass to the OnOpenObjectPicker and OnEditObject subscribers, so before it runs they receive
 * null. The edit button is enabled only while the code box holds text: this is checked once at
 * bind time and again on every text change.
 */
using DevComponents.DotNetBar;
using HDialogs.Properties;
using HDialogsDataModels;
using Presentation.Winforms.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace HDialogs.CommonControls
{
    public partial class DbPickerControl : UserControl
    {
        private IHN_DbIdModel _currentDbId;
        private H_Translate _translate;

        public event ObjectDbId OnOpenObjectPicker;
        public event ObjectDbId OnEditObject;
        private bool _editable;

        /// <summary>
        /// Hiding the button also sets its layout column (index 4) to width 0, and showing it sets
        /// that width to 27. The constructor sets the flag to true without running this setter.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowEditButton
        {
            get => _editable;
            set 
            {
                if (value)
                {
                    mainPickerLayout.ColumnStyles[4].Width = 27;
                    bEdit.Visible = true;
                }
                else
                {
                    bEdit.Visible = false;
                    mainPickerLayout.ColumnStyles[4].Width = 0;
                }
                _editable = value;
            }
        }
        
        public DbPickerControl()
        {
            InitializeComponent();
            _translate = new H_Translate("DB_PICKER");
            //Translate
            Translation(_translate);
            _editable = true;
        }

        /// <summary>
        /// Every binding uses OnPropertyChanged, so each edit is written back to the model at once.
        /// The drop-down lists a copy of fabricatorList, and its SelectedValue (a fabricator Name)
        /// is bound to the Name of the model's Prefix.
        /// </summary>
        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_DbIdModel dbId)
        {
            _currentDbId = dbId;

            cbPrefix.DataSource = fabricatorList.ToList();
            cbPrefix.DisplayMember = "Name";
            cbPrefix.ValueMember = "Name";
            cbPrefix.DataBindings.Add("SelectedValue", _currentDbId.Prefix, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCode.DataBindings.Add("text", _currentDbId, "Code", true, DataSourceUpdateMode.OnPropertyChanged);
            bEdit.Enabled = !String.IsNullOrEmpty(tbCode.Text);
            tbDescription.DataBindings.Add("text", _currentDbId, "Description", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void Translation(H_Translate translate)
        {
            // Any exception during translation is swallowed, so construction continues and the
            // tooltips stay unset.
            try
            {
                ttToolTip.SetToolTip(bChoose, translate.TranslateMessage("DB_PICKER", 0, "Choose"));
                ttToolTip.SetToolTip(bEdit, translate.TranslateMessage("DB_PICKER", 1, "Edit"));
            }
            catch
            {

            }
        }
        private void bChoose_Click(object sender, EventArgs e)
        {
            OnOpenObjectPicker?.Invoke(_currentDbId);
        }

        private void bEdit_Click(object sender, EventArgs e)
        {
            OnEditObject?.Invoke(_currentDbId);
        }

        private void tbCode_TextChanged(object sender, EventArgs e)
        {
            bEdit.Enabled = !String.IsNullOrEmpty(tbCode.Text);
        }
    }
}
