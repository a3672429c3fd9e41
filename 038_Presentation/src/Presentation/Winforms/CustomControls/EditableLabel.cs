using System;
using System.Windows.Forms;

namespace Presentation.Winforms.CustomControls
{
    /// <summary>
    /// A label whose text the user can edit in place when it is editable: a double click or a
    /// right click (as set) or BeginEdit puts a text box over it; Enter or leaving the box keeps
    /// the text, Escape drops it.
    /// </summary>
    public class EditableLabel : Label
    {
        private TextBox m_Editor;

        public bool Editable { get; set; }

        public bool TriggerOnDoubleClick { get; set; } = true;

        public bool TriggerOnRightClick { get; set; }

        public void BeginEdit()
        {
            if (!Editable || m_Editor != null || Parent == null)
            {
                return;
            }
            m_Editor = new TextBox { Text = Text, Font = Font, Bounds = Bounds };
            m_Editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    EndEdit(e.KeyCode == Keys.Enter);
                    e.SuppressKeyPress = true;
                }
            };
            m_Editor.Leave += (s, e) => EndEdit(true);
            Parent.Controls.Add(m_Editor);
            m_Editor.BringToFront();
            m_Editor.Focus();
        }

        private void EndEdit(bool keep)
        {
            TextBox editor = m_Editor;
            if (editor == null)
            {
                return;
            }
            m_Editor = null;
            if (keep)
            {
                Text = editor.Text;
            }
            editor.Parent?.Controls.Remove(editor);
            editor.Dispose();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (TriggerOnDoubleClick)
            {
                BeginEdit();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (TriggerOnRightClick && e.Button == MouseButtons.Right)
            {
                BeginEdit();
            }
        }
    }
}
