/*
 * Shows one cell of the price details grid as a text block styled from the cell's value, font
 * size, bold and italic flags, text and fill colours, alignment and visibility. Setting CellItem
 * moves the PropertyChanged subscription from the old cell to the new one and redraws. Any later
 * change of the bound cell redraws again through Show, which reads every style value anew from the
 * cell.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Kernel.dotnet;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// A cell of the price details grid: the cell's text in its font size, weight, style, colours
    /// and alignment, hidden when the cell is not visible; it follows the cell's changes.
    /// </summary>
    public class UC_CellText : UserControl
    {
        /// <summary>
        /// Changing this property runs OnCellItemChanged, which rewires the cell's change
        /// notifications.
        /// </summary>
        public static readonly DependencyProperty CellItemProperty = DependencyProperty.Register(nameof(CellItem), typeof(HN_ExcelCellPtr), typeof(UC_CellText), new FrameworkPropertyMetadata(null, OnCellItemChanged));

        private readonly TextBlock _text = new TextBlock { Padding = new Thickness(2, 0, 2, 0) };

        public UC_CellText()
        {
            Content = _text;
        }

        public HN_ExcelCellPtr CellItem
        {
            get { return (HN_ExcelCellPtr)GetValue(CellItemProperty); }
            set { SetValue(CellItemProperty, value); }
        }

        private static void OnCellItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UC_CellText control = (UC_CellText)d;
            HN_ExcelCellPtr old = e.OldValue as HN_ExcelCellPtr;
            // Unhooking the old cell stops changes of a cell that is no longer bound from
            // redrawing this control.
            if (old != null)
                old.PropertyChanged -= control.OnCellChanged;
            HN_ExcelCellPtr cell = e.NewValue as HN_ExcelCellPtr;
            if (cell != null)
                cell.PropertyChanged += control.OnCellChanged;
            control.Show();
        }

        private void OnCellChanged(object sender, PropertyChangedEventArgs e)
        {
            Show();
        }

        private void Show()
        {
            HN_ExcelCellPtr cell = CellItem;
            // With no cell, only the text is cleared; the earlier font, colours and visibility
            // stay as they were.
            if (cell == null)
            {
                _text.Text = string.Empty;
                return;
            }
            _text.Text = cell.Value;
            // Cell sizes are treated as points and turned into device-independent pixels at 96 per
            // inch: size 9 gives 9 × 96 / 72 = 12; zero or below falls back to 12.
            _text.FontSize = cell.Size > 0 ? cell.Size * 96.0 / 72.0 : 12.0;
            _text.FontWeight = cell.Bold ? FontWeights.Bold : FontWeights.Normal;
            _text.FontStyle = cell.Italic ? FontStyles.Italic : FontStyles.Normal;
            _text.Foreground = Brush(cell.Color, Colors.Black);
            Background = Brush(cell.FillColor, Colors.White);
            // Alignments other than these three, left ones included, are shown left-aligned.
            _text.TextAlignment = cell.Alignment == HN_ContentAlignment.CENTER ? TextAlignment.Center
                : cell.Alignment == HN_ContentAlignment.CENTER_RIGHT ? TextAlignment.Right
                : cell.Alignment == HN_ContentAlignment.JUSTIFY ? TextAlignment.Justify : TextAlignment.Left;
            // Hidden, not Collapsed, so the cell still takes up its space in the grid.
            Visibility = cell.Visible ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// A colour text the converter cannot parse gives the fallback colour instead of an error.
        /// </summary>
        private static Brush Brush(string color, Color fallback)
        {
            try
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            catch (System.FormatException)
            {
                return new SolidColorBrush(fallback);
            }
        }
    }
}
