/*
 * Holds the single color a face side is drawn with. On import, non-colored SketchUp materials are
 * reduced to a default color.
 */
using static Welnevan.ImportExport.Sketchup.Slapi;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupMaterial
    {
        public SUColor Color { get; set; }

        public SketchupMaterial(SUColor color)
        {
            Color = color;
        }
    }
}
