/*
 * Places a component definition in its parent with its own transform. Several instances can share
 * one definition object, and each is visited with its own transform.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupComponentInstance
    {
        public Matrix4x4 Transform { get; }
        
        public SketchupComponentDefinition GeometryOwner { get; }

        public SketchupComponentInstance(SketchupComponentDefinition geometryOwner, ref Matrix4x4 transform)
        {
            Transform = transform;
            GeometryOwner = geometryOwner;
        }
    }
}
