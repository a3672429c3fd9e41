/*
 * Wraps one CAD layer for list display. The constructor copies the layer's name, color and
 * visibility once and keeps the pointer, so later layer changes do not update these fields, and
 * _selected starts false.
 */
using Hexagon;
using System.Drawing;

namespace Kernel.dotnet.Cad.CadImport
{
    public class LayerListViewItem
    {
        public HN_LayerPtr _layer { get; set; }
        public string _name { get; set; }
        public System.Drawing.Color _color { get; set; }
        public bool _visible { get; set; }
        public bool _selected { get; set; }

        public LayerListViewItem(HN_LayerPtr layer)
        {
            _name = layer.GetName();
            _color = layer.GetColor();
            _visible = layer.GetVisible();
            _layer = layer;
        }
    }
}
