/*
 * Lets an ID be given either through the embedded DbPickerControl or as text in a variable box.
 * Only one of the two is shown at a time, because the other's table column is collapsed. The
 * picker's choose and edit events are re-raised unchanged through this control's own events.
 * BindData binds both inputs to the same expression model and reads its UseExpression flag to
 * choose the visible input, and every later switch writes the choice back to that flag.
 */
using DevComponents.DotNetBar.Controls;
using HDialogsDataModels;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HDialogs.CommonControls
{
    public partial class DbPickerOrVariableControl : UserControl
    {
        private bool _isDbPickerActive;
        private IHN_DbIdExpressionModel _currentDbIdExpression;
        public event ObjectDbId OnOpenObjectPicker;
        public event ObjectDbId OnEditObject;

        public DbPickerOrVariableControl()
        {
            InitializeComponent();
            dbPicker.OnEditObject += new ObjectDbId(dbId => 
            {
                OnEditObject?.Invoke(dbId);
            });
            dbPicker.OnOpenObjectPicker += new ObjectDbId(dbId => 
            {
                OnOpenObjectPicker?.Invoke(dbId);
            });
            _isDbPickerActive = true;
        }

        /// <summary>
        /// True gives column 1 (the picker) the full width and fixes column 2 (the variable box) at
        /// 0. False does the reverse. Before BindData the model is null, so only the layout
        /// changes.
        /// </summary>
        private void SwitchPicker(bool activePicker)
        {
            if(_currentDbIdExpression != null)
                _currentDbIdExpression.UseExpression = activePicker;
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

        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_DbIdExpressionModel dbIdExpression)
        {
            _currentDbIdExpression = dbIdExpression;
            dbPicker.BindData(fabricatorList, dbIdExpression);
            // The setter switches only when the value differs, so SwitchPicker is also called
            // directly to set the layout when UseExpression is already true.
            DbPickerActive = dbIdExpression.UseExpression;
            SwitchPicker(DbPickerActive);
            tbVariable.DataBindings.Add("text", _currentDbIdExpression, "Expression", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        public bool DbPickerActive
        {
            get => _isDbPickerActive;
            set 
            {
                if(_isDbPickerActive != value)
                {
                    SwitchPicker(value);
                    _isDbPickerActive = value;
                }
            }
        }

        private void bToggle_Click(object sender, EventArgs e)
        {
            DbPickerActive = !DbPickerActive;
        }
    }
}
