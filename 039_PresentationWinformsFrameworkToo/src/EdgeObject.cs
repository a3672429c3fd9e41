/*
 * Builds the 3D scene object for a wireframe edge. An edge tagged "Import" in its Data becomes a
 * plain red Line3D. Any other edge becomes a triangular prism extruded along the edge and placed
 * by a matrix built from the edge direction, optionally with two blocks that mark the direction.
 * Diffuse and selection colors depend on whether the edge is hidden and whether its group is a
 * WireframeObject. The public static fields are read on each constructor call, so changing them
 * affects only edges created afterwards.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.MathF.Extrusion;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools
{
    public class EdgeObject : VisualObjectX<MatrixTransform3D>
    {
        /// <summary>
        /// Multiplier applied to the diffuse and selection colors below.
        /// </summary>
        private const int _magicConstant = 5;
        public static float NormalThickness = 30f;

        public static float GuideLineThickness = 5f;

        private static readonly Welnevan.MathF.LinearAlgebra.Vect4F Color = Welnevan.MathF.LinearAlgebra.Vect4F.Red;

        public static bool ShowDirection = false;

        /// <summary>
        /// Computed once, when the type initializes, from the NormalThickness value at that moment
        /// (30 × 5 = 150); later changes to NormalThickness do not update it.
        /// </summary>
        public static float DirectionSymbolSize = NormalThickness * 5.0f;

        public static float DirectionSymbolLengthMul = 3.0f;

        public EdgeObject(WireframeEdge edge) : base(false)
        {
            // Import-tagged edges get only a line from the start vertex to the end vertex and a
            // selection material. They return before any prism, transform or direction marker is
            // created.
            if (edge.Data.ContainsKey("Import"))
            {
                var edr = new Line3D(edge.StartVertex.Coords, edge.EndVertex.Coords, Color);
                Add(edr);

                var line_mat = Materials.Default;
                line_mat.DiffuseColor = new Vect3(0.54901960784313731, 0.11764705882352941, 0.11764705882352941) * _magicConstant;
                SelectedMaterial = line_mat;
                return;
            }
            var isGuideLine = edge.Data.ContainsKey("Import");
            var thickness = isGuideLine ? GuideLineThickness : NormalThickness;
            // Triangular cross-section centered on the local origin; with thickness 30 its corners
            // are (-15,-15), (15,-15) and (0,15).
            var shape = new ProfileShape(new Loop(new[]
                                                      {
                                                          new Vect2(-thickness * 0.5f, -thickness * 0.5f),
                                                          new Vect2(thickness * 0.5f, -thickness * 0.5f),
                                                          new Vect2(0, thickness * 0.5f),
                                                      }, SmoothingTechniques.Rude));
            var dir = edge.EndVertex.Coords - edge.StartVertex.Coords;
            var len = dir.Length;
            dir.Normalize();
            var up = new Vect3(0, 1, 0);
            Vect3 left;
            // Crossing dir with up gives a zero vector when dir is parallel to ±Y, so in that case
            // Z is used as the reference axis instead. Example of the usual branch: dir (0,0,1)
            // with up (0,1,0) gives left (-1,0,0), and then upward (0,1,0).
            if (!ApproximateComparer.Default.IsZero(dir - up) && !ApproximateComparer.Default.IsZero(dir + up))
            {
                left = Vect3.Normalize(Vect3.Cross(dir, up));
            }
            else
            {
                up = new Vect3(0, 0, 1);
                left = Vect3.Normalize(Vect3.Cross(dir, up));
            }

            // Crossing left with dir gives an axis perpendicular to both, so left, upward and dir
            // form an orthonormal frame.
            var upward = Vect3.Normalize(Vect3.Cross(left, dir));
            // The rows hold left, upward and dir, followed by the start point as translation, so
            // the prism's local axes follow that frame with its origin at the start vertex.
            var InverseTransform = new Matrix4x4(left.x, left.y, left.z, 0,
                                                 upward.x, upward.y, upward.z, 0,
                                                 dir.x, dir.y, dir.z, 0,
                                                 edge.StartVertex.Coords.x, edge.StartVertex.Coords.y, edge.StartVertex.Coords.z, 1);

            var material = Materials.Default;
            if (edge.Group != null && edge.Group is WireframeObject)
            {
                material.DiffuseColor = edge.IsHidden ? new Vect3(.5490196078431373, .5490196078431373, 1.0) * _magicConstant : new Vect3(0, 0, .5490196078431373) * _magicConstant;
            }
            else
            {
                material.DiffuseColor = edge.IsHidden ? new Vect3(.5882352941176471, .5882352941176471, .5882352941176471) : Vect3.Zero;
            }

            // Extruded to the edge length len, so once the transform is applied the prism reaches
            // from the start vertex to the end vertex.
            var primetive = new Prism(shape, len, new[] { material });
            Add(primetive);
            Transform.Value = InverseTransform;

            var sel_material = Materials.Default;
            sel_material.DiffuseColor = edge.IsHidden ? new Vect3(.5490196078431373, .11764705882352941, .11764705882352941) * _magicConstant : new Vect3(.5490196078431373, 0, 0) * _magicConstant;
            SelectedMaterial = sel_material;

            if (ShowDirection)
            {
                // Each block is offset by half its width in X and Y to center it on the edge axis.
                // Their Z offsets, len*0.5 - blockSize and len*0.5, place them around the edge
                // midpoint. With the default size 150, the head is 75 wide and 225 long.
                var blockSize = DirectionSymbolSize;
                var headSize = DirectionSymbolSize * 0.5f;
                var directRiber = new Block<CompositeTransform3D>(blockSize, blockSize, blockSize, new IVisualMaterial[] {Materials.Green});
                directRiber.Transform.Translation = new Vect3(-blockSize * 0.5f, -blockSize * 0.5f, len * 0.5 - blockSize);
                var directHead = new Block<CompositeTransform3D>(headSize, headSize, headSize * DirectionSymbolLengthMul, new IVisualMaterial[] {Materials.Red});
                directHead.Transform.Translation = new Vect3(-headSize * 0.5f, -headSize * 0.5f, len * 0.5);

                Add(directRiber, directHead);
            }
        }
    }
}
