/*
 * Gives typed access to the images stored as embedded resources under the base name
 * HDialogs.Properties.Resources. One ResourceManager is created on first use and shared by every
 * property. Each property looks up its key again on every read and casts the result to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace HDialogs.Properties
{
    /// <summary>
    /// The images of the dialogs' buttons and pictures, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read. The getter creates the manager then and reuses
        /// it afterwards.
        /// </summary>
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // There is no lock around this check, so two threads reading at the same moment
                // could each create a manager. Either one serves the same resources.
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("HDialogs.Properties.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        /// <summary>
        /// GetObject(name) resolves against the current UI culture and falls back to the neutral
        /// resources. A key that is not found yields null, which the cast passes through as a null
        /// Bitmap, while a stored object that is not a bitmap makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static Bitmap AddConstructionLines => (Bitmap)ResourceManager.GetObject("AddConstructionLines");
        internal static Bitmap AddHLines => (Bitmap)ResourceManager.GetObject("AddHLines");
        internal static Bitmap AddPoints => (Bitmap)ResourceManager.GetObject("AddPoints");
        internal static Bitmap AddTab => (Bitmap)ResourceManager.GetObject("AddTab");
        internal static Bitmap AddVLines => (Bitmap)ResourceManager.GetObject("AddVLines");
        /// <summary>
        /// Lookup is by exact, case-sensitive string. The _16 and _32 suffixes are part of the key,
        /// so the property name, this string and the resx entry must stay identical.
        /// </summary>
        internal static Bitmap Add_List_16 => (Bitmap)ResourceManager.GetObject("Add_List_16");
        internal static Bitmap AluminiumSheet => (Bitmap)ResourceManager.GetObject("AluminiumSheet");
        internal static Bitmap Border_Color_16 => (Bitmap)ResourceManager.GetObject("Border_Color_16");
        internal static Bitmap Calculator => (Bitmap)ResourceManager.GetObject("Calculator");
        internal static Bitmap Circle => (Bitmap)ResourceManager.GetObject("Circle");
        internal static Bitmap Coordinate_system_16 => (Bitmap)ResourceManager.GetObject("Coordinate_system_16");
        internal static Bitmap Copy_16 => (Bitmap)ResourceManager.GetObject("Copy_16");
        internal static Bitmap Cut_16 => (Bitmap)ResourceManager.GetObject("Cut_16");
        internal static Bitmap Delete => (Bitmap)ResourceManager.GetObject("Delete");
        internal static Bitmap Delete_32 => (Bitmap)ResourceManager.GetObject("Delete_32");
        internal static Bitmap Disconnect => (Bitmap)ResourceManager.GetObject("Disconnect");
        internal static Bitmap DoorPanel => (Bitmap)ResourceManager.GetObject("DoorPanel");
        internal static Bitmap ExportDwg => (Bitmap)ResourceManager.GetObject("ExportDwg");
        internal static Bitmap ExportDxf => (Bitmap)ResourceManager.GetObject("ExportDxf");
        internal static Bitmap GlassTab_32 => (Bitmap)ResourceManager.GetObject("GlassTab_32");
        internal static Bitmap GroupObjects => (Bitmap)ResourceManager.GetObject("GroupObjects");
        internal static Bitmap Insert_DXF => (Bitmap)ResourceManager.GetObject("Insert_DXF");
        internal static Bitmap Insert_cs => (Bitmap)ResourceManager.GetObject("Insert_cs");
        internal static Bitmap Insert_image => (Bitmap)ResourceManager.GetObject("Insert_image");
        internal static Bitmap Insert_pl => (Bitmap)ResourceManager.GetObject("Insert_pl");
        internal static Bitmap Insert_text => (Bitmap)ResourceManager.GetObject("Insert_text");
        internal static Bitmap Insert_view => (Bitmap)ResourceManager.GetObject("Insert_view");
        internal static Bitmap Layers => (Bitmap)ResourceManager.GetObject("Layers");
        internal static Bitmap Length_16 => (Bitmap)ResourceManager.GetObject("Length_16");
        internal static Bitmap Line_16 => (Bitmap)ResourceManager.GetObject("Line_16");
        internal static Bitmap Panel => (Bitmap)ResourceManager.GetObject("Panel");
        internal static Bitmap Paste_16 => (Bitmap)ResourceManager.GetObject("Paste_16");
        internal static Bitmap Plus_32 => (Bitmap)ResourceManager.GetObject("Plus_32");
        internal static Bitmap Polyline_16 => (Bitmap)ResourceManager.GetObject("Polyline_16");
        internal static Bitmap Rectangle_16 => (Bitmap)ResourceManager.GetObject("Rectangle_16");
        internal static Bitmap Redo_16 => (Bitmap)ResourceManager.GetObject("Redo_16");
        internal static Bitmap RemoveSnap => (Bitmap)ResourceManager.GetObject("RemoveSnap");
        internal static Bitmap Rotate_16 => (Bitmap)ResourceManager.GetObject("Rotate_16");
        internal static Bitmap Settings_16 => (Bitmap)ResourceManager.GetObject("Settings_16");
        internal static Bitmap SnapMode => (Bitmap)ResourceManager.GetObject("SnapMode");
        internal static Bitmap SnapTools_16 => (Bitmap)ResourceManager.GetObject("SnapTools_16");
        internal static Bitmap Undo_16 => (Bitmap)ResourceManager.GetObject("Undo_16");
        internal static Bitmap Ungroup => (Bitmap)ResourceManager.GetObject("Ungroup");
        internal static Bitmap Zoom => (Bitmap)ResourceManager.GetObject("Zoom");
        internal static Bitmap Zoom_all => (Bitmap)ResourceManager.GetObject("Zoom_all");
        /// <summary>
        /// The lower-case keys from here on are matched character for character, including any
        /// trailing underscore, as in icons8_wood_16_2_ further down.
        /// </summary>
        internal static Bitmap auswahl => (Bitmap)ResourceManager.GetObject("auswahl");
        internal static Bitmap color => (Bitmap)ResourceManager.GetObject("color");
        internal static Bitmap flip_horizontal_16 => (Bitmap)ResourceManager.GetObject("flip_horizontal_16");
        internal static Bitmap flip_vertical_16 => (Bitmap)ResourceManager.GetObject("flip_vertical_16");
        internal static Bitmap icons8_quickdraw_16 => (Bitmap)ResourceManager.GetObject("icons8_quickdraw_16");
        internal static Bitmap icons8_sheets_16 => (Bitmap)ResourceManager.GetObject("icons8_sheets_16");
        /// <summary>
        /// This key really ends with an underscore. Dropping it makes the lookup return null.
        /// </summary>
        internal static Bitmap icons8_wood_16_2_ => (Bitmap)ResourceManager.GetObject("icons8_wood_16_2_");
        internal static Bitmap keyboard => (Bitmap)ResourceManager.GetObject("keyboard");
        internal static Bitmap mirror => (Bitmap)ResourceManager.GetObject("mirror");
        internal static Bitmap mirror_16 => (Bitmap)ResourceManager.GetObject("mirror_16");
        /// <summary>
        /// Each read returns whatever GetObject hands back. Callers that store the image should
        /// keep the one Bitmap they received rather than reading the property again.
        /// </summary>
        internal static Bitmap rotate => (Bitmap)ResourceManager.GetObject("rotate");
    }
}
