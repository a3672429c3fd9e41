/*
 * Builds the scene object for a wireframe vertex: a sphere translated to the vertex coordinates,
 * colored by whether its group is a WireframeObject. Vertices tagged "Import" in their Data get a
 * red, fully transparent material and no sphere or transform.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools
{
    public class VertexObject : VisualObjectX<MatrixTransform3D>
    {
        /// <summary>
        /// Multiplier applied to the blue and red colors below.
        /// </summary>
        private static readonly int _magicConstant = 5;

        public static float Radius = 40f;

        public static float SmallRadius = 30f;

        public static int Resolution = 12;

        public VertexObject(WireframeVertex vertex) : base(false)
        {
            var material = Materials.Default;
            var sel_material = Materials.Default;
            if (vertex.Group != null && vertex.Group is WireframeObject)
            {
                material.DiffuseColor = new Vect3(0, 0, .5490196078431373) * _magicConstant;
                sel_material.DiffuseColor = new Vect3(.5490196078431373, 0, .00392156862745098) * _magicConstant;
            }
            else
            {
                material.DiffuseColor = new Vect3(0.3);
                sel_material.DiffuseColor = new Vect3(.5490196078431373, 0, .00392156862745098) * _magicConstant;
            }

            // Tagged vertices return in this branch, before Add and the transform, so only their
            // selection material is set.
            var isGuideLine = vertex.Data.ContainsKey("Import");

            if (isGuideLine)
            {
                material.DiffuseColor = new Vect3(1, 0, 0) * _magicConstant;
                material.Alpha = 0.0f;
                sel_material.DiffuseColor = material.DiffuseColor;
                SelectedMaterial = sel_material;
                return;
            }

            // Radius and Resolution are static and read here, so changing them affects only
            // vertices created afterwards.
            Add(new Sphere(isGuideLine ? SmallRadius : Radius, Resolution, material));

            // Moves the object so that its local origin sits at the vertex coordinates.
            Transform.Value = Matrix4x4.CreateTranslation(vertex.Coords);

            SelectedMaterial = sel_material;
        }
    }
}
