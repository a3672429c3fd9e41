/*
 * Marks vertical edges as mirrored at certain top corners of a wireframe. A corner qualifies when
 * it sits at the greatest height, has exactly five edges, and the horizontal edges it shares
 * between two horizontal faces, once summed, point along the (1,1,0) diagonal or its opposite.
 */
using System;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Structure;
using Welnevan.Wireframe;

namespace Framework3D.Geometry.Blocks
{
    public static class EdgeOrientation
    {
		private static bool IsHorizontal(WireframeEdge edge)
		{
			Vect3 v = edge.EndVertex.Coords - edge.StartVertex.Coords;
			v.Normalize();
			return Math.Abs(v.z) < 0.0001;
		}

		private static bool IsVertical(WireframeEdge edge)
		{
			Vect3 v = edge.EndVertex.Coords - edge.StartVertex.Coords;
			v.Normalize();
			return Math.Abs(v.x) < 0.0001 && Math.Abs(v.y) < 0.0001;
		}

		private static bool IsVertical(Vect3 v)
		{
			return Math.Abs(v.x) < 0.0001 && Math.Abs(v.y) < 0.0001;
		}


		public static void Check(RenviRenWireframeModel wireframe)
		{
			Vect3 templateV = new Vect3(1.0, 1.0, 0.0);
			templateV.Normalize();
	
			// The maximum starts at 0, so the top height is never taken below 0.
			double maxHeight = 0.0;
			foreach(WireframeVertex v in wireframe.Verts)
			{
				maxHeight = Math.Max(maxHeight, v.Coords.z);
			}

			foreach(WireframeVertex v in wireframe.Verts)
			{
				if(v.EdgeCount == 5 && maxHeight - v.Coords.z < 0.0001)
				{
					// Unit directions pointing away from the corner are summed; for example, edges
					// along +x and +y sum to the diagonal and qualify, while +x and -x cancel and
					// fail the length check.
					Vect3 totalDiff = default(Vect3);

					foreach(WireframeEdge e in v.AllEdges)
					{
						if(IsHorizontal(e) && e.FirstFace != null && e.SecondFace != null && IsVertical(e.FirstFace.Normal) && IsVertical(e.SecondFace.Normal))
						{
							Vect3 diff = default(Vect3);
							if(e.StartVertex == v)
							{
								diff = e.EndVertex.Coords - e.StartVertex.Coords;
							}
							else
							{
								diff = e.StartVertex.Coords - e.EndVertex.Coords;
							}
							diff.Normalize();
							totalDiff += diff;
						}
					}

					if(totalDiff.Length > 0.0001)
					{
						totalDiff.Normalize();

						// The absolute dot product accepts either sense of the diagonal; only
						// HydroWireframeEdge edges can be marked.
						if(Math.Abs(Vect3.Dot(totalDiff,templateV))>=0.9999)
						{
							foreach(WireframeEdge e in v.AllEdges)
							{
								HydroWireframeEdge e2 = e as HydroWireframeEdge;
								if(e2!=null && IsVertical(e2))
								{
									e2.Mirrored = true;
								}
							}
						}
					}
				}
			}
		}
    }
}
