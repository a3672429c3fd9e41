// Replacement for DevComponents WpfEditors, written from its callers (part 043; not the maker's
// code): a palette of colours; pressing the mouse on one makes it the selected colour before the
// control's MouseLeftButtonDown handlers run.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
    public class ColorItemSelector : Control
    {
        private static readonly Color[] Palette =
        {
            Colors.White, Colors.Black, Colors.Gray, Colors.Silver, Colors.Red, Colors.Orange, Colors.Yellow, Colors.Lime,
            Colors.Green, Colors.Cyan, Colors.Blue, Colors.Navy, Colors.Magenta, Colors.Purple, Colors.Brown, Colors.Pink,
        };

        private readonly UniformGrid _grid = new UniformGrid { Columns = 8 };

        public ColorItemSelector()
        {
            foreach (var color in Palette)
                _grid.Children.Add(new Border { Background = new SolidColorBrush(color), Width = 16, Height = 16, Margin = new Thickness(1), BorderBrush = Brushes.DarkGray, BorderThickness = new Thickness(1), Tag = color });
            AddVisualChild(_grid);
        }

        /// <summary>The colour last picked; null until one is.</summary>
        public Color? SelectedColor { get; set; }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _grid;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _grid.Measure(constraint);
            return _grid.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _grid.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            var swatch = e.OriginalSource as Border;
            if (swatch != null && swatch.Tag is Color) SelectedColor = (Color)swatch.Tag;
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
