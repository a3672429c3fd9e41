/*
 * Root entity owner with no transform of its own. The visitor applies the inch-to-millimetre scale
 * at this level.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupModel : SketchupEntityOwner
    {
        public SketchupModel()
        {
        }

        public SketchupModel(int expectedNumberOfFaces) : base(expectedNumberOfFaces)
        {
        }
    }
}
