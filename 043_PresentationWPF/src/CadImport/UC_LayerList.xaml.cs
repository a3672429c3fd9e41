/*
 * A WPF user control shows layer items in a ListView and keeps each item's _selected flag in step
 * with what the ListView has selected. BindData replaces the list and preselects the first item.
 * SelectLayerByName moves the selection to a named layer, and the SelectionChanged handler sets
 * and clears flags as the user clicks. ColorConverter turns a System.Drawing.Color into a WPF
 * brush for display, and a WPF Color back into a System.Drawing.Color.
 */
using Kernel.dotnet.Cad.CadImport;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Kernel.dotnet;
using System.Windows.Input;

namespace Presentation.WPF.CadImport
{
    /// <summary>
    /// Interaction logic for UC_LayerList.xaml
    /// </summary>
    public partial class UC_LayerList : UserControl
    {
        private System.Collections.Generic.List<LayerListViewItem> _layerItemList;

        public UC_LayerList()
        {
            _layerItemList = new List<LayerListViewItem>();
            InitializeComponent();

            translate();
        }

        private void translate()
        {
            HN_Localization loc = new HN_Localization("CAD_IMPORT");

            lLayers.Content = loc.Translate((int)Ctc_CadImportTranslation.__Layers);
        }

        public void BindData(System.Collections.Generic.List<LayerListViewItem> list)
        {
            _layerItemList = list;

            // WPF throws if ItemsSource is set while the Items collection still holds entries
            // added directly, so those entries are cleared first; once ItemsSource is in use, this
            // step is skipped.
            if (lv_Layers.ItemsSource == null)
                lv_Layers.Items.Clear();
            lv_Layers.ItemsSource = _layerItemList;
            // An empty list leaves SelectedLayer at its previous value.
            if (_layerItemList.Count > 0)
            {
                var item = _layerItemList[0];
                if (item != null)
                {
                    // Setting SelectedItem also raises SelectionChanged, whose handler sets the
                    // same flag and property again.
                    lv_Layers.SelectedItem = item;
                    SelectedLayer = item;
                    item._selected = true;
                }
            }
        }

        public LayerListViewItem SelectedLayer { get; set; }
        public void SelectLayerByName(string name)
        {
            // Only the first item whose name matches exactly is selected; if no name matches, the
            // current selection stays as it is.
            foreach (var layerItem in _layerItemList)
            {
                if (layerItem._name == name)
                {
                    // Every flag is cleared first, so afterwards only the matched item is flagged.
                    foreach (var helper in _layerItemList)
                    {
                        helper._selected = false;
                    }
                    lv_Layers.SelectedItem = layerItem;
                    SelectedLayer = layerItem;
                    layerItem._selected = true;
                    break;
                }
            }
        }

        private void SelectLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void lv_Layers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item becomes SelectedLayer; any further added items keep their
            // old flags.
            if (e.AddedItems.Count > 0)
            {
                var added = (LayerListViewItem)e.AddedItems[0];
                added._selected = true;
                SelectedLayer = added;
            }
            for (int i = 0; i < e.RemovedItems.Count; i++)
            {
                var removed = (LayerListViewItem)e.RemovedItems[i];
                removed._selected = false;
            }
        }
    }

    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a System.Drawing.Color, or the unboxing cast throws.
            var colorData = (System.Drawing.Color)value;
            var myColor = System.Windows.Media.Color.FromArgb(colorData.A, colorData.R, colorData.G, colorData.B);
            BrushConverter converter = new BrushConverter();
            // Color.ToString yields "#AARRGGBB", which BrushConverter parses into a solid brush;
            // for example, opaque red (255,255,0,0) becomes "#FFFF0000".
            Brush cc = (Brush)converter.ConvertFromString(myColor.ToString());
            
            return cc;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects a WPF Color rather than a brush and copies its four channels unchanged.
            var colorData = (System.Windows.Media.Color)value;
            var dbColor = System.Drawing.Color.FromArgb(colorData.A, colorData.R, colorData.G, colorData.B);
            return dbColor;
        }
    }
}
