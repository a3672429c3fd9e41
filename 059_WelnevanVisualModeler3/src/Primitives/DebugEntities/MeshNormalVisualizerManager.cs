/*
 * Builds a debug visual that draws each vertex normal of a mesh as a black line. The parameters
 * hold the mesh and the line length and point to the manager singleton. The manager turns them
 * into a single Line3DGroup. Equality compares the mesh by reference, so parameters for two
 * distinct but equal meshes count as different, and the hash uses the identity hash to match.
 */
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Primitives.DebugEntities
{
    /// <summary>
    /// Parameters of a debug object that shows the normals of a mesh as lines of the given length,
    /// one from each vertex; shown with a ParametricVisualObject.
    /// </summary>
    public class MeshNormalVisualizerParameters : SceneObjectParameters
    {
        public Mesh Mesh { get; }
        public float Length { get; }

        public MeshNormalVisualizerParameters(Mesh mesh, float length)
        {
            Mesh = mesh;
            Length = length;
        }

        public override IObjectManager Manager
        {
            get { return MeshNormalVisualizerManager.Instance; }
        }

        public override object Duplicate(DuplicationContext context)
        {
            // The copy shares the same mesh instance, so it stays equal to the original.
            return new MeshNormalVisualizerParameters(Mesh, Length);
        }

        public override bool Equals(object obj)
        {
            var o = obj as MeshNormalVisualizerParameters;
            return o != null && ReferenceEquals(Mesh, o.Mesh) && Length == o.Length;
        }

        public override int GetHashCode()
        {
            // RuntimeHelpers.GetHashCode gives the identity hash. This agrees with the
            // ReferenceEquals test in Equals whatever Mesh does with GetHashCode.
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Mesh) ^ Length.GetHashCode();
        }
    }

    public class MeshNormalVisualizerManager : ParametricVisualObjectManager<MeshNormalVisualizerParameters>
    {
        public static readonly MeshNormalVisualizerManager Instance = new MeshNormalVisualizerManager();

        protected override VisualObjectData CreateObjectData(MeshNormalVisualizerParameters parameters, IObjectContext provider, EvaluationContext context)
        {
            var data = new VisualObjectData(parameters);
            // Each vertex adds its position followed by the tip point. For example, position
            // (1,0,0) with normal (0,1,0) and length 0.5 gives (1,0,0) and then (1,0.5,0).
            var points = parameters.Mesh.Vertices
                .SelectMany(v => new[] { v.Position, v.Position + v.Normal * parameters.Length })
                .ToArray();
            data.Add(new Line3DGroup(points, Vect4F.Black));
            return data;
        }
    }
}
