/*
 * A group box whose caption is a check box: Text and Checked pass straight through to that check
 * box. Every other child control is enabled only while the box is checked. A control added later
 * takes the current state when it arrives. Each change of the check state re-applies that state to
 * all children before CheckedChanged is raised, so handlers already see the children updated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A GroupBox whose title (Text) is a check box: unchecking it disables the controls inside.
    /// </summary>
    public class VelranexCheckGroupBox : GroupBox
    {
        private readonly CheckBox checkBox = new CheckBox();

        public event EventHandler CheckedChanged;

        public VelranexCheckGroupBox()
        {
            checkBox.AutoSize = true;
            checkBox.Location = new Point(8, 0);
            checkBox.CheckedChanged += (s, e) => OnCheckedChanged(e);
            Controls.Add(checkBox);
        }

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }

        public override string Text
        {
            get { return checkBox.Text; }
            set { checkBox.Text = value; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The constructor adds the check box itself while it is still unchecked, and this test
            // keeps it enabled; otherwise it could never be checked again.
            if (e.Control != checkBox)
                e.Control.Enabled = Checked;
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            foreach (Control control in Controls)
                if (control != checkBox)
                    control.Enabled = Checked;
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }
}
