/*
 * Dialog for choosing how a real value in an H_VariableActionPtr is defined, either as a node
 * distance (type 0) or as an angle between nodes (type 1), and for showing the matching editor
 * control. Each editor control is given the action's DoubleExpression. Both constructors pick the
 * editor control from the action's Type. When the user changes the combo selection, the dialog
 * writes the new Type and TypeString back into the action object and swaps in a fresh editor
 * control. The dialog closes from its button or the Escape key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Presentation.Winforms.Translation;
using Presentation.Winforms.UserControls;
using Kernel.dotnet;

namespace Presentation.Winforms.Forms
{
    /// <summary>
    /// Form for edit a real expression : node distance , angle between nodes
    /// </summary>
    public class EditDoubleExpressionDialog : Form
    {
        /// <summary>
        /// Action object the dialog edits; with the second constructor it is the caller's own
        /// object, so Type and TypeString changes made here are visible to the caller.
        /// </summary>
        private H_VariableActionPtr _actionVariable;
        /// <summary>
        /// Editor control currently shown; it is replaced, not reused, each time the type changes.
        /// </summary>
        private UserControl _variableUserControl;

        private IContainer components;
        private ComboBox cbTypeVariable;
        private Label label1;
        private Panel pnHeader;
        private Panel pnFooter;
        private Button btOK;

        public EditDoubleExpressionDialog()
        {
            InitializeComponent();
            // A fresh action starts at type 0, so the combo shows its first entry and the distance
            // editor.
            _actionVariable = new H_VariableActionPtr();
            _actionVariable.Type = 0;
            _variableUserControl = new DoubleVariableDistance(_actionVariable.DoubleExpression);
            _variableUserControl.Dock = DockStyle.Top;
            // Must run after _actionVariable is set, because LoadCombobox reads its Type to select
            // the combo entry.
            LoadCombobox();
            Controls.Add(_variableUserControl);
            this.Translate();
            // Docked controls are laid out from the highest child index down, so the order
            // pnFooter(0), editor(1), pnHeader(2) puts the header first, the editor below it and
            // the footer last.
            Controls.SetChildIndex(_variableUserControl, 1);
        }

        public EditDoubleExpressionDialog(H_VariableActionPtr actionVariable)
        {
            InitializeComponent();
            _actionVariable = actionVariable;
            LoadCombobox();
            // Type 0 maps to the distance editor and type 1 to the angle editor, matching the
            // combo keys.
            switch (actionVariable.Type)
            {
                case 0:
                    _variableUserControl = new DoubleVariableDistance(_actionVariable.DoubleExpression);
                    break;
                case 1:
                    _variableUserControl = new DoubleVariableAngle(_actionVariable.DoubleExpression);
                    break;
            }
            _variableUserControl.Dock = DockStyle.Top;
            // Suspending layout lets the add and the reorder be docked in one pass.
            SuspendLayout();
            Controls.Add(_variableUserControl);
            this.Translate();
            Controls.SetChildIndex(_variableUserControl, 1);
            ResumeLayout();
        }

        private void Translate()
        {
            String context = "EDITDOUBLEEXP";
            H_Translate translate = new H_Translate(context);
            translate.Begin();
            this.Text = translate.TranslateMessage(context, 0, "_Edit the Expression");
            translate.End();
        }

        private void LoadCombobox()
        {
            String context = "ACTIONTX";
            H_Translate translate = new H_Translate(context);
            cbTypeVariable.ValueMember = "Key";
            cbTypeVariable.DisplayMember = "Value";
            translate.Begin();
            Dictionary<int, string> types = new Dictionary<int, string>
            {
                { 0, translate.TranslateMessage(context, 19, "_Define real from node distance") },
                { 1, translate.TranslateMessage(context, 20, "_Define real from an angle between node") }
            };
            // The handler attached in InitializeComponent is detached while binding and
            // preselecting, so these changes don't rebuild the editor or overwrite TypeString; it
            // is reattached after, leaving one subscription.
            cbTypeVariable.SelectedIndexChanged -= new EventHandler(cbTypeVariable_SelectedIndexChanged);
            // BindingSource exposes the dictionary as KeyValuePair items, so with ValueMember
            // "Key" SelectedValue is the int key.
            cbTypeVariable.DataSource = new BindingSource(types, null);
            cbTypeVariable.SelectedIndex = _actionVariable.Type;
            cbTypeVariable.SelectedIndexChanged += new EventHandler(cbTypeVariable_SelectedIndexChanged);
            // The single button only closes the form, so it takes the generic "Close" text from
            // the button context.
            btOK.Text = translate.TranslateMessage("BUTT_TXT", 9, "_Close");
            translate.End();
        }

        private void cbTypeVariable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // TypeString stores the translated display text, not the key.
            _actionVariable.TypeString = cbTypeVariable.Text;
            _actionVariable.Type = (int)cbTypeVariable.SelectedValue;
            if (_variableUserControl != null)
            {
                // The old editor is removed first so only one editor sits between header and
                // footer.
                Controls.Remove(_variableUserControl);
            }
            switch ((int)cbTypeVariable.SelectedValue)
            {
                case 0:
                    _variableUserControl = new DoubleVariableDistance(_actionVariable.DoubleExpression);
                    break;
                case 1:
                    _variableUserControl = new DoubleVariableAngle(_actionVariable.DoubleExpression);
                    break;
            }
            _variableUserControl.Dock = DockStyle.Top;
            SuspendLayout();
            Controls.Add(_variableUserControl);
            Controls.SetChildIndex(_variableUserControl, 1);
            ResumeLayout();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Escape closes the dialog; returning true marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            cbTypeVariable = new ComboBox();
            label1 = new Label();
            pnHeader = new Panel();
            pnFooter = new Panel();
            btOK = new Button();
            pnHeader.SuspendLayout();
            pnFooter.SuspendLayout();
            SuspendLayout();
            // 
            // cbTypeVariable
            // 
            cbTypeVariable.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTypeVariable.DropDownWidth = 281;
            cbTypeVariable.FormattingEnabled = true;
            cbTypeVariable.Location = new Point(83, 12);
            cbTypeVariable.Name = "cbTypeVariable";
            cbTypeVariable.Size = new Size(349, 21);
            cbTypeVariable.TabIndex = 0;
            cbTypeVariable.SelectedIndexChanged += new EventHandler(cbTypeVariable_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 15);
            label1.Name = "label1";
            label1.Size = new Size(40, 13);
            label1.TabIndex = 1;
            label1.Text = "Type : ";
            // 
            // pnHeader
            // 
            pnHeader.Controls.Add(label1);
            pnHeader.Controls.Add(cbTypeVariable);
            pnHeader.Dock = DockStyle.Top;
            pnHeader.Location = new Point(0, 0);
            pnHeader.Name = "pnHeader";
            pnHeader.Size = new Size(444, 47);
            pnHeader.TabIndex = 2;
            // 
            // pnFooter
            // 
            pnFooter.Controls.Add(btOK);
            pnFooter.Dock = DockStyle.Top;
            pnFooter.Location = new Point(0, 47);
            pnFooter.Name = "pnFooter";
            pnFooter.Size = new Size(444, 34);
            pnFooter.TabIndex = 3;
            // 
            // btOK
            // 
            btOK.Location = new Point(366, 6);
            btOK.Name = "btOK";
            btOK.Size = new Size(75, 23);
            btOK.TabIndex = 9;
            btOK.Text = "_Close";
            btOK.UseVisualStyleBackColor = true;
            btOK.Click += new EventHandler(btOK_Click);
            // 
            // EditDoubleExpressionDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            ClientSize = new Size(444, 217);
            Controls.Add(pnFooter);
            Controls.Add(pnHeader);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(460, 39);
            Name = "EditDoubleExpressionDialog";
            ShowIcon = false;
            Text = "_Edit the expression";
            pnHeader.ResumeLayout(false);
            pnHeader.PerformLayout();
            pnFooter.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }

}
