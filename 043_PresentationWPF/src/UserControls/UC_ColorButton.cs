using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// A small button showing a colour (a fill or a font colour).
    /// </summary>
    public class UC_ColorButton : Button
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(nameof(Color), typeof(Color), typeof(UC_ColorButton), new FrameworkPropertyMetadata(Colors.Black, (d, e) => ((UC_ColorButton)d)._swatch.Fill = new SolidColorBrush((Color)e.NewValue)));

        private readonly Rectangle _swatch = new Rectangle { Width = 16, Height = 16, Stroke = Brushes.Gray, Fill = Brushes.Black };

        public UC_ColorButton()
        {
            Content = _swatch;
            Padding = new Thickness(2);
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }
    }
}
