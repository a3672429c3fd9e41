/*
 * Shows imported DXF data in a viewer and a layer list so the user can pick one layer to import.
 * Assigning dxfInformation builds the scene, installs a layer-selection plugin and fills the list.
 * Picking in the viewer selects the matching list entry. Import stores the chosen layer in
 * SelectedLayer and closes with DialogResult true, while Cancel closes with false.
 */
using Kernel.dotnet;
using Kernel.dotnet.Cad.CadImport;
using ScenePlugins;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Presentation.Winforms;
using System.Windows.Interop;
using HGraphicsViewer;

namespace Presentation.WPF.CadImport
{
    /// <summary>
    /// Interaction logic for Dlg_WPF_CadImport.xaml
    /// </summary>
    public partial class Dlg_WPF_CadImport : Window
    {
        SelectionLayerPlugin _slpn;
        public DxfInformationPtr _dxfInformation;
        public HN_LayerPtr SelectedLayer { get; set; }

        public DxfInformationPtr dxfInformation
        {
            get { return _dxfInformation; }
            set
            {
                _dxfInformation = value;

                // The scene is set before the plugin is added. Clearing the plugin manager first
                // leaves this plugin as the only one handling picks. Each assignment creates a new
                // plugin and subscribes to it again.
                gv_Viewer.SetScene(_dxfInformation.MakeSceneFrom());
                _slpn = new SelectionLayerPlugin(true);
                gv_Viewer.PluginManager.Clear();
                gv_Viewer.PluginManager.Add(_slpn);

                _slpn.OnSelected += _slpn_OnSelected;

                var layersToShow = this.PrepareLayersToShowInList(_dxfInformation.GetLayerList());
                this.BindLayerList(layersToShow);
                gv_Viewer.Refresh();
            }
        }

        void _slpn_OnSelected(object sender, EventArgs e)
        {
            // Mirrors a viewer pick into the list by matching the layer name, so both views show
            // the same layer.
            uc_LayerList.SelectLayerByName(_slpn.layerName);
        }


        private List<LayerListViewItem> PrepareLayersToShowInList(List<HN_LayerPtr> layers)
        {
            List<LayerListViewItem> list = new List<LayerListViewItem>();
            // Wraps each layer in its own list item, keeping the order from GetLayerList.
            foreach (var itm in layers)
            {
                LayerListViewItem item = new LayerListViewItem(itm);
                list.Add(item);
            }
            return list;
        }


        public Dlg_WPF_CadImport()
        {
            InitializeComponent();
            SetWindowIcon();
            translate();
        }

        private void translate()
        {
            HN_Localization w = new HN_Localization("CAD_IMPORT");
            this.btnZoomMode.Content = w.Translate(1, "__Zoom mode");
            this.btnImportShape.Content = w.Translate(2, "__Import shape");
            this.btnCancel.Content = w.Translate(3, "__Cancel");
            this.lScale.Content = w.Translate(4, "__Scale");
        }

        private void SetWindowIcon()
        {
            System.Drawing.Bitmap bitmap = Kernel.dotnet.HN_Utils.GetBrandIcon().ToBitmap();
            // Converts the GDI+ bitmap to a WPF ImageSource through an HBITMAP handle.
            // Int32Rect.Empty takes the whole bitmap.
            IntPtr hBitmap = bitmap.GetHbitmap();
            ImageSource wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                 hBitmap, IntPtr.Zero, Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());

            this.Icon = wpfBitmap;
        }


        public void BindLayerList(List<LayerListViewItem> list)
        {
            uc_LayerList.BindData(list);
        }

        private void Import_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the dialog shows a warning and stays open.
            if (uc_LayerList.SelectedLayer != null)
            {
                SelectedLayer = uc_LayerList.SelectedLayer._layer;
                // In WPF, setting DialogResult closes a window opened with ShowDialog and returns
                // this value to the caller.
                this.DialogResult = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No layer selected.", "Layer Import",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }


        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can fire before any DXF data is assigned, so the call is skipped until
            // then. The value is truncated toward zero, so 2.7 becomes 2.
            if ((dxfInformation != null))
            {
                _dxfInformation.SetScaleFromSoftware((int)e.NewValue);
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            gv_Viewer.ZoomWindowMode();
        }
    }
}
