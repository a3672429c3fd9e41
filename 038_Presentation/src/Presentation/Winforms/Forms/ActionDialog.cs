using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms.Properties;
using Presentation.Winforms.Translation;


namespace Presentation.Winforms.Forms
{
    public partial class ActionDialog : Form
    {
        /// <summary>
        /// Represents the action associated with this instance of the ActionDialog class.
        /// </summary>
        /// <remarks>
        /// This field is initialized in the constructor of the ActionDialog class and is immutable, meaning its value cannot be changed once set.
        /// The ActionDialog class uses this object to load and manage action-related data (such as Type, Side, RowType, InsertionPoint, and Comment)
        /// and update these data when the user interacts with the controls on the dialog.
        /// </remarks>
        private readonly H_ActionExpressionPtr _action;

        /// <summary>
        /// This constructor uses a new action. It loads no variable lines and neither translates
        /// nor loads the action into the controls.
        /// </summary>
        public ActionDialog()
        {
            InitializeComponent();
            _action = new H_ActionExpressionPtr();
            LoadComboBoxItems();
        }

        /// <summary>
        /// Initializes a new instance of the ActionDialog class with a specified H_ActionExpressionPtr.
        /// </summary>
        /// <param name="action">The action to be associated with this dialog. This action's type, side plane type, row type, insertion point type, and comment will be loaded into the dialog's controls.</param>
        public ActionDialog(H_ActionExpressionPtr action)
        {
            InitializeComponent();
            _action = action;
            action.Reset();

            // Reset rewinds the action's variable list. NextItem returns null after the last
            // variable, which ends the loop. With no variables, no line is added.
            while (true)

            {
                H_VariableActionPtr variableAction = action.NextItem();
                if (variableAction == null) {break;}
                ActionVariableLine line = new ActionVariableLine(variableAction);
                flpLineActionVariable.Controls.Add(line);
                line.OnAskRemoveLine += Line_OnAskRemoveLine;
                line.Margin = new Padding(0);
            }

            // Combo boxes are filled before LoadAction so the row type index it sets exists.
            LoadComboBoxItems();
            LoadAction();
            Translate();
            RefreshIndex();
        }

        /// <summary>
        /// Translates the text of the form and its controls into the selected language.
        /// </summary>
        /// <remarks>
        /// The method uses the Presentation.Winforms.Translation.H_Translate class to retrieve the translation for each text element.
        /// The translations are retrieved based on the context and index, and the default text is used if no translation is found.
        /// </remarks>
        private void Translate()
        {
            string context = "ACTIONTX";
            H_Translate hTranslate = new H_Translate(context);
            hTranslate.Begin();

            this.Text = hTranslate.TranslateMessage(context, 0, "_Alucam macro");
            lbType.Text = hTranslate.TranslateMessage(context, 1, "_Type");
            lbSide.Text = hTranslate.TranslateMessage(context, 6, "_Side");
            lbRowType.Text = hTranslate.TranslateMessage(context, 5, "_Row type");
            lbInsP.Text = hTranslate.TranslateMessage(context, 8, "_Insertion point");
            lbComment.Text = hTranslate.TranslateMessage(context, 9, "_Comment");
            btOK.Text = hTranslate.TranslateMessage(context, 21, "_Close");

            hTranslate.End();
        }


        private void Line_OnAskRemoveLine(object sender, EventArgs e)
        {
            // The variable is removed from the action before its line leaves the panel.
            // RefreshIndex then renumbers the remaining lines.
            _action.SuppressVariable(((ActionVariableLine)sender).ActionVariable);
            flpLineActionVariable.Controls.Remove((ActionVariableLine)sender);
            RefreshIndex();
            // The dialog's height is header plus footer plus the variable lines. For example, 144
            // + 145 + the lines' height. The form's MinimumSize and MaximumSize keep it between
            // 330 and 800.
            this.Height = pnHeader.Height + pnFooter.Height + flpLineActionVariable.Height;
        }

