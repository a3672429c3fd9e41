/*
 * Places controls on a fixed grid: each row sits 28 pixels below the one before it, with a caption
 * box 80 wide and a field 100 wide. AddButtons must come last because it sizes the dialog from the
 * button row.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GdiDrawingControl.CadDrawing
{
    /// <summary>
    /// Lays out the small input dialogs of the CAD tools: rows of a caption and a field, then a
    /// Done (OK) and a Cancel button.
    /// </summary>
    internal static class PositioningDialogLayout
    {
        private const int RowHeight = 28;
        private const int Margin = 8;

        internal static void AddRow(Form dialog, string caption, Control field, int row)
        {
            AddRow(dialog, new Label { Text = caption, TextAlign = ContentAlignment.MiddleLeft }, field, row);
        }

        internal static void AddRow(Form dialog, Control left, Control right, int row)
        {
            // Row 0 starts at y 8 and row 2 at 8 + 2 * 28 = 64.
            int y = Margin + row * RowHeight;
            left.SetBounds(Margin, y, 80, 22);
            right.SetBounds(Margin + 88, y, 100, 22);
            dialog.Controls.Add(left);
            dialog.Controls.Add(right);
        }

        internal static void AddButtons(Form dialog, int row)
        {
            // For row 2 the buttons sit at y 68 and the client area ends up 68 + 24 + 8 = 100
            // high.
            int y = Margin + row * RowHeight + 4;
            var done = new Button { Text = CultureData.Done, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = CultureData.Cancel, DialogResult = DialogResult.Cancel };
            done.SetBounds(Margin, y, 88, 24);
            cancel.SetBounds(Margin + 100, y, 88, 24);
            dialog.Controls.Add(done);
            dialog.Controls.Add(cancel);
            // Enter triggers Done and Escape triggers Cancel, and each closes the dialog with its
            // DialogResult.
            dialog.AcceptButton = done;
            dialog.CancelButton = cancel;
            dialog.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // With Manual start position the dialog opens at the Location the caller sets.
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.ShowInTaskbar = false;
            // The width is 8 + 188 + 8 = 204: the field of a row ends at 8 + 88 + 100 = 196, and
            // the margin is added after it.
            dialog.ClientSize = new Size(2 * Margin + 188, y + 24 + Margin);
        }
    }
}
