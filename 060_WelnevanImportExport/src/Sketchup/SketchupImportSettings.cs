/*
 * Options read by the importer: whether coplanar faces are merged after opening, and which
 * material is given to face sides that have none.
 */
using static Welnevan.ImportExport.Sketchup.Slapi;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupImportSettings
    {
        public bool MergeCoplanarFaces { get; set; }
        public SketchupMaterial SketchupMaterial { get; set; }
        /// <summary>
        /// A single shared mutable instance, so changing its properties affects every creator built
        /// without explicit settings.
        /// </summary>
        public static SketchupImportSettings DefaultSketchupImportSettings = new SketchupImportSettings()
        {
            MergeCoplanarFaces = false,
            SketchupMaterial = new SketchupMaterial(SUColor.Default())
        };
    }
}