        /// <summary>
        /// Loads the action details into the form's controls.
        /// </summary>
        /// <remarks>
        /// The method sets the text of the comment box, the selected index of the row type combo box, and the text of the type text box
        /// to match the properties of the action.
        /// </remarks>
        private void LoadAction()
        {
            rtbComment.Text = _action.Comment;
            // This sets the index, not the value. It works only because the row type keys 0 to 4
            // sit at list positions 0 to 4. It also raises cbRowType_SelectedIndexChanged, which
            // sets the pbRowType state.
            cbRowType.SelectedIndex = _action.RowType;
            tbType.Text = _action.Type.ToString();

        }

        /// <summary>
        /// Loads all items into the ComboBox controls 
        /// For each ComboBox control, it also sets up event handlers for when the selected index changes.
        /// Also sets up event handlers for when the selected index of the "Side" ComboBox changes.
        /// It does not return anything. Instead, it directly manipulates the form's controls.
        /// </summary>

        private void LoadComboBoxItems()
        {
            //Fill CombobBox with Side Perpandicular, Plane Variables ect
            string context = "KNTEB_TYPE";
            H_Translate translate = new H_Translate(context);
            translate.Begin();

            cbSide.ValueMember = "Key";
            cbSide.DisplayMember = "Value";

            // The keys are the side plane type values stored in the action. They differ from the
            // translation indexes (key 3 uses message 7). The list shows them in insertion order.
            var dictSide = new Dictionary<int, string> {
                            { 1, translate.TranslateMessage(context, 1, "_Perpendicular to axis of the edge") },
                            { 2, translate.TranslateMessage(context, 2, "_Plane of an edge") },
                            { 3, translate.TranslateMessage(context, 7, "_Refpoint of an edge") },
                            { 4, translate.TranslateMessage(context, 3, "_Bisector of an angle") },
                            { 5, translate.TranslateMessage(context, 4, "_Two lines") },
                            { 6, translate.TranslateMessage(context, 6, "_Point + normal") },
                            { 7, translate.TranslateMessage(context, 5, "_Plane variable (node)") },
                            { 8, translate.TranslateMessage(context, 8, "_Plane variable (Construction)") }
            };
            // Assigning DataSource selects the first item and raises SelectedIndexChanged, which
            // would write that item's key into the action. The handler is detached while binding
            // and reattached afterwards, so it stays subscribed exactly once.
            cbSide.SelectedIndexChanged -= cbSide_SelectedIndexChanged;
            cbSide.DataSource = new BindingSource(dictSide, null);
            cbSide.SelectedIndexChanged += cbSide_SelectedIndexChanged;

            context = "KNTPT_TYPE";
            cbInsertionPoint.ValueMember = "Key";
            cbInsertionPoint.DisplayMember = "Value";

            // Key 4 is inserted first, so "Node point" is the top entry. Key 5 takes its text from
            // the COMBOBOX context.
            var dictInsertionPoint = new Dictionary<int, string> {
                                { 4, translate.TranslateMessage(context, 4, "_Node point") },
                                { 1, translate.TranslateMessage(context, 1, "_Intersection: plane / line") },
                                { 2, translate.TranslateMessage(context, 2, "_Intersection: line / line") },
                                { 3, translate.TranslateMessage(context, 3, "_Point with an offset") },
                                { 5, translate.TranslateMessage("COMBOBOX", 50, "_Point variable") }
            };
            cbInsertionPoint.SelectedIndexChanged -= cbInsertionPoint_SelectedIndexChanged;
            cbInsertionPoint.DataSource = new BindingSource(dictInsertionPoint, null);
            cbInsertionPoint.SelectedIndexChanged += cbInsertionPoint_SelectedIndexChanged;

            context = "TREATMENT";
            cbRowType.ValueMember = "Key";
            cbRowType.DisplayMember = "Value";

            var dictRowType = new Dictionary<int, string> {
                                { 0, translate.TranslateMessage(context, 46, "_Single treatment") },
                                { 1, translate.TranslateMessage(context, 47, "_Row: distance") },
                                { 2, translate.TranslateMessage(context, 48, "_Row: distance and quantity") },
                                { 3, translate.TranslateMessage(context, 49, "_Row: area and quantity") },
                                { 4, translate.TranslateMessage(context, 50, "_Row: list") }
            };
            cbRowType.SelectedIndexChanged -= cbRowType_SelectedIndexChanged;
            cbRowType.DataSource = new BindingSource(dictRowType, null);
            cbRowType.SelectedIndexChanged += cbRowType_SelectedIndexChanged;

            translate.End();
        }
        /// <summary>
        /// Handles the Click event for the AddVariable button.
        /// This method adds a new instance of a line to the FlowLayoutPanel and rest of the code.
        /// </summary>
        private void pbAddVariable_Click(object sender, EventArgs e)
        {
            H_VariableActionPtr newVariable = _action.AddVariable();
            ActionVariableLine line = new ActionVariableLine(newVariable);
            line.OnAskRemoveLine += Line_OnAskRemoveLine;
            // Zero margin keeps the lines flush, so the panel height is just the sum of the line
            // heights.
            line.Margin = new Padding(0); //Reduce margin between lines
            flpLineActionVariable.Controls.Add(line);
            RefreshIndex();
            this.Height = pnHeader.Height + pnFooter.Height + flpLineActionVariable.Height;
        }

