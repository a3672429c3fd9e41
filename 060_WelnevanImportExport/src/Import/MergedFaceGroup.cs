/*
 * Turns a vertex and index list into a double-sided mesh primitive for the scene graph.
 * MergedFaceGroup carries the parameters, and the shared MergedFaceDefinition instance builds the
 * mesh from them with one triangle list, a bounding box, the material and the transform.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ImportExport.Import
{
	public class MergedFaceDefinition : ParametricVisualObjectManager<MergedFaceParameters>
	{
		public static readonly MergedFaceDefinition Instance = new MergedFaceDefinition();

		protected override VisualObjectData CreateObjectData(MergedFaceParameters parameters,
					IObjectContext provider, EvaluationContext context)
		{

			var vertices = parameters.Vertices.ToArray();
			// Integer division, so any trailing indices beyond a multiple of three are not counted
			// as a triangle.
			var countTriangles = parameters.Indices.Length / 3;
			// Works on a copy, because the in-place Reverse below would otherwise alter the
			// parameters' index array.
			var triangles = new int[parameters.Indices.Length];
			Array.Copy(parameters.Indices, triangles, parameters.Indices.Length);

			// Each triangle is added a second time with reversed winding so that back sides are drawn too.
			var tempTriangles = new int[triangles.Length * 2];
			Array.Copy(triangles, tempTriangles, triangles.Length);
			// Reversing the whole array flips both the order of the triangles and each triangle's
			// winding. For example, [0,1,2,3,4,5] becomes [5,4,3,2,1,0], giving triangles (5,4,3)
			// and (2,1,0).
			Array.Reverse(triangles);
			Array.Copy(triangles, 0, tempTriangles, triangles.Length, triangles.Length);
			triangles = tempTriangles;

			countTriangles *= 2;

			// One list covers all original and mirrored triangles.
			var triangleLists = new[] {new TriangleList(0, countTriangles)};

			var mesh = new Mesh(vertices, triangles, triangleLists, new AABB3F(vertices));

			var voData = new VisualObjectData(parameters);
			var trafo = new MatrixTransform3D();
			trafo.Value = parameters.Transformation;
			voData.AddPrimitive(mesh, Guid.NewGuid().ToString(), trafo, new[] { parameters.Material });
			return voData;
		}
	}

	public class MergedFaceGroup : ParametricVisualObject
	{
		public MergedFaceGroup(IEnumerable<VertexPNT> vertices, int[] indices, 
			IVisualMaterial material, Matrix4F transformation) : 
			base(new MergedFaceParameters(vertices, indices, material, transformation), false) 
		{
		}
	
		/// <summary>
		/// Used only by CreateClone, which passes true.
		/// </summary>
		private MergedFaceGroup(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning, false) { }

		protected override VisualNode CreateClone()
		{
			return new MergedFaceGroup(true);
		}
	}
}
