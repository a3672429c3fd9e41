using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Kernel.dotnet.SumList;

namespace Presentation.WPF.SumList.UserControls
{
    /// <summary>
    /// The row of quick access items above the sum list's grid: one per shown column, as wide as
    /// the column and in its place, scrolled with the grid. The items' ApplyFilter and
    /// DeleteColumn events bubble through it to the window.
    /// </summary>
    public class UC_QuickAccessMenu : UserControl
    {
        private readonly Canvas _canvas = new Canvas { ClipToBounds = true, Height = 24 };
        private readonly List<UC_QuickAccessItem> _items = new List<UC_QuickAccessItem>();
        private readonly List<double> _widths = new List<double>();
        private double _offset;

        public UC_QuickAccessMenu()
        {
            Content = _canvas;
        }

        /// <summary>The sum list the items' filters are made on.</summary>
        public HN_SumListManagement Manager { get; set; }

        /// <summary>The grid the items stand over: the data grid beside the menu in its panel.</summary>
        private DataGrid Grid
        {
            get
            {
                Panel panel = Parent as Panel;
                return panel?.Children.OfType<DataGrid>().FirstOrDefault();
            }
        }

        public void clearItems()
        {
            _items.Clear();
            _widths.Clear();
            _canvas.Children.Clear();
        }

        /// <summary>One item per shown column of the category, in the columns' order.</summary>
        public void generateAllItems(HN_SumListCategory category)
        {
            clearItems();
            DataGrid grid = Grid;
            if (category == null || Manager == null || grid == null)
                return;
            foreach (HN_SumListAttribute attribute in category.Attributes.Where(a => a.IsChecked && !a.IsInternal).OrderBy(a => a.DisplayIndex))
            {
                UC_QuickAccessItem item = new UC_QuickAccessItem(Manager, category, grid, attribute.Name, attribute.HasFilters) { Attribute = attribute };
                _items.Add(item);
                _widths.Add(0.0);
                _canvas.Children.Add(item);
            }
            Layout();
        }

        public void setItemWidth(int index, double width)
        {
            if (index < 0 || index >= _items.Count)
                return;
            _widths[index] = width;
            _items[index].Width = width;
            Layout();
        }

        public void showItem(int index)
        {
            if (index >= 0 && index < _items.Count)
                _items[index].SetVisibility(Visibility.Visible);
        }

        public void hideItem(int index)
        {
            if (index >= 0 && index < _items.Count)
                _items[index].SetVisibility(Visibility.Hidden);
        }

        /// <summary>Follows a column moved from one place to another.</summary>
        public void moveItem(int from, int to)
        {
            if (from < 0 || from >= _items.Count || to < 0 || to >= _items.Count)
                return;
            UC_QuickAccessItem item = _items[from];
            double width = _widths[from];
            _items.RemoveAt(from);
            _widths.RemoveAt(from);
            _items.Insert(to, item);
            _widths.Insert(to, width);
            Layout();
        }

        /// <summary>Follows the grid's horizontal scrolling.</summary>
        public void ScrollToGridPosition(ScrollChangedEventArgs e)
        {
            _offset = e.HorizontalOffset;
            Layout();
        }

        private void Layout()
        {
            DataGrid grid = Grid;
            double x = (grid != null ? grid.RowHeaderActualWidth : 0.0) - _offset;
            for (int i = 0; i < _items.Count; i++)
            {
                Canvas.SetLeft(_items[i], x);
                x += _widths[i];
            }
        }
    }
}