        private void RefreshIndex()
        {
            // Layout is suspended so the panel is laid out once, not once per index change.
            flpLineActionVariable.SuspendLayout();
            int index = 0;
            foreach (ActionVariableLine actionVariableLineElement in flpLineActionVariable.Controls)
            {
                // The index is the line's position in the panel. Removing the middle of three
                // lines leaves indexes 0 and 1.
                actionVariableLineElement.Index = index;

                index ++;
            }

            flpLineActionVariable.ResumeLayout();
        }

        private void pbSide_Click(object sender, EventArgs e)
        {
            // BeginInvoke defers the edit until this click handler has returned.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                _action.EditSideP();
            }));
        }

        private void pbRowType_Click(object sender, EventArgs e)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                _action.EditRowType();
            }));
        }

        private void pbInsp_Click(object sender, EventArgs e)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                _action.EditInsP();
            }));
        }
        private void cbInsertionPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            int type = (int)cbInsertionPoint.SelectedValue;

            // The comparison stops the Activated reload from writing the same value back into the
            // action.
            if (type != _action.InsertionPointType)
            {
                _action.InsertionPointType = type;
            }
        }


        private void cbSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            int type = (int)cbSide.SelectedValue;
            if (type != _action.SidePlaneType)
            {
                _action.SidePlaneType = type;
            }
        }
        private void cbRowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int type = (int)cbRowType.SelectedValue;
            if (type != _action.RowType)
            {
                _action.RowType = type;
            }
            
            // The row type edit button is enabled only for key 1 (row: distance).
            if (cbRowType.SelectedValue != null && (int)cbRowType.SelectedValue == 1)
            {
                pbRowType.Enabled = true;
            }
            else
            {
                pbRowType.Enabled = false;
            }
        }

        private void ActionDialog_Activated(object sender, EventArgs e)
        {
            // Reloads the three combo boxes from the action whenever the form is activated, so
            // changes made to the action elsewhere show up here. Each assignment raises
            // SelectedIndexChanged.
            cbSide.SelectedValue = _action.SidePlaneType;
            cbInsertionPoint.SelectedValue = _action.InsertionPointType;
            cbRowType.SelectedValue = _action.RowType;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event handler for when the rich text box control has been validated.
        /// It sets the comment property of the action to the text in the rich text box control.
        /// </summary>
        private void rtbComment_Validated(object sender, EventArgs e)
        {
            _action.Comment = rtbComment.Text;
        }
        
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the dialog. Returning true marks the key as handled so it is not
            // processed further.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

    }
}
