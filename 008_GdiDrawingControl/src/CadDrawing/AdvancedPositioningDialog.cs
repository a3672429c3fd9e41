using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;

namespace GdiDrawingControl.CadDrawing
{
    /// <summary>
    /// Asks for the next point of a CAD tool, either as absolute coordinates or relative to the
    /// previous point. It opens in absolute mode at the current point; switching the mode
    /// converts the fields so they still name the same point.
    /// </summary>
    public class AdvancedPositioningDialog : Form
    {
        private readonly Vect2 _prevPoint;
        private readonly RadioButton _absolute = new RadioButton { Text = CultureData.Absolute, Checked = true };
        private readonly RadioButton _relative = new RadioButton { Text = CultureData.Relative };

        private readonly DoubleTextBox XCoord = new DoubleTextBox();
        private readonly DoubleTextBox YCoord = new DoubleTextBox();

        public AdvancedPositioningDialog(Vect2 prevPoint, Vect2 point, CadDrawingTool tool)
        {
            _prevPoint = prevPoint;
            Text = CultureData.Positioning;
            PositioningDialogLayout.AddRow(this, "X", XCoord, 0);
            PositioningDialogLayout.AddRow(this, "Y", YCoord, 1);
            PositioningDialogLayout.AddRow(this, _absolute, _relative, 2);
            PositioningDialogLayout.AddButtons(this, 3);
            XCoord.DoubleValue = point.x;
            YCoord.DoubleValue = point.y;
            _relative.CheckedChanged += (sender, e) => SwitchMode();
        }

        private bool IsRelative => _relative.Checked;

        public Vect2 Point
        {
            get
            {
                var typed = new Vect2(XCoord.DoubleValue, YCoord.DoubleValue);
                return IsRelative ? _prevPoint + typed : typed;
            }
        }

        private void SwitchMode()
        {
            Vect2 shift = IsRelative ? -1 * _prevPoint : _prevPoint;
            XCoord.DoubleValue += shift.x;
            YCoord.DoubleValue += shift.y;
        }
    }
}
