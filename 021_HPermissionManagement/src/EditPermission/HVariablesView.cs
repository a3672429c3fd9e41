/*
 * Lets a user edit the variable permissions of one dialog in two grids, and writes them back to
 * the view model on OK. The constructor loads perm.DialogPermission.VariablesPermission. Entries
 * whose ExpressionType is one of nine known codes become rows in the data-types grid, shown as a
 * combo item. All other entries become named rows in the variables grid. While the user edits, the
 * value-changed handlers keep "allow edit" implying "allow view", and the rows-added handlers seed
 * new rows with both boxes ticked. OK clears the list and rebuilds it from both grids, data types
 * first; Cancel closes without touching it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HPermissionManagement.EditPermission
{
    public class HVariablesView : Form
    {
        /// <summary>
        /// Holds the permission list that InitVariables reads and On_Ok_BT_Click clears and
        /// refills; the form changes it only on OK.
        /// </summary>
        private HDialogPermissionViewModel perm;
        private string dialogName;
        // Set while a value-changed handler writes cells. The grid raises CellValueChanged for
        // each write, even of the value a cell already holds, so the writes must not call it again.
        private bool settingCells;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView variablesGridView;
        private System.Windows.Forms.DataGridView dataTypesGridView;
        private System.Windows.Forms.Panel panelBtn;
        private System.Windows.Forms.Button Cancel_BTN;
        private System.Windows.Forms.Button OK_BTN;
        private System.Windows.Forms.DataGridViewTextBoxColumn variablesNames;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EditableVariables;
        private System.Windows.Forms.DataGridViewCheckBoxColumn VisibleVariables;
        private System.Windows.Forms.DataGridViewComboBoxColumn DataTypesNames;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EditDataTypes;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ViewDataTypes;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage DataTypesTab;
        private System.Windows.Forms.TabPage VariablesTab;

        /// <summary>
        /// Builds the controls only: perm stays null, no grid handlers are attached, and nothing is
        /// loaded or translated.
        /// </summary>
        public HVariablesView()
        {
            InitializeComponent();
        }

        public HVariablesView(HDialogPermissionViewModel perm, string dialogName)
        {
            InitializeComponent();
            this.perm = perm;
            this.dialogName = dialogName;

            // Attached before Rows.Clear and InitVariables, so loading rows also raises these
            // handlers; each one fills only the last row, and only while a tested cell of that row
            // is still null.
            this.variablesGridView.RowsAdded += OnAddVariable;
            this.dataTypesGridView.RowsAdded += OnVariableTypeAdd;

            this.dataTypesGridView.Rows.Clear();
            this.variablesGridView.Rows.Clear();

            this.dataTypesGridView.CellContentClick += OnDataTypeGridViewCellContentClick;
            this.dataTypesGridView.CellValueChanged += OnDataTypeGridViewCellValueChanged;
            this.variablesGridView.CellContentClick += OnVariablesGridViewCellContentClick;
            this.variablesGridView.CellValueChanged += OnVariablesGridViewCellValueChanged;

            this.InitVariables();
            // Runs last, after both grids hold their rows; it changes only captions and headers.
            this.Translate();
        }

        /// <summary>
        /// A checkbox click leaves the cell in edit mode, with its value uncommitted until the cell
        /// is left; committing here raises CellValueChanged at once, so the edit/view rule applies
        /// on the click itself.
        /// </summary>
        private void OnVariablesGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            this.variablesGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void OnDataTypeGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            this.dataTypesGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Replaces each caption with messages 0 to 10 of the WU_R_HVV dictionary, passing the
        /// designer text with each index. Begin and End bracket the lookups, so a new caption
        /// belongs between them, at the next unused index, 11.
        /// </summary>
        private void Translate()
        {
            string uiDictionaryTag = "WU_R_HVV";
            Presentation.Winforms.Translation.Translation amadeusTranslationInterface = Presentation.Winforms.Translation.Translation.amadeusTranslationInterface;
            amadeusTranslationInterface.Begin(uiDictionaryTag);

            DataTypesTab.Text = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 0, DataTypesTab.Text);
            VariablesTab.Text = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 1, VariablesTab.Text);
            DataTypesNames.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 2, DataTypesNames.HeaderText);
            EditDataTypes.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 3, EditDataTypes.HeaderText);
            ViewDataTypes.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 4, ViewDataTypes.HeaderText);

            variablesNames.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 5, variablesNames.HeaderText);
            EditableVariables.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 6, EditableVariables.HeaderText);
            VisibleVariables.HeaderText = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 7, VisibleVariables.HeaderText);

            Cancel_BTN.Text = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 8, Cancel_BTN.Text);
            OK_BTN.Text = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 9, OK_BTN.Text);
            this.Text = amadeusTranslationInterface.TranslateMessage(uiDictionaryTag, 10, Text);
            amadeusTranslationInterface.End();
        }

        private void WriteVariablesTypes()
        {
            // RowCount - 1 skips the trailing new-row placeholder, which holds only seeded
            // defaults. The (bool) casts need both check cells to be non-null, which the
            // rows-added and value-changed handlers arrange by seeding true.
            int rows = dataTypesGridView.RowCount - 1;

            for (int rowInd = 0; rowInd < rows; ++rowInd)
            {
                bool editable = (bool)dataTypesGridView.Rows[rowInd].Cells[1].Value;
                bool visible = (bool)dataTypesGridView.Rows[rowInd].Cells[2].Value;

                object value = dataTypesGridView.Rows[rowInd].Cells[0].Value;
                // The selected text's position in the combo items picks the code; a value that is
                // not among the items gives -1.
                int index = ((DataGridViewComboBoxCell)dataTypesGridView.Rows[rowInd].Cells[0]).Items.IndexOf(value);
                string key = String.Empty;
                //expression type in plugin is differend from the one that have been used in permissions dialog that is why i map them as follows:

                int expressionType = -1;
                // Maps the combo position to the stored ExpressionType, the inverse of
                // InitVariables. For example, a row showing Yes/No is item 2 and is stored as 11.
                // An unmatched row keeps -1, and with its empty key it loads into the variables
                // grid the next time the form opens.
                switch (index)
                {
                    case 0:
                        expressionType = 0;
                        break;

                    case 1:
                        expressionType = 1;
                        break;

                    case 2:
                        expressionType = 11;
                        break;

                    case 3:
                        expressionType = 18;
                        break;

                    case 4:
                        expressionType = 17;
                        break;

                    case 5:
                        expressionType = 12;
                        break;

                    case 6:
                        expressionType = 2;
                        break;

                    case 7:
                        expressionType = 16;
                        break;

                    case 8:
                        expressionType = 15;
                        break;

                    default:
                        break;
                }

                // Data-type rows are stored with an empty key; the expression type alone
                // identifies them.
                perm.DialogPermission.VariablesPermission.Add(new HPermissionManagement.Base.HVariablePermission(key, expressionType, editable, visible));
            }
        }

        private void WriteVariables()
        {
            // The same placeholder skip as in WriteVariablesTypes.
            int rows = variablesGridView.RowCount - 1;

            for (int rowInd = 0; rowInd < rows; ++rowInd)
            {
                bool editable = (bool)variablesGridView.Rows[rowInd].Cells[1].Value;
                bool visible = (bool)variablesGridView.Rows[rowInd].Cells[2].Value;
                string key = Convert.ToString(variablesGridView.Rows[rowInd].Cells[0].Value);

                // Named variables are stored with ExpressionType -1, which InitVariables routes
                // back to the variables grid. Rows with an empty name are written as well, with
                // key "".
                perm.DialogPermission.VariablesPermission.Add(new HPermissionManagement.Base.HVariablePermission(key, -1, editable, visible));
            }
        }

        private void InitVariables()
        {
            // Routes each stored entry by ExpressionType. Each of the nine known codes chooses a
            // combo item, in the same order as the switch in WriteVariablesTypes. Any other code,
            // -1 included, puts the entry's key in the variables grid. Both grids keep the list's
            // relative order.
            for (int i = 0; i < perm.DialogPermission.VariablesPermission.Count; i++)
            {
                Base.HVariablePermission currentVariable = perm.DialogPermission.VariablesPermission[i];
                // Becomes true when the code matches none of the nine data types.
                bool exept = false;
                if (currentVariable.ExpressionType == 0) //int expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[0], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 1)//double expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[1], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 11)//bool expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[2], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 18)//database code expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[3], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 17)//double list expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[4], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 12)//list expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[5], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 2)//article expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[6], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 16)//fixed glazing expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[7], currentVariable.Editable, currentVariable.Visible });
                }
                else if (currentVariable.ExpressionType == 15)//choice expression
                {
                    dataTypesGridView.Rows.Add(new object[] { DataTypesNames.Items[8], currentVariable.Editable, currentVariable.Visible });
                }
                else
                {
                    exept = true;
                }

                if (exept)
                {
                    variablesGridView.Rows.Add(new object[] { currentVariable.Key, currentVariable.Editable, currentVariable.Visible });
                }
            }
        }

        /// <summary>
        /// The list is emptied before the rewrite, so the saved list holds exactly the grid rows.
        /// Data-type entries come first, then named variables, whatever order they were loaded in.
        /// </summary>
        private void On_Ok_BT_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            perm.DialogPermission.VariablesPermission.Clear();
            this.WriteVariablesTypes();
            this.WriteVariables();
            this.Close();
        }

        /// <summary>
        /// Leaves perm untouched, so every change made in the grids is dropped.
        /// </summary>
        private void On_Cancel_BT_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps "allow edit" implying "allow view". Ticking edit also ticks view, and unticking
        /// view also unticks edit; unticking edit or ticking view changes nothing else. Example:
        /// with view off, the user ticks edit, so column 1 becomes true and column 2 is set to true
        /// as well.
        /// </summary>
        private void OnDataTypeGridViewCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int collumnIndex = e.ColumnIndex;

            if (rowIndex < 0 || collumnIndex < 0 || settingCells)
            {
                return;
            }
            settingCells = true;

            // Empty check cells default to true before the casts below need them; this runs for a
            // change in any column, including column 0.
            if (dataTypesGridView.Rows[rowIndex].Cells[1].Value == null)
            {
                dataTypesGridView.Rows[rowIndex].Cells[1].Value = true;
            }

            if (dataTypesGridView.Rows[rowIndex].Cells[2].Value == null)
            {
                dataTypesGridView.Rows[rowIndex].Cells[2].Value = true;
            }

            // The new-row placeholder reads no values until the user adds it, so it only takes
            // the defaults above, which it keeps when it is added.
            if (dataTypesGridView.Rows[rowIndex].IsNewRow)
            {
                settingCells = false;
                return;
            }

            bool editable = (bool)dataTypesGridView.Rows[rowIndex].Cells[1].Value;
            bool visible = (bool)dataTypesGridView.Rows[rowIndex].Cells[2].Value;

            if (collumnIndex == 1)
            {
                if (editable)
                {
                    // Rewriting column 1 with its own value has no effect; the point is column 2
                    // following it.
                    dataTypesGridView.Rows[rowIndex].Cells[1].Value = editable;
                    dataTypesGridView.Rows[rowIndex].Cells[2].Value = editable;
                }
            }

            if (collumnIndex == 2)
            {
                if (!visible)
                {
                    dataTypesGridView.Rows[rowIndex].Cells[1].Value = visible;
                    dataTypesGridView.Rows[rowIndex].Cells[2].Value = visible;
                }
            }
            // Cleared on both exit paths, including the new-row return above; the flag is shared,
            // so leaving it set would stop both grids from reacting.
            settingCells = false;
        }

        /// <summary>
        /// Applies the same edit-implies-view rule as the data-types handler to named variables. It
        /// shares settingCells with that handler, so a write in one grid cannot re-enter either
        /// handler.
        /// </summary>
        private void OnVariablesGridViewCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int collumnIndex = e.ColumnIndex;

            if (rowIndex < 0 || collumnIndex < 0 || settingCells)
            {
                return;
            }
            settingCells = true;

            if (variablesGridView.Rows[rowIndex].Cells[1].Value == null)
            {
                variablesGridView.Rows[rowIndex].Cells[1].Value = true;
            }

            if (variablesGridView.Rows[rowIndex].Cells[2].Value == null)
            {
                variablesGridView.Rows[rowIndex].Cells[2].Value = true;
            }

            // As in the data-types grid, the placeholder keeps only the seeded defaults.
            if (variablesGridView.Rows[rowIndex].IsNewRow)
            {
                settingCells = false;
                return;
            }

            bool editable = (bool)variablesGridView.Rows[rowIndex].Cells[1].Value;
            bool visible = (bool)variablesGridView.Rows[rowIndex].Cells[2].Value;

            if (collumnIndex == 1)
            {
                if (editable)
                {
                    variablesGridView.Rows[rowIndex].Cells[1].Value = editable;
                    variablesGridView.Rows[rowIndex].Cells[2].Value = editable;
                }
            }

            if (collumnIndex == 2)
            {
                if (!visible)
                {
                    variablesGridView.Rows[rowIndex].Cells[1].Value = visible;
                    variablesGridView.Rows[rowIndex].Cells[2].Value = visible;
                }
            }
            settingCells = false;
        }

        private void OnAddVariable(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Count - 1 is the last row regardless of state. When the user adds a row, that is the
            // new-row placeholder.
            int lastVariableIndex = this.variablesGridView.Rows.Count - 1;
            // Tests the name cell, so a placeholder that already holds an empty name is left
            // alone; otherwise the row starts with an empty name and both boxes ticked.
            if (variablesGridView.Rows[lastVariableIndex].Cells[0].Value == null)
            {
                variablesGridView.Rows[lastVariableIndex].Cells[0].Value = "";
                variablesGridView.Rows[lastVariableIndex].Cells[1].Value = true;
                variablesGridView.Rows[lastVariableIndex].Cells[2].Value = true;
            }
        }

        private void OnVariableTypeAdd(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int lastVariableIndex = this.dataTypesGridView.Rows.Count - 1;
            // Tests the edit cell rather than the combo cell; when it is empty, the row gets "" in
            // the combo cell and both boxes ticked.
            if (dataTypesGridView.Rows[lastVariableIndex].Cells[1].Value == null)
            {
                dataTypesGridView.Rows[lastVariableIndex].Cells[0].Value = "";
                dataTypesGridView.Rows[lastVariableIndex].Cells[1].Value = true;
                dataTypesGridView.Rows[lastVariableIndex].Cells[2].Value = true;
            }
        }

        /// <summary>
        /// Disposes components only when called with disposing true and the container exists;
        /// base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls. The column order in each AddRange fixes the cell indices used
        /// throughout: 0 for the name or type, 1 for edit and 2 for view. The order of the nine
        /// DataTypesNames items fixes the item-to-code mapping in WriteVariablesTypes and
        /// InitVariables. Reordering either list means changing both methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.variablesGridView = new System.Windows.Forms.DataGridView();
            this.variablesNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EditableVariables = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.VisibleVariables = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataTypesGridView = new System.Windows.Forms.DataGridView();
            this.DataTypesNames = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.EditDataTypes = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ViewDataTypes = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panelBtn = new System.Windows.Forms.Panel();
            this.Cancel_BTN = new System.Windows.Forms.Button();
            this.OK_BTN = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.DataTypesTab = new System.Windows.Forms.TabPage();
            this.VariablesTab = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.variablesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTypesGridView)).BeginInit();
            this.panelBtn.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.DataTypesTab.SuspendLayout();
            this.VariablesTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // variablesGridView
            // 
            this.variablesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.variablesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.variablesNames,
            this.EditableVariables,
            this.VisibleVariables});
            this.variablesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variablesGridView.Location = new System.Drawing.Point(3, 3);
            this.variablesGridView.Name = "variablesGridView";
            this.variablesGridView.Size = new System.Drawing.Size(379, 326);
            this.variablesGridView.TabIndex = 1;
            // 
            // variablesNames
            // 
            this.variablesNames.HeaderText = "Variables";
            this.variablesNames.Name = "variablesNames";
            // 
            // EditableVariables
            // 
            this.EditableVariables.HeaderText = "Allow edit";
            this.EditableVariables.Name = "EditableVariables";
            // 
            // VisibleVariables
            // 
            this.VisibleVariables.HeaderText = "Allow view";
            this.VisibleVariables.Name = "VisibleVariables";
            // 
            // dataTypesGridView
            // 
            this.dataTypesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataTypesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataTypesNames,
            this.EditDataTypes,
            this.ViewDataTypes});
            this.dataTypesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTypesGridView.Location = new System.Drawing.Point(3, 3);
            this.dataTypesGridView.Name = "dataTypesGridView";
            this.dataTypesGridView.Size = new System.Drawing.Size(379, 326);
            this.dataTypesGridView.TabIndex = 0;
            // 
            // DataTypesNames
            // 
            this.DataTypesNames.HeaderText = "Data Types";
            this.DataTypesNames.Items.AddRange(new object[] {
            "Integer",
            "Real number",
            "Yes/No",
            "Database code",
            "Real number list",
            "Variables List",
            "Article",
            "Fixed glazing",
            "Choice"});
            this.DataTypesNames.Name = "DataTypesNames";
            this.DataTypesNames.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DataTypesNames.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // EditDataTypes
            // 
            this.EditDataTypes.HeaderText = "Allow edit";
            this.EditDataTypes.Name = "EditDataTypes";
            // 
            // ViewDataTypes
            // 
            this.ViewDataTypes.HeaderText = "Allow view";
            this.ViewDataTypes.Name = "ViewDataTypes";
            // 
            // panelBtn
            // 
            this.panelBtn.BackColor = System.Drawing.SystemColors.Control;
            this.panelBtn.Controls.Add(this.Cancel_BTN);
            this.panelBtn.Controls.Add(this.OK_BTN);
            this.panelBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBtn.Location = new System.Drawing.Point(0, 358);
            this.panelBtn.Margin = new System.Windows.Forms.Padding(5);
            this.panelBtn.Name = "panelBtn";
            this.panelBtn.Size = new System.Drawing.Size(393, 49);
            this.panelBtn.TabIndex = 7;
            // 
            // Cancel_BTN
            // 
            this.Cancel_BTN.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Cancel_BTN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel_BTN.BackColor = System.Drawing.Color.Transparent;
            this.Cancel_BTN.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Cancel_BTN.Location = new System.Drawing.Point(230, 14);
            this.Cancel_BTN.Name = "Cancel_BTN";
            this.Cancel_BTN.Size = new System.Drawing.Size(75, 23);
            this.Cancel_BTN.TabIndex = 1;
            this.Cancel_BTN.Text = "Cancel";
            this.Cancel_BTN.UseVisualStyleBackColor = false;
            this.Cancel_BTN.Click += new System.EventHandler(this.On_Cancel_BT_Click);
            // 
            // OK_BTN
            // 
            this.OK_BTN.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OK_BTN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OK_BTN.BackColor = System.Drawing.Color.Transparent;
            this.OK_BTN.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OK_BTN.Location = new System.Drawing.Point(311, 14);
            this.OK_BTN.Name = "OK_BTN";
            this.OK_BTN.Size = new System.Drawing.Size(75, 23);
            this.OK_BTN.TabIndex = 0;
            this.OK_BTN.Text = "OK";
            this.OK_BTN.UseVisualStyleBackColor = false;
            this.OK_BTN.Click += new System.EventHandler(this.On_Ok_BT_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.DataTypesTab);
            this.tabControl.Controls.Add(this.VariablesTab);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(393, 358);
            this.tabControl.TabIndex = 8;
            // 
            // DataTypesTab
            // 
            this.DataTypesTab.Controls.Add(this.dataTypesGridView);
            this.DataTypesTab.Location = new System.Drawing.Point(4, 22);
            this.DataTypesTab.Name = "DataTypesTab";
            this.DataTypesTab.Padding = new System.Windows.Forms.Padding(3);
            this.DataTypesTab.Size = new System.Drawing.Size(385, 332);
            this.DataTypesTab.TabIndex = 0;
            this.DataTypesTab.Text = "Data types";
            this.DataTypesTab.UseVisualStyleBackColor = true;
            // 
            // VariablesTab
            // 
            this.VariablesTab.Controls.Add(this.variablesGridView);
            this.VariablesTab.Location = new System.Drawing.Point(4, 22);
            this.VariablesTab.Name = "VariablesTab";
            this.VariablesTab.Padding = new System.Windows.Forms.Padding(3);
            this.VariablesTab.Size = new System.Drawing.Size(385, 332);
            this.VariablesTab.TabIndex = 1;
            this.VariablesTab.Text = "Variables";
            this.VariablesTab.UseVisualStyleBackColor = true;
            // 
            // HVariablesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(393, 407);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelBtn);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "HVariablesView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit variable permissions";
            ((System.ComponentModel.ISupportInitialize)(this.variablesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTypesGridView)).EndInit();
            this.panelBtn.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.DataTypesTab.ResumeLayout(false);
            this.VariablesTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
