/*
 * Carries one merged face's vertices, triangle indices, material and transform as scene-object
 * parameters handled by MergedFaceDefinition.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Import
{
    public class MergedFaceParameters : SceneObjectParameters
    {
        public IVisualMaterial Material { get; private set; }
        public Matrix4F Transformation { get; private set; }

        private List<VertexPNT> _vertices;
        private int[] _indices;

        public IEnumerable<VertexPNT> Vertices => _vertices;
        public int[] Indices => _indices;

        /// <summary>
        /// Copies the vertex and index collections, so later changes to the caller's collections do
        /// not reach this object; Duplicate goes through this constructor and copies them again.
        /// </summary>
        public MergedFaceParameters(IEnumerable<VertexPNT> vertices, int[] indices, IVisualMaterial material, Matrix4F transformation)
        {
            _vertices = new List<VertexPNT>(vertices);
            _indices = indices.ToArray();
            Material = material;
            Transformation = transformation;
        }

        public override IObjectManager Manager => MergedFaceDefinition.Instance;

        public override object Duplicate(DuplicationContext context)
        {
            return new MergedFaceParameters(_vertices, _indices, Material, Transformation);
        }
    }
}
