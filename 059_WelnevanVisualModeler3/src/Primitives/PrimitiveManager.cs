/*
 * Base for managers that turn primitive parameters into a Geometry. CreateProductObject narrows
 * the creation context to DefinedModelElements and lets the subclass fill whichever outputs it
 * supports. It then completes the polyhedron's adjacency containers and either wraps the mesh
 * alone or runs GeometryReconstructor to derive the other requested elements. The V and T helpers
 * shorten vertex construction in subclasses, and the mapping helpers expand short material lists.
 */
using System;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.MathF.Utils.Collections;

namespace Welnevan.VisualModeler3.Primitives
{
	public abstract class PrimitiveManager<TParams> : StaticDefinitionManager<_ExtendedPrimitiveParameters<TParams>, Geometry>, IMaterialMapping
		where TParams : PrimitiveParameters
	{
		public override bool IsObjectDuplicatable
		{
			get { return true; }
		}

		protected override Geometry CreateProductObject(_ExtendedPrimitiveParameters<TParams> parameters, ICreationContext creationContext)
		{
			// Callers must pass a PrimitiveEvaluationContext; any other ICreationContext throws
			// InvalidCastException here.
			PrimitiveEvaluationContext vContext = (PrimitiveEvaluationContext)creationContext; 

			// define all output variables
			TParams vActualParameters = parameters.Parameters;
			Polyhedron vPolyhedron = null;
			Mesh vMesh = null;
			EdgeData vEdgeData = null;
			IFaceGroupDefinition vFaceLifter = null;

			// Unless a subclass overrides DefinedModelElements, the context handed to
			// CreateGeometry is derived with Meshes only.
			vContext = vContext.GetContextForPrimitive(DefinedModelElements);

			CreateGeometry(vActualParameters, vContext, ref vPolyhedron, ref vMesh, ref vEdgeData, ref vFaceLifter);

			// A subclass may leave the polyhedron null; when one is given, missing opposite and
			// vertex-to-halfedge containers are built before reconstruction uses them.
			if(vPolyhedron != null)
			{
				vPolyhedron.ConstructOppositeContainerIfNotPresent();
				vPolyhedron.ConstructVertex2HalfedgeContainerIfNotPresent();
			}

			FaceData vFaceData = null;

			if(vContext.EvaluateFaces && vFaceLifter != null)
			{
				vFaceData = new FaceData(vFaceLifter.GetAllFaces());
			}

			// A mesh-only level skips reconstruction and stores the mesh with unknown manifold
			// information; other levels fill gaps using the parameters' distance and angle
			// tolerances.
			if(vContext.ModelingLevel != ModelElements.Meshes)
			{
				GeometryReconstructor vReconstructor = new GeometryReconstructor(vMesh, vPolyhedron, vFaceData, vEdgeData)
				{
					CheckOppositeContainer = true,
					ModelElementsToReconstruct = vContext.ModelingLevel
				};

				vReconstructor.ReconstructMissingModelElements(parameters.RelativeDistanceEps, parameters.PolarEpsRad);

				return vReconstructor.ResultGeometry;
			}

			return new Geometry(vMesh, null, null, null, ManifoldInfo.Unknown);

		}

		protected virtual ModelElements DefinedModelElements { get { return ModelElements.Meshes; } }

		protected abstract
		void CreateGeometry(TParams parameters, PrimitiveEvaluationContext context, ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition);

		protected static Vect3F V(float x, float y, float z)
		{
			return new Vect3F(x, y, z);
		}

		protected static Vect3 V(double x, double y, double z)
		{
			return new Vect3(x, y, z);
		}
		static protected VertexPNT V(float x, float y, float z, Vect3F normal, float u, float v)
		{
			return new VertexPNT(new Vect3F(x,y,z), normal, new Vect2F(u, v));
		}
		static protected VertexPNT V(double x, double y, double z, Vect3F normal, float u, float v)
		{
			return new VertexPNT(new Vect3F(x, y, z), normal, new Vect2F(u, v));
		}
		static protected VertexPNT V(Vect2F posXY, Vect2F normalXY, float u, float v)
		{
			// The 2D forms give the normal a z of 0, so it lies in the profile plane.
			return new VertexPNT(new Vect3F(posXY, 0f), new Vect3F(normalXY, 0f), new Vect2F(u, v));
		}
		static protected VertexPNT V(Vect2F posXY, float z, Vect2F normalXY, float u, float v)
		{
			return new VertexPNT(new Vect3F(posXY, z), new Vect3F(normalXY, 0f), new Vect2F(u, v));
		}

		static protected VertexPNT V(Vect3F pos, Vect3F normal, Vect2F uv)
		{
			return new VertexPNT(pos, normal, uv);
		}

		static protected Vect2F T(float u, float v)
		{
			return new Vect2F(u, v);
		}

		/// <summary>
		/// Takes at most three materials and throws on an empty array. For example, {a} gives
		/// {a,a,a}, {a,b} gives {b,a,a} and {a,b,c} gives {c,a,b}.
		/// </summary>
		static protected IVisualMaterial[] MapMaterialsTopBottomSide(IVisualMaterial[] givenParameters)
		{
			switch(System.Math.Min(givenParameters.Length, 3))
			{
				case(1): return new IVisualMaterial[]{givenParameters[0], givenParameters[0], givenParameters[0]};
				case(2): return new IVisualMaterial[]{givenParameters[1], givenParameters[0], givenParameters[0]};
				case(3): return new IVisualMaterial[]{givenParameters[2], givenParameters[0], givenParameters[1]};
				default: throw new MaterialParameterCountMismatchException("Prism");
			}
		}

		/// <summary>
		/// {a} gives {a,a} and {a,b} gives {b,a}. Because Min caps the length at 3, three or more
		/// materials hit the default case and throw, just like an empty array.
		/// </summary>
		static protected IVisualMaterial[] MapMaterialsBottomSide(IVisualMaterial[] givenParameters, string primitiveName)
		{
			switch(System.Math.Min(givenParameters.Length, 3))
			{
				case(1): return new IVisualMaterial[]{givenParameters[0], givenParameters[0]};
				case(2): return new IVisualMaterial[]{givenParameters[1], givenParameters[0]};
				default: throw new MaterialParameterCountMismatchException(primitiveName);
			}
		}

		public abstract IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount);
	}
}
