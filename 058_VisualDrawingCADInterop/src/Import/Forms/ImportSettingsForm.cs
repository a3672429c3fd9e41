/*
 * A modal dialog that asks for a scale factor and a number of decimals, and shows the width and
 * height of the given extent once it is scaled. The constructor builds a two-column table of
 * caption and control pairs and wires both spin boxes to ShowResultSize. It then calls
 * ShowResultSize once so the labels are filled before the form appears. The OK and Cancel buttons
 * set DialogResult, so after ShowDialog returns the caller reads Unit and Decimal.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Welnevan.Math.Geometry;

namespace VisualDrawing.CADInterop.Import.Forms
{
    /// <summary>
    /// Asks for the factor the imported drawing is scaled by and the decimals its sizes are shown
    /// with; the size of the result is shown as the factor changes.
    /// </summary>
    public class ImportSettingsForm : Form
    {
        private readonly AABB2 _extent;
        private readonly NumericUpDown _unit;
        private readonly NumericUpDown _decimals;
        private readonly Label _width;
        private readonly Label _height;

        /// <param name="extent">The extent of the drawing in file units.</param>
        public ImportSettingsForm(AABB2 extent)
        {
            _extent = extent;

            Text = CultureData.ImportSettingsForm;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            // A minimum of 0.0001 keeps the factor above zero, and four decimal places let that
            // smallest value be shown and typed.
            _unit = new NumericUpDown { DecimalPlaces = 4, Minimum = 0.0001m, Maximum = 1000000m, Value = 1m, Increment = 0.1m };
            _decimals = new NumericUpDown { Minimum = 0, Maximum = 8, Value = 2 };
            _width = new Label { AutoSize = true };
            _height = new Label { AutoSize = true };
            AddRow(layout, CultureData.LabelUnit, _unit);
            AddRow(layout, CultureData.LabelDecimals, _decimals);
            // The result-size row holds an empty label, so its caption works as a heading for the
            // width and height rows that follow.
            AddRow(layout, CultureData.ImportSettingsFormResultSize, new Label());
            AddRow(layout, CultureData.LabelWidth, _width);
            AddRow(layout, CultureData.LabelHeight, _height);

            var ok = new Button { Text = CultureData.btnOk, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = CultureData.btnCancel, DialogResult = DialogResult.Cancel };
            // The panel has two columns and fills them left to right, so OK goes under the
            // captions and Cancel goes under the controls.
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(layout);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _unit.ValueChanged += (sender, e) => ShowResultSize();
            _decimals.ValueChanged += (sender, e) => ShowResultSize();
            // ValueChanged does not fire for the initial values set above, so the preview is
            // filled here once by hand.
            ShowResultSize();
        }

        /// <summary>
        /// The factor the drawing is scaled by.
        /// </summary>
        public double Unit
        {
            get { return (double)_unit.Value; }
            // Clamps to the spin box range before assigning, because NumericUpDown throws when
            // given a value out of range. For example, 0 becomes 0.0001 and 5e6 becomes 1000000.
            // The cast to decimal still throws for NaN or infinity.
            set { _unit.Value = Math.Max(_unit.Minimum, Math.Min(_unit.Maximum, (decimal)value)); }
        }

        public int Decimal
        {
            get { return (int)_decimals.Value; }
            // Values outside 0..8 are clamped, so 12 becomes 8.
            set { _decimals.Value = Math.Max(_decimals.Minimum, Math.Min(_decimals.Maximum, value)); }
        }

        private static void AddRow(TableLayoutPanel layout, string caption, Control control)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        private void ShowResultSize()
        {
            // The digit count is formatted with the invariant culture so the format string is
            // always like "F2". With a width of 120.5, Unit 2 and Decimal 2, the width label reads
            // 241.00 (or 241,00 where the current culture uses a comma).
            string format = "F" + Decimal.ToString(CultureInfo.InvariantCulture);
            _width.Text = (_extent.Width * Unit).ToString(format, CultureInfo.CurrentCulture);
            _height.Text = (_extent.Height * Unit).ToString(format, CultureInfo.CurrentCulture);
        }
    }
}
