using System;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms.Forms
{
    /// <summary>
    /// One variable of an action in the ActionDialog: its index and type, a button that edits its
    /// expression, and one that asks the dialog to remove it.
    /// </summary>
    public class ActionVariableLine : UserControl
    {
        private Label lbIndex;
        private TextBox tbType;
        private Button btEdit;
        private Button btRemove;
        private int _index;

        /// <summary>
        /// Raised by the remove button; the dialog removes the variable and the line.
        /// </summary>
        public event EventHandler OnAskRemoveLine;

        public H_VariableActionPtr ActionVariable { get; private set; }

        /// <summary>
        /// Position of the line in the dialog, shown as the variable's number.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                lbIndex.Text = "#" + value;
            }
        }

        public ActionVariableLine(H_VariableActionPtr actionVariable)
        {
            ActionVariable = actionVariable;
            lbIndex = new Label();
            tbType = new TextBox();
            btEdit = new Button();
            btRemove = new Button();
            SuspendLayout();
            lbIndex.Location = new Point(3, 6);
            lbIndex.Size = new Size(40, 13);
            tbType.Location = new Point(46, 3);
            tbType.Size = new Size(300, 20);
            tbType.ReadOnly = true;
            btEdit.Location = new Point(352, 2);
            btEdit.Size = new Size(30, 22);
            btEdit.Text = "...";
            btEdit.Click += new EventHandler(btEdit_Click);
            btRemove.Location = new Point(386, 2);
            btRemove.Size = new Size(30, 22);
            btRemove.Text = "-";
            btRemove.Click += new EventHandler(btRemove_Click);
            Controls.Add(lbIndex);
            Controls.Add(tbType);
            Controls.Add(btEdit);
            Controls.Add(btRemove);
            Size = new Size(420, 27);
            ResumeLayout(false);
            tbType.Text = actionVariable.TypeString;
        }

        private void btEdit_Click(object sender, EventArgs e)
        {
            using (EditDoubleExpressionDialog dialog = new EditDoubleExpressionDialog(ActionVariable))
            {
                dialog.ShowDialog(this);
            }
            tbType.Text = ActionVariable.TypeString;
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            OnAskRemoveLine?.Invoke(this, EventArgs.Empty);
        }
    }
}
