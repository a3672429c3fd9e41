/*
 * A row control for one sum list category, built in code: a check box on the left, E/S/P/X buttons
 * on the right, and the name filling the space between. Its data context supplies Name and
 * IsChecked through bindings and is copied into Tag whenever it changes. Every button and the
 * check box raise their own routed event with this control as source. One handler on a parent list
 * can therefore serve all rows and read the category from the source's Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Kernel.dotnet.SumList;

namespace Presentation.WPF.SumList.UserControls
{
    /// <summary>
    /// A category of the sum list's list: a check box, its name and buttons to edit, save, print
    /// and delete it. The buttons and the check box raise bubbling events with the item as
    /// source; its Tag is the category.
    /// </summary>
    public class UC_CategoryItem : UserControl
    {
        /// <summary>
        /// Each event is registered once for the type and bubbles up the visual tree; the CLR
        /// events below only attach and detach handlers on it.
        /// </summary>
        public static readonly RoutedEvent EditCategoryEvent = EventManager.RegisterRoutedEvent(nameof(EditCategory), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_CategoryItem));
        public static readonly RoutedEvent SaveCategoryEvent = EventManager.RegisterRoutedEvent(nameof(SaveCategory), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_CategoryItem));
        public static readonly RoutedEvent PrintCategoryEvent = EventManager.RegisterRoutedEvent(nameof(PrintCategory), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_CategoryItem));
        public static readonly RoutedEvent DeleteCategoryEvent = EventManager.RegisterRoutedEvent(nameof(DeleteCategory), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_CategoryItem));
        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent(nameof(ItemSelected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_CategoryItem));

        private readonly CheckBox _check = new CheckBox { VerticalAlignment = VerticalAlignment.Center };

        public UC_CategoryItem()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(_check, Dock.Left);
            panel.Children.Add(_check);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(buttons, Dock.Right);
            buttons.Children.Add(Button("E", EditCategoryEvent));
            buttons.Children.Add(Button("S", SaveCategoryEvent));
            buttons.Children.Add(Button("P", PrintCategoryEvent));
            buttons.Children.Add(Button("X", DeleteCategoryEvent));
            panel.Children.Add(buttons);
            TextBlock name = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };
            name.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            // Added last, so the DockPanel gives the name the space left between the check box and
            // the buttons.
            panel.Children.Add(name);
            Content = panel;

            _check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay });
            // Click follows the toggle, so by the time ItemSelected is raised, IsChecked already
            // holds the new state and the two-way binding has written it. Changes that come in
            // through the binding raise no Click.
            _check.Click += (s, e) => RaiseEvent(new RoutedEventArgs(ItemSelectedEvent, this));
            // Tag becomes null when the data context is not a HN_SumListCategory.
            DataContextChanged += (s, e) => Tag = DataContext as HN_SumListCategory;
        }

        /// <summary>
        /// Each button captures its own routed event and raises it with this control, not the
        /// button, as source.
        /// </summary>
        private Button Button(string text, RoutedEvent routedEvent)
        {
            Button button = new Button { Content = text, Width = 20, Margin = new Thickness(1, 0, 0, 0) };
            button.Click += (s, e) => RaiseEvent(new RoutedEventArgs(routedEvent, this));
            return button;
        }

        public bool IsChecked
        {
            // The indeterminate (null) state counts as unchecked.
            get { return _check.IsChecked == true; }
        }

        public event RoutedEventHandler EditCategory { add { AddHandler(EditCategoryEvent, value); } remove { RemoveHandler(EditCategoryEvent, value); } }
        public event RoutedEventHandler SaveCategory { add { AddHandler(SaveCategoryEvent, value); } remove { RemoveHandler(SaveCategoryEvent, value); } }
        public event RoutedEventHandler PrintCategory { add { AddHandler(PrintCategoryEvent, value); } remove { RemoveHandler(PrintCategoryEvent, value); } }
        public event RoutedEventHandler DeleteCategory { add { AddHandler(DeleteCategoryEvent, value); } remove { RemoveHandler(DeleteCategoryEvent, value); } }
        public event RoutedEventHandler ItemSelected { add { AddHandler(ItemSelectedEvent, value); } remove { RemoveHandler(ItemSelectedEvent, value); } }
    }
}
