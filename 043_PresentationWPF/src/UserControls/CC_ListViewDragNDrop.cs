using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Presentation.WPF.UserControls.CustomEventArgs;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// A list view whose items can be dragged onto one another: dragging an item carries it (as
    /// data of its own type), and dropping it on an item raises ItemDrop with the target item.
    /// The list itself does not move anything; the handler does.
    /// </summary>
    public class CC_ListViewDragNDrop : ListView
    {
        public static readonly RoutedEvent ItemDropEvent = EventManager.RegisterRoutedEvent(nameof(ItemDrop), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CC_ListViewDragNDrop));

        private Point _dragStart;
        private object _dragged;

        /// <summary>Raised with a ListItemDropEventArgs when an item is dropped on another.</summary>
        public event RoutedEventHandler ItemDrop
        {
            add { AddHandler(ItemDropEvent, value); }
            remove { RemoveHandler(ItemDropEvent, value); }
        }

        public CC_ListViewDragNDrop()
        {
            AllowDrop = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _dragStart = e.GetPosition(this);
            ListViewItem row = RowAt(e.OriginalSource as DependencyObject);
            _dragged = row?.DataContext;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_dragged == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector moved = e.GetPosition(this) - _dragStart;
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            object dragged = _dragged;
            _dragged = null;
            DataObject data = new DataObject(dragged.GetType(), dragged);
            DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            ListViewItem target = RowAt(e.OriginalSource as DependencyObject);
            if (target != null)
                RaiseEvent(new ListItemDropEventArgs(ItemDropEvent, e.Data, target));
        }

        private static ListViewItem RowAt(DependencyObject element)
        {
            while (element != null && !(element is ListViewItem))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return element as ListViewItem;
        }
    }
}
