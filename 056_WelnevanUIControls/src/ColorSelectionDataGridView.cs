/*
 * Paints colour swatches into the first column of a grid, reading from a copy of the colours taken
 * at construction, so later changes to the caller's sequence are not seen.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// The colour list of a ColorSelectionDialog page: row i shows colours[i] as a swatch in its
    /// first column.
    /// </summary>
    public class ColorSelectionDataGridView : DataGridView
    {
        private readonly List<Color> _colors;

        public ColorSelectionDataGridView(IEnumerable<Color> colors)
        {
            _colors = new List<Color>(colors);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            // The header row has index -1, and rows past the colour list keep the default
            // painting.
            if (e.ColumnIndex != 0 || e.RowIndex < 0 || e.RowIndex >= _colors.Count)
                return;
            e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            Rectangle swatch = e.CellBounds;
            // Shrinks the cell by 4 pixels left and right and 3 top and bottom: a 100 by 22 cell
            // gives a 92 by 16 swatch.
            swatch.Inflate(-4, -3);
            using (var brush = new SolidBrush(_colors[e.RowIndex]))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(Pens.Black, swatch);
            e.Handled = true;
        }
    }
}
