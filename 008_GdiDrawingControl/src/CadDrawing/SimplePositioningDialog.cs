/*
 * A form that edits a 2D point: the constructor lays out an X row, a Y row and the buttons, then
 * fills the fields from the given position, and Point reads the edited values back.
 */
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;

namespace GdiDrawingControl.CadDrawing
{
    /// <summary>
    /// Asks for the coordinates of a point; the fields start at the given position.
    /// </summary>
    public class SimplePositioningDialog : Form
    {
        public DoubleTextBox XCoord { get; } = new DoubleTextBox();
        public DoubleTextBox YCoord { get; } = new DoubleTextBox();

        public SimplePositioningDialog(Vect2 position)
        {
            Text = CultureData.Positioning;
            PositioningDialogLayout.AddRow(this, "X", XCoord, 0);
            PositioningDialogLayout.AddRow(this, "Y", YCoord, 1);
            PositioningDialogLayout.AddButtons(this, 2);
            XCoord.DoubleValue = position.x;
            YCoord.DoubleValue = position.y;
        }

        /// <summary>
        /// A new vector is built on each read, so it holds whatever the fields contain at that
        /// moment.
        /// </summary>
        public Vect2 Point => new Vect2(XCoord.DoubleValue, YCoord.DoubleValue);
    }
}
