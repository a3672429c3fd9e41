// Replacement for DevComponents WpfRibbon, written from its callers (part 043; not the maker's
// code): a ribbon window, the ribbon as a tab control, its tabs and bars laying out their children
// in a row, and a button that can show a checked state.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace DevComponents.WpfRibbon
{
    public class RibbonWindow : Window
    {
    }

    /// <summary>The ribbon: one tab page per RibbonTab.</summary>
    public class Ribbon : TabControl
    {
    }

    /// <summary>A tab of the ribbon; its children stand in a row.</summary>
    [ContentProperty("Children")]
    public class RibbonTab : TabItem
    {
        private readonly StackPanel _panel = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonTab()
        {
            Content = _panel;
        }

        public UIElementCollection Children
        {
            get { return _panel.Children; }
        }
    }

    /// <summary>A titled group of commands; its children stand in a row.</summary>
    [ContentProperty("Children")]
    public class RibbonBar : GroupBox
    {
        private readonly StackPanel _panel = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonBar()
        {
            Content = _panel;
        }

        public UIElementCollection Children
        {
            get { return _panel.Children; }
        }
    }

    /// <summary>A button showing its Header; IsChecked shows it pressed and is left to the caller to set.</summary>
    public class ButtonDropDown : ToggleButton
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(ButtonDropDown), new PropertyMetadata(null, (d, e) => ((ButtonDropDown)d).Content = e.NewValue));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        protected override void OnToggle()
        {
        }
    }
}
