using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace HDialogs.Utils
{
    public static class PropertyGridHelper
    {
        /// <summary>
        /// Moves the grid's splitter so the longest property name of the shown objects fits.
        /// The grid keeps its splitter where its inner view does not offer the move.
        /// </summary>
        public static void AutoSizeSplitter(PropertyGrid grid)
        {
            var objects = grid.SelectedObjects;
            if (objects == null || objects.Length == 0)
                return;
            var names = System.ComponentModel.TypeDescriptor.GetProperties(objects[0]).Cast<System.ComponentModel.PropertyDescriptor>()
                .Where(p => p.IsBrowsable).Select(p => p.DisplayName);
            int width = names.Select(n => TextRenderer.MeasureText(n, grid.Font).Width).DefaultIfEmpty(0).Max() + 30;
            var view = typeof(PropertyGrid).GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(grid);
            view?.GetType().GetMethod("MoveSplitterTo", BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(view, new object[] { width });
        }
    }
}
