/*
 * A WinForms user control that edits one IHN_DbIdExpressionModel in one of two modes: as a
 * database id (prefix combo plus code box, or an order code box, with a choose button and a
 * read-only description), or as a variable expression (a free text box, or a combo of predefined
 * expressions). BindData stores the model, adds two-way data bindings and a PropertyChanged
 * handler, and then calls UpdateControlsVisibility. That method maps the mode flags onto which
 * columns of tlPickerLayout are shown and how wide they are, and writes the current mode back into
 * the model's UseExpression. The toggle button flips DbPickerActive, and the choose button hands
 * the model to OnOpenObjectPicker subscribers.
 */
using EvnoroComponents;
using HDialogsDataModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace HDialogs.CommonControls
{
    public class Dlg_WU_VariableOrSurfacePicker : UserControl
    {
        #region private attributes

        /// <summary>
        /// Set only while cbVariableList_SelectedIndexChanged writes Expression, so the model's
        /// PropertyChanged handler returns early instead of re-selecting the combo item that caused
        /// the write.
        /// </summary>
        bool _blockEvent;

        /// <summary>
        /// Null until BindData runs, which is why UpdateControlsVisibility and the combo handler
        /// test it for null.
        /// </summary>
        IHN_DbIdExpressionModel _dbIdExpression;
        /// <summary>
        /// When true, UpdateControlsVisibility forces database-id mode and disables the toggle
        /// button.
        /// </summary>
        bool _onlyDbIdPicker;
        #endregion private attributes

        #region constructors

        public Dlg_WU_VariableOrSurfacePicker()
        {
            InitializeComponent();
            _blockEvent = false;
        }

        #endregion constructors

        #region events

        /// <summary>
        /// Raised from bChoose_Click with the bound model as its argument; if no handler is
        /// attached, clicking does nothing.
        /// </summary>
        public event ObjectDbId OnOpenObjectPicker;

        #endregion events

        #region public methods

        #region Databinding

        /// <summary>
        /// Passes a null variable list, so expression mode uses the free-text box rather than the
        /// combo.
        /// </summary>
        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_DbIdExpressionModel dbIdExpression, bool useOrderCode, bool onlyDbIdPicker)
        {
            BindData(fabricatorList, dbIdExpression, useOrderCode, null, onlyDbIdPicker);
        }
        /// <summary>
        /// Keeps onlyDbIdPicker false, so the toggle button stays enabled.
        /// </summary>
        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_DbIdExpressionModel dbIdExpression, bool useOrderCode, List<string> predefinedVariables)
        {
            BindData(fabricatorList, dbIdExpression, useOrderCode, predefinedVariables, false);
        }

        /// <summary>
        /// The fields are assigned directly rather than through their properties, so the layout is
        /// computed once at the end instead of after each flag. Each call adds combo items,
        /// bindings and a handler again.
        /// </summary>
        public void BindData(List<HN_DbIdFabricator> fabricatorList, IHN_DbIdExpressionModel dbIdExpression, bool useOrderCode, List<string> predefinedVariables, bool onlyDbIdPicker)
        {
            _dbIdExpression = dbIdExpression;

            // A read-only model disables the whole control, including the toggle and choose
            // buttons, but the bindings are still added below.
            if (_dbIdExpression.ReadOnly)
            {
                Enabled = false;
            }

            _onlyDbIdPicker = onlyDbIdPicker;
            _orderCodeMode = useOrderCode;
            if (predefinedVariables == null)
            {
                _expressionsListMode = false;
            }
            else
            {
                _expressionsListMode = true;
                cbVariableList.Items.AddRange(predefinedVariables.ToArray());

                // IndexOf yields -1 when the current expression is not in the list, which clears
                // the selection. When the expression is found, the resulting SelectedIndexChanged
                // writes the same string back to Expression before the PropertyChanged handler is
                // attached.
                int chosenFormulaIndex = predefinedVariables.IndexOf(_dbIdExpression.Expression);
                cbVariableList.SelectedIndex = chosenFormulaIndex;
            }

            // ToList gives the combo its own list, so later changes to the caller's list do not
            // show up.
            cbPrefix.DataSource = fabricatorList.ToList();
            cbPrefix.DisplayMember = "Name";
            cbPrefix.ValueMember = "Name";
            // With ValueMember "Name", picking an entry writes that fabricator's Name into
            // Prefix.Name, and a Name already set on Prefix selects the matching entry.
            cbPrefix.DataBindings.Add("SelectedValue", _dbIdExpression.Prefix, "Name", true, DataSourceUpdateMode.OnPropertyChanged);

            tbCode.DataBindings.Add("Text", _dbIdExpression, "Code", true, DataSourceUpdateMode.OnPropertyChanged);
            tbOrderCode.DataBindings.Add("Text", _dbIdExpression, "OrderCode", true, DataSourceUpdateMode.OnPropertyChanged);

            _dbIdExpression.PropertyChanged += (s, e) =>
            {
                if (_blockEvent)
                {
                    return;
                }

                if (e.PropertyName == "Description")
                {
                    tbDescription.Text = ((IHN_DbIdExpressionModel)s).Description;
                }

                // Routed through DbPickerActive so the layout follows the model.
                // UpdateControlsVisibility writes UseExpression back; if the model raises the
                // event again, the setter finds the value unchanged and stops.
                if(e.PropertyName == "UseExpression")
                {
                    DbPickerActive = dbIdExpression.UseExpression;
                }

                // Only in list mode; an expression not in the list gives -1 and clears the
                // selection.
                if(e.PropertyName == "Expression" && _expressionsListMode)
                {
                    int chosenFormulaIndex = cbVariableList.Items.IndexOf(_dbIdExpression.Expression);
                    cbVariableList.SelectedIndex = chosenFormulaIndex;
                }
            };
            tbVariable.DataBindings.Add("text", _dbIdExpression, "Expression", true, DataSourceUpdateMode.OnPropertyChanged);

            // Assigned to the field rather than the property, because the property's change check
            // could otherwise skip the layout; UpdateControlsVisibility runs unconditionally next.
            _dbPickerActive = dbIdExpression.UseExpression;

            UpdateControlsVisibility();
        }

        /// <summary>
        /// Only matters in database-id mode, where it swaps the prefix and code pair for the single
        /// order code box.
        /// </summary>
        public bool OrderCodeMode
        {
            get { return _orderCodeMode; }
            set
            {
                if (_orderCodeMode != value)
                {
                    _orderCodeMode = value;
                    UpdateControlsVisibility();
                }
            }
        }

        #region switch picker mode

        bool _orderCodeMode;
        bool _dbPickerActive;
        public bool DbPickerActive
        {
            get { return _dbPickerActive; }
            set
            {
                if (_dbPickerActive != value)
                {
                    _dbPickerActive = value;
                    UpdateControlsVisibility();
                }
            }
        }

        bool _expressionsListMode;
        public bool ExpressionsListMode
        {
            get { return _expressionsListMode; }
            set
            {
                if (_expressionsListMode != value)
                {
                    _expressionsListMode = value;
                    UpdateControlsVisibility();
                }
            }
        }

        /// <summary>
        /// Column indices used here: 0 toggle, 1 prefix, 2 code, 3 order code, 4 label, 5 variable
        /// text, 6 variable list, 7 choose. A hidden column collapses to Absolute 0, and the one
        /// stretching column takes 100 percent. Column 0 is never changed.
        /// </summary>
        void UpdateControlsVisibility()
        {
            if (_onlyDbIdPicker)
            {
                // If the picker was inactive, this setter re-enters this method, which completes
                // with the picker active; the outer call then repeats the same work.
                DbPickerActive = true;
                bToggle.Enabled = false;
            }
            else
            {
                bToggle.Enabled = true;
            }

            if(_dbIdExpression != null)
            {
                // The model's UseExpression always mirrors _dbPickerActive after a layout update,
                // so toggling the control changes the model.
                _dbIdExpression.UseExpression = _dbPickerActive;
                if (_dbIdExpression.UseExpression == true)
                {
                    tbDescription.Text = _dbIdExpression.Description;
                }
                else
                {
                    tbDescription.Text = "";
                }
            }

            // The description row is shown only in database-id mode and is cleared otherwise.
            tbDescription.Visible = _dbPickerActive;
            if (_dbPickerActive)
            {
                lVariable.Visible = false;
                tlPickerLayout.ColumnStyles[4].Width = 0;
                tlPickerLayout.ColumnStyles[4].SizeType = SizeType.Absolute;

                tbVariable.Visible = false;
                tlPickerLayout.ColumnStyles[5].Width = 0;
                tlPickerLayout.ColumnStyles[5].SizeType = SizeType.Absolute;

                cbVariableList.Visible = false;
                tlPickerLayout.ColumnStyles[6].Width = 0;
                tlPickerLayout.ColumnStyles[6].SizeType = SizeType.Absolute;

                bChoose.Visible = true;
                tlPickerLayout.ColumnStyles[7].Width = 28;
                tlPickerLayout.ColumnStyles[7].SizeType = SizeType.Absolute;

                if (_orderCodeMode)
                {
                    cbPrefix.Visible = false;
                    tlPickerLayout.ColumnStyles[1].Width = 0;
                    tlPickerLayout.ColumnStyles[1].SizeType = SizeType.Absolute;

                    tbCode.Visible = false;
                    tlPickerLayout.ColumnStyles[2].Width = 0;
                    tlPickerLayout.ColumnStyles[2].SizeType = SizeType.Absolute;

                    tbOrderCode.Visible = true;
                    tlPickerLayout.ColumnStyles[3].Width = 100;
                    tlPickerLayout.ColumnStyles[3].SizeType = SizeType.Percent;
                }
                else
                {
                    cbPrefix.Visible = true;
                    // Prefix gets a fixed 54 px and the code box stretches. For example, the order
                    // code case instead gives column 3 all the remaining width.
                    tlPickerLayout.ColumnStyles[1].Width = 54;
                    tlPickerLayout.ColumnStyles[1].SizeType = SizeType.Absolute;

                    tbCode.Visible = true;
                    tlPickerLayout.ColumnStyles[2].Width = 100;
                    tlPickerLayout.ColumnStyles[2].SizeType = SizeType.Percent;

                    tbOrderCode.Visible = false;
                    tlPickerLayout.ColumnStyles[3].Width = 0;
                    tlPickerLayout.ColumnStyles[3].SizeType = SizeType.Absolute;
                }
            }
            else
            {
                cbPrefix.Visible = false;
                tlPickerLayout.ColumnStyles[1].Width = 0;
                tlPickerLayout.ColumnStyles[1].SizeType = SizeType.Absolute;

                tbCode.Visible = false;
                tlPickerLayout.ColumnStyles[2].Width = 0;
                tlPickerLayout.ColumnStyles[2].SizeType = SizeType.Absolute;

                tbOrderCode.Visible = false;
                tlPickerLayout.ColumnStyles[3].Width = 0;
                tlPickerLayout.ColumnStyles[3].SizeType = SizeType.Absolute;

                bChoose.Visible = false;
                tlPickerLayout.ColumnStyles[7].Width = 0;
                tlPickerLayout.ColumnStyles[7].SizeType = SizeType.Absolute;

                lVariable.Visible = true;
                // Expression mode shows the fixed 20 px label, and the variable text or variable
                // list column fills the rest.
                tlPickerLayout.ColumnStyles[4].Width = 20;
                tlPickerLayout.ColumnStyles[4].SizeType = SizeType.Absolute;

                if (_expressionsListMode)
                {
                    tbVariable.Visible = false;
                    tlPickerLayout.ColumnStyles[5].Width = 0;
                    tlPickerLayout.ColumnStyles[5].SizeType = SizeType.Absolute;

                    cbVariableList.Visible = true;
                    tlPickerLayout.ColumnStyles[6].Width = 100;
                    tlPickerLayout.ColumnStyles[6].SizeType = SizeType.Percent;
                }
                else
                {
                    tbVariable.Visible = true;
                    tlPickerLayout.ColumnStyles[5].Width = 100;
                    tlPickerLayout.ColumnStyles[5].SizeType = SizeType.Percent;

                    cbVariableList.Visible = false;
                    tlPickerLayout.ColumnStyles[6].Width = 0;
                    tlPickerLayout.ColumnStyles[6].SizeType = SizeType.Absolute;
                }
            }
        }

        #endregion switch picker mode

        #endregion Databinding

        #endregion public methods


        #region GUI events
        private void bToggle_Click(object sender, EventArgs e)
        {
            // Flipping the mode goes through the property, so the layout and the model's
            // UseExpression are both updated.
            DbPickerActive = !DbPickerActive;
        }

        private void bChoose_Click(object sender, EventArgs e)
        {
            OnOpenObjectPicker?.Invoke(_dbIdExpression);
        }

        #endregion GUI events

        private void cbVariableList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared with index -1, and the model is
            // null before BindData; both leave the model untouched.
            if(_dbIdExpression == null || cbVariableList.SelectedItem == null)
            {
                return;
            }

            _blockEvent = true;
            _dbIdExpression.Expression=cbVariableList.SelectedItem.ToString();
            _blockEvent = false;
        }

        #region designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds an outer one-column table: the eight-column picker row, then tbDescription
        /// spanning it, then a fixed 10 px spacer row.
        /// </summary>
        private void InitializeComponent()
        {
            this.lVariable = new EvnoroComponents.VelranexLabel();
            this.tbVariable = new EvnoroComponents.VelranexTextBox();
            this.bToggle = new EvnoroComponents.VelranexButton();
            this.cbPrefix = new System.Windows.Forms.ComboBox();
            this.tbCode = new EvnoroComponents.VelranexTextBox();
            this.bChoose = new EvnoroComponents.VelranexButton();
            this.tlPickerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tbOrderCode = new EvnoroComponents.VelranexTextBox();
            this.tbDescription = new EvnoroComponents.VelranexTextBox();
            this.cbVariableList = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlPickerLayout.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // lVariable
            this.lVariable.AutoSize = true;
            this.lVariable.BackColor = System.Drawing.Color.Transparent;
            this.lVariable.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lVariable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lVariable.Location = new System.Drawing.Point(316, 5);
            this.lVariable.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lVariable.MinimumSize = new System.Drawing.Size(0, 23);
            this.lVariable.Name = "lVariable";
            this.lVariable.Size = new System.Drawing.Size(19, 23);
            this.lVariable.TabIndex = 0;
            this.lVariable.Text = "V:";
            // tbVariable
            this.tbVariable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbVariable.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbVariable.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbVariable.Border.Class = "TextBoxBorder";
            this.tbVariable.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbVariable.DisabledBackColor = System.Drawing.Color.White;
            this.tbVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbVariable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbVariable.Location = new System.Drawing.Point(343, 5);
            this.tbVariable.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbVariable.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbVariable.Name = "tbVariable";
            this.tbVariable.PreventEnterBeep = true;
            this.tbVariable.Size = new System.Drawing.Size(88, 31);
            this.tbVariable.TabIndex = 1;
            this.tbVariable.WordWrap = false;
            // bToggle
            this.bToggle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bToggle.AutoSize = true;
            this.bToggle.BackColor = System.Drawing.Color.Transparent;
            this.bToggle.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.bToggle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bToggle.Location = new System.Drawing.Point(4, 5);
            this.bToggle.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bToggle.MaximumSize = new System.Drawing.Size(32, 32);
            this.bToggle.MinimumSize = new System.Drawing.Size(0, 31);
            this.bToggle.Name = "bToggle";
            this.bToggle.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bToggle.Size = new System.Drawing.Size(32, 32);
            this.bToggle.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.bToggle.TabIndex = 2;
            this.bToggle.Text = "<->";
            this.bToggle.Click += new System.EventHandler(this.bToggle_Click);
            // cbPrefix
            this.cbPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrefix.FormattingEnabled = true;
            this.cbPrefix.Location = new System.Drawing.Point(46, 5);
            this.cbPrefix.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbPrefix.Name = "cbPrefix";
            this.cbPrefix.Size = new System.Drawing.Size(70, 21);
            this.cbPrefix.TabIndex = 4;
            // tbCode
            this.tbCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbCode.Border.Class = "TextBoxBorder";
            this.tbCode.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbCode.DisabledBackColor = System.Drawing.Color.White;
            this.tbCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbCode.Location = new System.Drawing.Point(124, 5);
            this.tbCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbCode.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(88, 31);
            this.tbCode.TabIndex = 5;
            this.tbCode.WordWrap = false;
            // bChoose
            this.bChoose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bChoose.AutoSize = true;
            this.bChoose.BackColor = System.Drawing.Color.Transparent;
            this.bChoose.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.bChoose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bChoose.Image = global::HDialogs.Properties.Resources.auswahl;
            this.bChoose.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bChoose.Location = new System.Drawing.Point(532, 3);
            this.bChoose.MaximumSize = new System.Drawing.Size(30, 31);
            this.bChoose.MinimumSize = new System.Drawing.Size(30, 31);
            this.bChoose.Name = "bChoose";
            this.bChoose.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bChoose.Size = new System.Drawing.Size(30, 31);
            this.bChoose.TabIndex = 6;
            this.bChoose.Text = " ";
            this.bChoose.Click += new System.EventHandler(this.bChoose_Click);
            // tlPickerLayout
            this.tlPickerLayout.AutoSize = true;
            this.tlPickerLayout.ColumnCount = 8;
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlPickerLayout.Controls.Add(this.tbOrderCode, 3, 0);
            this.tlPickerLayout.Controls.Add(this.bToggle, 0, 0);
            this.tlPickerLayout.Controls.Add(this.tbCode, 2, 0);
            this.tlPickerLayout.Controls.Add(this.cbPrefix, 1, 0);
            this.tlPickerLayout.Controls.Add(this.bChoose, 7, 0);
            this.tlPickerLayout.Controls.Add(this.cbVariableList, 6, 0);
            this.tlPickerLayout.Controls.Add(this.tbVariable, 5, 0);
            this.tlPickerLayout.Controls.Add(this.lVariable, 4, 0);
            this.tlPickerLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlPickerLayout.Location = new System.Drawing.Point(3, 3);
            this.tlPickerLayout.Name = "tlPickerLayout";
            this.tlPickerLayout.RowCount = 1;
            this.tlPickerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPickerLayout.Size = new System.Drawing.Size(579, 43);
            this.tlPickerLayout.TabIndex = 7;
            // tbOrderCode
            this.tbOrderCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbOrderCode.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbOrderCode.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbOrderCode.Border.Class = "TextBoxBorder";
            this.tbOrderCode.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbOrderCode.DisabledBackColor = System.Drawing.Color.White;
            this.tbOrderCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOrderCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbOrderCode.Location = new System.Drawing.Point(220, 5);
            this.tbOrderCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbOrderCode.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbOrderCode.Name = "tbOrderCode";
            this.tbOrderCode.Size = new System.Drawing.Size(88, 31);
            this.tbOrderCode.TabIndex = 8;
            this.tbOrderCode.WordWrap = false;
            // tbDescription
            this.tbDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbDescription.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbDescription.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbDescription.Border.Class = "TextBoxBorder";
            this.tbDescription.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tableLayoutPanel1.SetColumnSpan(this.tbDescription, 8);
            this.tbDescription.DisabledBackColor = System.Drawing.Color.White;
            this.tbDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbDescription.Location = new System.Drawing.Point(3, 52);
            this.tbDescription.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.PreventEnterBeep = true;
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new System.Drawing.Size(579, 31);
            this.tbDescription.TabIndex = 8;
            this.tbDescription.WordWrap = false;
            // cbVariableList
            this.cbVariableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbVariableList.FormattingEnabled = true;
            this.cbVariableList.Location = new System.Drawing.Point(439, 5);
            this.cbVariableList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbVariableList.Name = "cbVariableList";
            this.cbVariableList.Size = new System.Drawing.Size(86, 21);
            this.cbVariableList.TabIndex = 8;
            this.cbVariableList.SelectedIndexChanged += new System.EventHandler(this.cbVariableList_SelectedIndexChanged);
            // tableLayoutPanel1
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tbDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tlPickerLayout, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(585, 91);
            this.tableLayoutPanel1.TabIndex = 9;
            // Dlg_WU_VariableOrSurfacePicker
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Dlg_WU_VariableOrSurfacePicker";
            this.Size = new System.Drawing.Size(585, 91);
            this.tlPickerLayout.ResumeLayout(false);
            this.tlPickerLayout.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components;
        private VelranexLabel lVariable;
        private VelranexTextBox tbVariable;
        private VelranexButton bToggle;
        private ComboBox cbPrefix;
        private VelranexTextBox tbCode;
        private VelranexButton bChoose;
        /// <summary>
        /// Its ColumnStyles indices must match the cells the controls were added to, since
        /// UpdateControlsVisibility addresses columns by number.
        /// </summary>
        private TableLayoutPanel tlPickerLayout;
        private VelranexTextBox tbDescription;
        private ComboBox cbVariableList;
        private VelranexTextBox tbOrderCode;
        private TableLayoutPanel tableLayoutPanel1;
        #endregion
    }

}
