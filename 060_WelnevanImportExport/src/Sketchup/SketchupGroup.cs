/*
 * A nested entity owner carrying the transform that places its contents in the parent. The
 * optional face count goes to the base for presizing, and LoadGroup sets only the transform.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupGroup : SketchupEntityOwner
    {
        public Matrix4x4 Transform { get; }

        public string Name { get; set; }

        public SketchupGroup(ref Matrix4x4 transform)
        {
            Transform = transform;
        }

        public SketchupGroup(ref Matrix4x4 transform, int expectedNumberOfFaces) : base(expectedNumberOfFaces)
        {
            Transform = transform;
        }
    }
}
