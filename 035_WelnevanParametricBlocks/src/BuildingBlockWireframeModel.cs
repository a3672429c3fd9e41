/*
 * Extends the generic wireframe model with building-block classification of roof and wall edges.
 * Each Get* method takes faces or edges and picks out one kind of structural edge: gutters,
 * ridges, valleys, hip rafters, rafters, columns or covering-plane segments. On each edge it
 * keeps, it writes orientation data (Reversed, BaseX, AngleToLeft, AngleToRight and sometimes
 * FaceOnLeftSide) and returns those edges in a list. Selection rests on an edge's roof and wall
 * face counts, its horizontal or vertical flags and the angles between neighbouring faces measured
 * around it. The factory overrides make the base model build building-block vertices, edges and
 * faces, which the many casts rely on; merging methods copy edges and faces between groups by
 * coordinates, and the operation hooks store covering-plane contour edges, restore their
 * connection data and hide back faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Welnevan.Serialization.Attributes;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ParametricBlocks
{
	/// <summary>
	/// The classification methods mutate the edges they return and do not clear earlier values, so
	/// running two of them on the same edge leaves the fields as the later call wrote them.
	/// </summary>
	public class BuildingBlockWireframeModel : WireframeModel
	{
		/// <summary>
		/// Set once through CGGroup, which also adds it to the root group; DeepCopyFrom replaces it
		/// with the duplicate produced by the duplication context.
		/// </summary>
		[Ref]
		protected WireframeGroup _cgGroup;

		#region Gutters and Ridges

		/// <summary>
		/// Collects edges listed as gutters by any input face, keeps those bordering a single roof
		/// face, and writes their orientation data. The foreach casts each face to
		/// BuildingBlockWireframeFace, so any other face type in the input throws
		/// InvalidCastException.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetGutterSegments(IEnumerable<WireframeFace> faces)
		{
			var gutters = new List<BuildingBlockWireframeEdge>();
			// Gutters shared by several input faces are gathered once here; List.Contains is a
			// linear scan, so gathering costs grows with the square of the edge count.
			var adjacentGutters = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.Gutters)
				{
					if (adjacentGutters.Contains(edge) == false)
						adjacentGutters.Add(edge);
				}
			}

			foreach (var edge in adjacentGutters)
			{
				// Only edges for which RoofFaces.ContainsExactlyOneElement holds are processed;
				// edges between two roof faces are left untouched and not returned.
				if (edge.RoofFaces.ContainsExactlyOneElement())
				{
					// Transform and sort the edge vertices by a local face.
					// Certain relations are searched with relation to gutter slant direction.
					// Also important is to maintain consistent UV mapping and the ability to
					// trim models with respect to gutters.
					var transformedEdge3 = edge.GetTransformedEdge3(edge.FirstFace.InverseTransform);

					// Start and end are in the local frame of the edge's first face, so comparing
					// their x values tells which way the edge runs across that face.
					var start = transformedEdge3.Start;
					var end = transformedEdge3.End;

					// A gutter with any wall face gets a right angle of π/2 on its right side; a
					// free gutter gets 0.
					edge.AngleToRight = edge.WallFaces.Any() ? IntrinsicMath.PI / 2 : 0;
					// The left angle is measured from the horizontal normal of the edge to the
					// roof face's BaseY, around the edge; the two branches swap start and end so
					// the measurement follows the edge's direction across the face (local start.x
					// below end.x or not).
					edge.AngleToLeft = start.x < end.x
						                   ? Vect3.EnclosingAngleCounterClockwise(
							                   Vect3.Cross(edge.EndVertex.Coords - edge.StartVertex.Coords, Vect3.UnitZ),
							                   edge.RoofFaces.First().BaseY, edge.StartVertex.Coords - edge.EndVertex.Coords)
						                   : Vect3.EnclosingAngleCounterClockwise(
							                   Vect3.Cross(edge.StartVertex.Coords - edge.EndVertex.Coords, Vect3.UnitZ),
							                   edge.RoofFaces.First().BaseY, edge.EndVertex.Coords - edge.StartVertex.Coords);
					// Reversed is assigned only when local start.x exceeds end.x; otherwise the
					// flag keeps whatever value it already had.
					if (start.x > end.x)
						edge.Reversed = true;
					// BaseX is the direction of the directed segment crossed with UnitZ, a
					// horizontal vector at right angles to the edge; for a segment running along
					// (1,0,0) the cross product gives (0,-1,0).
					edge.BaseX = Vect3.Cross(edge.DirectedSegment.End - edge.DirectedSegment.Start, Vect3.UnitZ);
					gutters.Add(edge);
				}
			}
			return gutters;
		}

		/// <summary>
		/// Collects ridges of the input faces that border one roof face, either alone or together
		/// with exactly one wall face, and writes their orientation data mirrored from the gutter
		/// case.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionRidgeSegments(IEnumerable<WireframeFace> faces)
		{
			var ridges = new List<BuildingBlockWireframeEdge>();
			var adjacentRidges = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.Ridges)
				{
					if (adjacentRidges.Contains(edge) == false)
						adjacentRidges.Add(edge);
				}
			}

			foreach (var edge in adjacentRidges)
			{
				// An edge is kept when FaceCount is 1 with a single roof face, or FaceCount is 2
				// with one roof face and one wall face; every other combination is skipped.
				if (!(edge.FaceCount == 1 && edge.RoofFaces.ContainsExactlyOneElement())
				    && !(edge.FaceCount == 2 && edge.RoofFaces.ContainsExactlyOneElement() && edge.WallFaces.ContainsExactlyOneElement()))
					continue;

				// Transform and sort the edge vertices by a local face.
				// Certain relations are searched with relation to ridge slant direction.
				// Also important is to maintain consistent UV mapping and the ability to
				// trim models with respect to ridges.
				var transformedEdge3 = edge.GetTransformedEdge3(edge.RoofFaces.First().InverseTransform);

				// As in GetGutterSegments, the local x order of the endpoints in the roof face
				// frame decides the branch below and the Reversed flag.
				var start = transformedEdge3.Start;
				var end = transformedEdge3.End;

				// With a wall face the left angle is fixed at 3π/2, otherwise 0; the measured
				// angle goes to the right side, the mirror of the gutter case.
				edge.AngleToLeft = edge.WallFaces.Any()
					                   ? 3 * IntrinsicMath.PI / 2
					                   : 0;
				// The right angle runs from the negated BaseY of the roof face to the horizontal
				// edge normal, around the edge, with endpoints ordered by local x as above.
				edge.AngleToRight = start.x < end.x
					                    ? Vect3.EnclosingAngleCounterClockwise(
						                    -edge.RoofFaces.First().BaseY,
						                    Vect3.Cross(edge.EndVertex.Coords - edge.StartVertex.Coords,
							                    Vect3.UnitZ),
						                    edge.StartVertex.Coords - edge.EndVertex.Coords)
					                    : Vect3.EnclosingAngleCounterClockwise(
						                    -edge.RoofFaces.First().BaseY,
						                    Vect3.Cross(edge.StartVertex.Coords - edge.EndVertex.Coords,
							                    Vect3.UnitZ),
						                    edge.EndVertex.Coords - edge.StartVertex.Coords);
				// As for gutters, Reversed is only ever set to true here, never cleared.
				if (start.x > end.x)
					edge.Reversed = true;
				edge.BaseX = Vect3.Cross(edge.DirectedSegment.End - edge.DirectedSegment.Start, Vect3.UnitZ);
				ridges.Add(edge);
			}
			return ridges;
		}

		/// <summary>
		/// Collects ridges shared by exactly two roof faces that both list the edge as visible and
		/// that are not coplanar, and measures an angle to each face.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSymmetricalRidgeSegments(IEnumerable<WireframeFace> faces)
		{
			var ridges = new List<BuildingBlockWireframeEdge>();
			var adjacentRidges = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.Ridges)
				{
					if (adjacentRidges.Contains(edge) == false)
						adjacentRidges.Add(edge);
				}
			}

			foreach (var edge in adjacentRidges)
			{
				// Both roof faces must contain the edge in EdgesVisible; a ridge with a hidden
				// side on either face is skipped.
				if (edge.RoofFaces.ContainsExactlyNElements(2) &&
				    edge.RoofFaces.ElementAt(0).EdgesVisible.Contains(edge) &&
				    edge.RoofFaces.ElementAt(1).EdgesVisible.Contains(edge))
				{
					// Transform and sort the edge vertices by a local face.
					// Certain relations are searched with relation to ridge slant direction.
					// Also important is to maintain consistent UV mapping and the ability to
					// trim models with respect to ridges.

					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					// Lower and upper are chosen by z; when both ends share the same height, lower
					// is EndVertex and upper is StartVertex.
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
					var controlMap = edge.RoofFaces.ElementAt(0).DirectedEdges;
					// The first roof face's DirectedEdges maps lower to upper only when that face
					// runs along the edge upward; that face becomes the left control face and the
					// other the right one.
					var faceControlLeft = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(0) : edge.RoofFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(1) : edge.RoofFaces.ElementAt(0);

					// When the two face normals are approximately equal the faces are coplanar and
					// the edge is no real ridge, so it is skipped.
					if (ApproximateComparer.Default.IsZero(faceControlLeft.Normal - faceControlRight.Normal))
						continue;
					var transformedEdge3 = edge.GetTransformedEdge3(edge.RoofFaces.First().InverseTransform);

					var start = transformedEdge3.Start;
					var end = transformedEdge3.End;

					// The right angle uses the negated BaseY of the first face in RoofFaces and
					// the left angle that of the second, in RoofFaces order; the left/right
					// control faces only serve the coplanarity test above.
					edge.AngleToRight = start.x < end.x
						                    ? Vect3.EnclosingAngleCounterClockwise(
							                    -edge.RoofFaces.ElementAt(0).BaseY,
							                    Vect3.Cross(edge.EndVertex.Coords - edge.StartVertex.Coords,
								                    Vect3.UnitZ), edge.StartVertex.Coords - edge.EndVertex.Coords)
						                    : Vect3.EnclosingAngleCounterClockwise(
							                    -edge.RoofFaces.ElementAt(0).BaseY,
							                    Vect3.Cross(edge.StartVertex.Coords - edge.EndVertex.Coords,
								                    Vect3.UnitZ), edge.EndVertex.Coords - edge.StartVertex.Coords);
					edge.AngleToLeft = start.x < end.x
						                   ? Vect3.EnclosingAngleCounterClockwise(
							                   Vect3.Cross(edge.EndVertex.Coords - edge.StartVertex.Coords, Vect3.UnitZ),
							                   -edge.RoofFaces.ElementAt(1).BaseY,
							                   edge.StartVertex.Coords - edge.EndVertex.Coords)
						                   : Vect3.EnclosingAngleCounterClockwise(
							                   Vect3.Cross(edge.StartVertex.Coords - edge.EndVertex.Coords, Vect3.UnitZ),
							                   -edge.RoofFaces.ElementAt(1).BaseY,
							                   edge.EndVertex.Coords - edge.StartVertex.Coords);
					if (start.x > end.x)
						edge.Reversed = true;
					edge.BaseX = Vect3.Cross(edge.DirectedSegment.End - edge.DirectedSegment.Start, Vect3.UnitZ);
					ridges.Add(edge);
				}
			}
			return ridges;
		}

		#endregion

		#region Valleys

		/// <summary>
		/// Collects sloped bottom edges of the input roof faces that belong to a single face, and
		/// measures their angles in a frame built from the edge's upward direction.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionValleySegments(
			IEnumerable<WireframeFace> faces)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();
			var adjacentValleys = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.RoofBottomEdges)
				{
					if (adjacentValleys.Contains(edge) == false)
						adjacentValleys.Add(edge);
				}
			}

			foreach (var edge in adjacentValleys)
			{
				// Horizontal edges are excluded, and the edge must have FaceCount 1 and a single
				// roof face.
				if (edge.IsHorizontal == false
				    && edge.FaceCount == 1
				    && edge.RoofFaces.ContainsExactlyOneElement())
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
					// Reversed is true exactly when the start vertex lies higher, so the stored
					// direction, once reversed, runs from lower to upper.
					edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
					// Taking Cross as the right-handed cross product, an edge from (0,0,0) up to
					// (1,0,1) gives projectionDir (1,0,1), vValleySlope = (0,0,-1)×(1,0,1) =
					// (0,-1,0) and baseX = (0,-1,0)×(1,0,1) = (-1,0,1): at right angles to the
					// edge and in its vertical plane.
					var projectionDir = upper.Coords - lower.Coords;
					var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
					var baseX = Vect3.Cross(vValleySlope, projectionDir);
					// The face lies on the left when its DirectedEdges maps lower to upper, i.e.
					// the face runs up along the edge.
					bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
					double angleToLeft;
					double angleToRight;
					// The side without a face gets a flat π; on the face side the face normal is
					// turned a quarter turn about the downward edge direction to lie in the face,
					// and the angle between it and baseX is measured around the same axis.
					if (faceOnLeftSide)
					{
						angleToRight = IntrinsicMath.PI;
						// On the left side the rotation is +π/2 and the angle runs from baseX to
						// the rotated vector; the right-side branch mirrors both the sign and the
						// argument order.
						var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal, +IntrinsicMath.PI / 2, -projectionDir);
						angleToLeft = Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);
					}
					else
					{
						angleToLeft = IntrinsicMath.PI;
						var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal, -IntrinsicMath.PI / 2, -projectionDir);
						angleToRight = Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
					}
					edge.BaseX = baseX;
					edge.AngleToLeft = angleToLeft;
					edge.AngleToRight = angleToRight;
					edge.FaceOnLeftSide = faceOnLeftSide;
					valleys.Add(edge);
				}
			}
			return valleys;
		}

		
		/// <summary>
		/// Takes edges directly rather than faces and keeps two kinds of edge shared by two roof
		/// faces: horizontal ones that both faces list as gutters, and sloped ones whose two face
		/// angles add up to less than π.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSymmetricalValleySegments(
			IEnumerable<WireframeEdge> edges)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// The horizontal case needs both roof faces to list the edge among their Gutters,
				// so a horizontal edge between two faces that are not gutter faces is ignored.
				if (edge.IsHorizontal && edge.RoofFaces.ContainsExactlyNElements(2) &&
				    edge.RoofFaces.ElementAt(0).Gutters.Contains(edge) && edge.RoofFaces.ElementAt(1).Gutters.Contains(edge))
				{
					// The face whose DirectedEdges maps start to end is the left control face; the
					// other is the right one.
					var controlMap = edge.RoofFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[edge.StartVertex] == edge.EndVertex
						                      ? edge.RoofFaces.ElementAt(0)
						                      : edge.RoofFaces.ElementAt(1);
					var faceControlRight = controlMap[edge.StartVertex] == edge.EndVertex
						                       ? edge.RoofFaces.ElementAt(1)
						                       : edge.RoofFaces.ElementAt(0);
					// A horizontal valley uses straight up as BaseX and measures each face's BaseY
					// against it around the axis from end to start; Reversed is not touched in
					// this branch.
					edge.BaseX = Vect3.UnitZ;
					edge.AngleToRight = Vect3.EnclosingAngleCounterClockwise(faceControlRight.BaseY, edge.BaseX,
						edge.StartVertex.Coords - edge.EndVertex.Coords);
					edge.AngleToLeft = Vect3.EnclosingAngleCounterClockwise(edge.BaseX, faceControlLeft.BaseY,
						edge.StartVertex.Coords - edge.EndVertex.Coords);
					valleys.Add(edge);
				}
				else if (edge.IsHorizontal == false && edge.RoofFaces.ContainsExactlyNElements(2))
				{
					// The sloped case builds the same lower/upper frame as
					// GetWallConnectionValleySegments, here with a control face on each side.
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
						            ? edge.StartVertex
						            : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
						            ? edge.EndVertex
						            : edge.StartVertex;
					// Left and right faces are told apart by whether the first roof face runs from
					// lower to upper along the edge.
					var controlMap = edge.RoofFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(0) : edge.RoofFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(1) : edge.RoofFaces.ElementAt(0);
					// baseX is at right angles to the edge in its vertical plane; each face normal
					// is turned a quarter turn about the downward edge direction, with opposite
					// signs for the two sides, before its angle to baseX is taken.
					var projectionDir = upper.Coords - lower.Coords;
					var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
					var baseX = Vect3.Cross(vValleySlope, projectionDir);
					var baseYRotated = Vect3.Rotate(faceControlRight.Normal,
						-IntrinsicMath.PI / 2, -projectionDir);
					var angleToRight =
						Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
					baseYRotated = Vect3.Rotate(faceControlLeft.Normal,
						IntrinsicMath.PI / 2, -projectionDir);
					var angleToLeft =
						Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);

					// An angle sum below π marks a valley. The same computation with a sum above π
					// is taken by GetSymmetricalHipRafterSegments, and a sum approximately equal
					// to π is kept by neither, so such edges get no orientation data.
					if (ApproximateComparer.Default.IsLess(angleToLeft + angleToRight, IntrinsicMath.PI))
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = baseX;
						edge.AngleToRight = angleToRight;
						edge.AngleToLeft = angleToLeft;
						valleys.Add(edge);
					}
				}
			}
			return valleys;
		}


		/// <summary>
		/// Same measurement as GetWallConnectionValleySegments, but for sloped bottom edges that
		/// border one roof face and one wall face.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSideValleySegments(
			IEnumerable<WireframeFace> faces)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				// The duplicate check is made per face, so an edge reached through two input faces
				// is processed again and can appear twice in the result.
				var adjacentValleys = new List<BuildingBlockWireframeEdge>();
				foreach (var edge in face.RoofBottomEdges)
				{
					if (adjacentValleys.Contains(edge) == false)
						adjacentValleys.Add(edge);
				}

				foreach (var edge in adjacentValleys)
				{
					// The edge must be sloped, and both its RoofFaces and its WallFaces must
					// satisfy ContainsExactlyOneElement.
					if (edge.IsHorizontal == false
					    && edge.RoofFaces.ContainsExactlyOneElement()
					    && edge.WallFaces.ContainsExactlyOneElement())
					{
						var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
							            ? edge.StartVertex
							            : edge.EndVertex;
						var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
							            ? edge.EndVertex
							            : edge.StartVertex;

						var projectionDir = upper.Coords - lower.Coords;
						var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
						var baseX = Vect3.Cross(vValleySlope, projectionDir);

						// Left/right is taken from the only roof face; the wall side gets the flat
						// π angle in the branches below.
						bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
						double angleToLeft;
						double angleToRight;
						if (faceOnLeftSide)
						{
							angleToRight = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								+IntrinsicMath.PI / 2, -projectionDir);
							angleToLeft =
								Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);
						}
						else
						{
							angleToLeft = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								-IntrinsicMath.PI / 2, -projectionDir);
							angleToRight =
								Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
						}
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = baseX;
						edge.AngleToLeft = angleToLeft;
						edge.AngleToRight = angleToRight;
						edge.FaceOnLeftSide = faceOnLeftSide;
						valleys.Add(edge);
					}
				}
			}
			return valleys;
		}
		#endregion

		#region HipRafters

		/// <summary>
		/// Applies the valley frame and angle rules to sloped top edges of the input roof faces
		/// that have FaceCount 1 and a single roof face; the result list reuses the name valleys
		/// but holds hip rafters.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionHipRafterSegments(IEnumerable<WireframeFace> faces)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				// As in GetSideValleySegments, duplicates are filtered per face only, so an edge
				// reached through two faces can appear twice in the result.
				var adjacentHipRafters = new List<BuildingBlockWireframeEdge>();
				foreach (var edge in face.RoofTopEdges)
				{
					if (adjacentHipRafters.Contains(edge) == false)
						adjacentHipRafters.Add(edge);
				}

				foreach (var edge in adjacentHipRafters)
				{
					// Same selection as GetWallConnectionValleySegments, applied to RoofTopEdges
					// instead of RoofBottomEdges.
					if (edge.IsHorizontal == false
					    && edge.FaceCount == 1
					    && edge.RoofFaces.ContainsExactlyOneElement())
					{
						var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
						var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
						var projectionDir = upper.Coords - lower.Coords;
						var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
						var baseX = Vect3.Cross(vValleySlope, projectionDir);

						bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
						double angleToLeft;
						double angleToRight;
						if (faceOnLeftSide)
						{
							angleToRight = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								+IntrinsicMath.PI / 2, -projectionDir);
							angleToLeft =
								Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);
						}
						else
						{
							angleToLeft = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								-IntrinsicMath.PI / 2, -projectionDir);
							angleToRight =
								Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
						}
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = baseX;
						edge.AngleToLeft = angleToLeft;
						edge.AngleToRight = angleToRight;
						edge.FaceOnLeftSide = faceOnLeftSide;
						valleys.Add(edge);
					}
				}
			}
			return valleys;
		}

		/// <summary>
		/// Shares the whole computation of the sloped branch of GetSymmetricalValleySegments and
		/// differs only in keeping edges whose two face angles add up to more than π.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSymmetricalHipRafterSegments(
			IEnumerable<WireframeEdge> edges)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// Any sloped edge with two roof faces is measured; unlike the valley method there
				// is no horizontal branch.
				if (edge.IsHorizontal == false && edge.RoofFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
						            ? edge.StartVertex
						            : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z
						            ? edge.EndVertex
						            : edge.StartVertex;
					var controlMap = edge.RoofFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(0) : edge.RoofFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.RoofFaces.ElementAt(1) : edge.RoofFaces.ElementAt(0);
					var projectionDir = upper.Coords - lower.Coords;
					var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
					var baseX = Vect3.Cross(vValleySlope, projectionDir);
					var baseYRotated = Vect3.Rotate(faceControlRight.Normal,
						-IntrinsicMath.PI / 2, -projectionDir);
					var angleToRight =
						Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
					baseYRotated = Vect3.Rotate(faceControlLeft.Normal,
						IntrinsicMath.PI / 2, -projectionDir);
					var angleToLeft =
						Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);

					// For example, angles of 2π/3 on each side add up to 4π/3, above π, so the
					// edge is kept as a hip rafter; π/3 on each side would have been a valley.
					if (ApproximateComparer.Default.IsGreater(angleToLeft + angleToRight, IntrinsicMath.PI))
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = baseX;
						edge.AngleToLeft = angleToLeft;
						edge.AngleToRight = angleToRight;
						valleys.Add(edge);
					}
				}
			}
			return valleys;
		}


		/// <summary>
		/// Handles sloped top edges bordering one wall face and one roof face, with the same
		/// per-face frame and angles as GetSideValleySegments.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSideHipRafterSegments(
			IEnumerable<WireframeFace> faces)
		{
			var valleys = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				var adjacentHipRafters = new List<BuildingBlockWireframeEdge>();
				foreach (var edge in face.RoofTopEdges)
				{
					if (adjacentHipRafters.Contains(edge) == false)
						adjacentHipRafters.Add(edge);
				}

				foreach (var edge in adjacentHipRafters)
				{
					// The condition requires a single wall face and a single roof face, but not a
					// particular FaceCount.
					if (edge.IsHorizontal == false
					    && edge.WallFaces.ContainsExactlyOneElement()
					    && edge.RoofFaces.ContainsExactlyOneElement())
					{
						var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
						var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
						var projectionDir = upper.Coords - lower.Coords;
						var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
						var baseX = Vect3.Cross(vValleySlope, projectionDir);

						bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
						double angleToLeft;
						double angleToRight;
						if (faceOnLeftSide)
						{
							angleToRight = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								+IntrinsicMath.PI / 2, -projectionDir);
							angleToLeft =
								Vect3.EnclosingAngleCounterClockwise(baseX, baseYRotated, -projectionDir);
						}
						else
						{
							angleToLeft = IntrinsicMath.PI;
							var baseYRotated = Vect3.Rotate(edge.RoofFaces.First().Normal,
								-IntrinsicMath.PI / 2, -projectionDir);
							angleToRight =
								Vect3.EnclosingAngleCounterClockwise(baseYRotated, baseX, -projectionDir);
						}

						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = baseX;
						edge.AngleToLeft = angleToLeft;
						edge.AngleToRight = angleToRight;
						edge.FaceOnLeftSide = faceOnLeftSide;
						valleys.Add(edge);
					}
				}
			}
			return valleys;
		}

		#endregion

		#region Rafters

		/// <summary>
		/// Collects the RoofVerticals of the input faces that belong to a single roof face, and
		/// gives them fixed angles instead of measured ones.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionRafterSegments(
			IEnumerable<WireframeFace> faces)
		{
			var rafters = new List<BuildingBlockWireframeEdge>();

			var adjacentRafters = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.RoofVerticals)
				{
					if (adjacentRafters.Contains(edge) == false)
						adjacentRafters.Add(edge);
				}
			}

			foreach (var edge in adjacentRafters)
			{
				// FaceCount must be 1 together with a single roof face, which keeps rafters not
				// attached to any wall.
				if (edge.FaceCount == 1
				    && edge.RoofFaces.ContainsExactlyOneElement())
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
					var projectionDir = upper.Coords - lower.Coords;
					var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
					var baseX = Vect3.Cross(vValleySlope, projectionDir);
					bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
					// The face side gets π/2 and the open side π: with the face on the left,
					// AngleToLeft is π/2 and AngleToRight is π; otherwise the values swap.
					var angleToRight = faceOnLeftSide ? IntrinsicMath.PI : +IntrinsicMath.PI / 2;
					var angleToLeft = faceOnLeftSide ? IntrinsicMath.PI / 2 : IntrinsicMath.PI;

					edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
					edge.BaseX = baseX;
					edge.AngleToLeft = angleToLeft;
					edge.AngleToRight = angleToRight;
					edge.FaceOnLeftSide = faceOnLeftSide;
					rafters.Add(edge);
				}
			}
			return rafters;
		}

		/// <summary>
		/// Same fixed-angle treatment as GetWallConnectionRafterSegments, for rafters bordering one
		/// roof face and one wall face; FaceCount is not checked.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetSideRafterSegments(
			IEnumerable<WireframeFace> faces)
		{
			var rafters = new List<BuildingBlockWireframeEdge>();

			var adjacentRafters = new List<BuildingBlockWireframeEdge>();
			foreach (BuildingBlockWireframeFace face in faces)
			{
				foreach (var edge in face.RoofVerticals)
				{
					if (adjacentRafters.Contains(edge) == false)
						adjacentRafters.Add(edge);
				}
			}

			foreach (var edge in adjacentRafters)
			{
				// Edges with no wall face, or with more than one roof or wall face, are skipped.
				if (edge.RoofFaces.ContainsExactlyOneElement()
				    && edge.WallFaces.ContainsExactlyOneElement())
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					var projectionDir = upper.Coords - lower.Coords;
					var vValleySlope = Vect3.Cross(new Vect3(0, 0, -1), projectionDir);
					var baseX = Vect3.Cross(vValleySlope, projectionDir);

					bool faceOnLeftSide = edge.RoofFaces.First().DirectedEdges[lower] == upper;
					var angleToRight = faceOnLeftSide ? IntrinsicMath.PI : +IntrinsicMath.PI / 2;
					var angleToLeft = faceOnLeftSide ? IntrinsicMath.PI / 2 : IntrinsicMath.PI;

					edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
					edge.BaseX = baseX;
					edge.AngleToLeft = angleToLeft;
					edge.AngleToRight = angleToRight;
					edge.FaceOnLeftSide = faceOnLeftSide;
					rafters.Add(edge);
				}
			}
			return rafters;
		}

		#endregion

		#region Columns

		/// <summary>
		/// Keeps vertical edges between two wall faces that meet at a right angle and have no
		/// rafter above them; each gets a BaseX on the diagonal between the walls and 3π/4 on both
		/// sides.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetPositive90Columns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// Only vertical edges with two wall faces are candidates; every column method
				// below begins with this same test.
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					// The first wall face's DirectedEdges maps lower to upper only when that face
					// runs upward along the edge, which makes it the left face.
					var controlMap = edge.WallFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.WallFaces.ElementAt(0) : edge.WallFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.WallFaces.ElementAt(1) : edge.WallFaces.ElementAt(0);

					var verticalUpDir = upper.Coords - lower.Coords;

					// Called for every candidate; a non-null result sends the edge to
					// GetPositive90RafterSideColumns instead of this method.
					var rafterEdge = GetRafterEdgeForColumn(edge);

					// The angle from the right face normal to the left face normal, taken around
					// the downward direction, must be approximately π/2; a 3π/2 corner is left to
					// GetNegative90Columns.
					if (rafterEdge == null &&
					    ApproximateComparer.Default.IsZero(Vect3.EnclosingAngleCounterClockwise(
							    faceControlRight.Normal, faceControlLeft.Normal, -verticalUpDir)
						    - IntrinsicMath.PI / 2))
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						// The left wall normal turned by -π/4 about Z points between the two
						// walls, and each side gets 3π/4, so the two sides add up to 3π/2.
						edge.BaseX = Vect3.Rotate(faceControlLeft.Normal, -IntrinsicMath.PI / 4, Axis.Z);
						edge.AngleToLeft = (3 * IntrinsicMath.PI / 4);
						edge.AngleToRight = (3 * IntrinsicMath.PI / 4);
						columns.Add(edge);
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Same right-angle test and diagonal frame as GetPositive90Columns, for columns that do
		/// have a rafter edge above them; FaceOnLeftSide records whether that rafter borders the
		/// left wall face.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetPositive90RafterSideColumns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					var controlMap = edge.WallFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.WallFaces.ElementAt(0) : edge.WallFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.WallFaces.ElementAt(1) : edge.WallFaces.ElementAt(0);

					var verticalUpDir = upper.Coords - lower.Coords;

					var rafterEdge = GetRafterEdgeForColumn(edge);

					if (rafterEdge != null &&
					    ApproximateComparer.Default.IsZero(Vect3.EnclosingAngleCounterClockwise(
							    faceControlRight.Normal, faceControlLeft.Normal, -verticalUpDir)
						    - IntrinsicMath.PI / 2))
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						edge.BaseX = Vect3.Rotate(faceControlLeft.Normal, -IntrinsicMath.PI / 4, Axis.Z);
						edge.AngleToLeft = (3 * IntrinsicMath.PI / 4);
						edge.AngleToRight = (3 * IntrinsicMath.PI / 4);
						// FacesVisible of the rafter is searched for the left wall face, so the
						// flag is false when the rafter belongs to the right wall or when that
						// face is hidden.
						edge.FaceOnLeftSide = rafterEdge.FacesVisible.Contains(faceControlLeft);
						columns.Add(edge);
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Keeps vertical corners whose angle between wall normals, measured like in
		/// GetPositive90Columns, is approximately 3π/2; the rafter check is not applied here.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetNegative90Columns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					var controlMap = edge.WallFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.WallFaces.ElementAt(0) : edge.WallFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.WallFaces.ElementAt(1) : edge.WallFaces.ElementAt(0);

					var verticalUpDir = upper.Coords - lower.Coords;

					if (ApproximateComparer.Default.IsZero(Vect3.EnclosingAngleCounterClockwise(
							    faceControlRight.Normal, faceControlLeft.Normal, -verticalUpDir)
						    - (3 * IntrinsicMath.PI / 2)))
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						// The diagonal is the left normal turned +π/4 instead of -π/4, and each
						// side gets π/4, so the two sides add up to π/2.
						edge.BaseX = Vect3.Rotate(faceControlLeft.Normal, +IntrinsicMath.PI / 4, Axis.Z);
						edge.AngleToLeft = (+IntrinsicMath.PI / 4);
						edge.AngleToRight = (+IntrinsicMath.PI / 4);
						columns.Add(edge);
					}
				}
			}
			return columns;
		}


		/// <summary>
		/// Keeps vertical corners whose angle from the right face's BaseX to the negated left BaseX
		/// lies strictly between π and 2π but is not approximately 3π/2, and splits that angle
		/// equally between the two sides.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetPositiveColumns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					var controlMap = edge.WallFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.WallFaces.ElementAt(0) : edge.WallFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.WallFaces.ElementAt(1) : edge.WallFaces.ElementAt(0);

					var verticalUpDir = upper.Coords - lower.Coords;

					// The angle is taken around the downward direction, and the same value decides
					// both the selection and the angles written.
					var angleToLeftFaceFromRight = Vect3.EnclosingAngleCounterClockwise(
						faceControlRight.BaseX, -faceControlLeft.BaseX, -verticalUpDir);
					// Plain < and > are used for the range limits, while only the 3π/2 exclusion
					// uses the approximate comparer.
					if (angleToLeftFaceFromRight > IntrinsicMath.PI
					    && angleToLeftFaceFromRight < 2 * IntrinsicMath.PI
					    && ApproximateComparer.Default.IsZero(angleToLeftFaceFromRight
						    - (3 * IntrinsicMath.PI / 2)) == false)
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						// For an angle of 4π/3, BaseX is the negated left BaseX turned by -2π/3
						// about Z, and both side angles are 2π/3.
						edge.BaseX = Vect3.Rotate(-faceControlLeft.BaseX, -angleToLeftFaceFromRight / 2, Axis.Z);
						edge.AngleToLeft = (angleToLeftFaceFromRight / 2);
						edge.AngleToRight = (angleToLeftFaceFromRight / 2);
						columns.Add(edge);
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Mirror of GetPositiveColumns for angles strictly between 0 and π, excluding
		/// approximately π/2, with all three limits checked through the approximate comparer.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetNegativeColumns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyNElements(2))
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					var controlMap = edge.WallFaces.ElementAt(0).DirectedEdges;
					var faceControlLeft = controlMap[lower] == upper ? edge.WallFaces.ElementAt(0) : edge.WallFaces.ElementAt(1);
					var faceControlRight = controlMap[lower] == upper ? edge.WallFaces.ElementAt(1) : edge.WallFaces.ElementAt(0);

					var verticalUpDir = upper.Coords - lower.Coords;

					var angleToLeftFaceFromRight = Vect3.EnclosingAngleCounterClockwise(
						faceControlRight.BaseX, -faceControlLeft.BaseX, -verticalUpDir);
					if (ApproximateComparer.Default.IsGreater(angleToLeftFaceFromRight, 0)
					    && ApproximateComparer.Default.IsLess(angleToLeftFaceFromRight, IntrinsicMath.PI)
					    && ApproximateComparer.Default.IsZero(angleToLeftFaceFromRight - IntrinsicMath.PI / 2) == false)
					{
						edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
						// For an angle of π/3, BaseX is the negated left BaseX turned by -π/6
						// about Z, and both side angles are π/6.
						edge.BaseX = Vect3.Rotate(-faceControlLeft.BaseX, -angleToLeftFaceFromRight / 2, Axis.Z);
						edge.AngleToLeft = angleToLeftFaceFromRight / 2;
						edge.AngleToRight = angleToLeftFaceFromRight / 2;
						columns.Add(edge);
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Keeps vertical edges on a single wall face whose top vertex has exactly one other
		/// visible edge with one visible face and one roof face, and where that edge meets the wall
		/// at a right angle in plan.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnection90Columns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// Wall connection 90-column in neither rafter nor wall column 
				// is trivial.
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyOneElement())
				{
					// For a vertical edge both ends differ in z, so top is the higher vertex, the
					// same one the later code calls upper.
					var top = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					// Get the edge perpendicular to the wall
					var perpenducularEdge = new List<BuildingBlockWireframeEdge>();
					// Candidate edges at the top vertex are those other than this edge that have
					// exactly one visible face, which must be a roof face.
					foreach (BuildingBlockWireframeEdge topEdge in top.EdgesVisible)
					{
						if (topEdge != edge
						    && topEdge.FacesVisible.ContainsExactlyOneElement()
						    && topEdge.RoofFaces.ContainsExactlyOneElement())
							perpenducularEdge.Add(topEdge);
					}

					// Zero or several candidates make the connection ambiguous and the edge is
					// skipped.
					if (perpenducularEdge.ContainsExactlyOneElement())
					{
						BuildingBlockWireframeEdge perpendicular = perpenducularEdge[0];
						var wallFace = edge.WallFaces.First();

						var projectionDir = perpendicular.EndVertex.Coords - perpendicular.StartVertex.Coords;
						// The wall normal turned a quarter turn about Z runs horizontally along
						// the wall; a zero product with the candidate's direction keeps only
						// candidates at right angles to that run.
						var featureDirNormal = Vect3.Rotate(wallFace.Normal, IntrinsicMath.PI / 2, Axis.Z);

						if (ApproximateComparer.Default.IsZero(featureDirNormal * projectionDir))
						{
							var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
							var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
							var controlMap = wallFace.DirectedEdges;
							// True when the wall face runs from lower to upper along the edge,
							// which puts the wall on the edge's left.
							var edgeFaceDirected = controlMap[lower] == upper;
							// The Contains check stops an edge listed twice in the input from
							// being processed and returned twice.
							if (columns.Contains(edge) == false)
							{
								edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
								edge.BaseX = wallFace.Normal;
								// The wall side gets π/2 and the other side 0, with BaseX equal to
								// the wall normal.
								edge.AngleToLeft = edgeFaceDirected ? IntrinsicMath.PI / 2 : 0;
								edge.AngleToRight = edgeFaceDirected ? 0 : IntrinsicMath.PI / 2;
								edge.FaceOnLeftSide = edgeFaceDirected;
								columns.Add(edge);
							}
						}
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Like GetWallConnection90Columns, but for walls whose connecting roof edge meets the
		/// wall's top horizontal edge at an angle below π/2 in plan; the sides get π/2 and π/2
		/// minus that angle.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionPositiveColumns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// Wall connection positive and negative 45-column:
				// Unfortunatelly in this BB architecture it is impossible to calculate baseX of a column
				// by cross products of two adjacent faces. This is the domain of special blocks.
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyOneElement())
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					// Get the edge perpendicular to the wall
					var perpendicularEdges = new List<BuildingBlockWireframeEdge>();
					// The candidate search at the upper vertex is the same as in
					// GetWallConnection90Columns.
					foreach (BuildingBlockWireframeEdge upperEdge in upper.EdgesVisible)
					{
						if (upperEdge != edge
						    && upperEdge.FacesVisible.ContainsExactlyOneElement()
						    && upperEdge.RoofFaces.ContainsExactlyOneElement())
							perpendicularEdges.Add(upperEdge);
					}

					if (perpendicularEdges.Count == 1)
					{
						BuildingBlockWireframeEdge ridgeOrMansard = perpendicularEdges[0];
						var wallFace = edge.WallFaces.First();

						BuildingBlockWireframeEdge horizontal = null;
						// The last non-vertical visible edge of the wall face that touches the
						// upper vertex is taken as the wall's top edge; without one the edge is
						// skipped.
						foreach (BuildingBlockWireframeEdge lineSegment in wallFace.EdgesVisible)
						{
							if (lineSegment.IsVertical) continue;
							if (lineSegment.HasVertex(upper))
								horizontal = lineSegment;
						}
						if (horizontal == null) continue;

						// Both directions are taken pointing away from the upper vertex, so the
						// plan angle between them is measured from a shared corner.
						var ridgeOrMansardDir = ridgeOrMansard.StartVertex == upper ? ridgeOrMansard.EndVertex.Coords - ridgeOrMansard.StartVertex.Coords 
							: ridgeOrMansard.StartVertex.Coords - ridgeOrMansard.EndVertex.Coords;
						var horizontalDir = horizontal.StartVertex == upper ? horizontal.EndVertex.Coords - horizontal.StartVertex.Coords :
							horizontal.StartVertex.Coords - horizontal.EndVertex.Coords;
						// The counter-clockwise plan angle is folded into 0..π, so for example
						// 7π/4 becomes π/4.
						var angledir2d = Vect2.EnclosingAngleCounterClockwise(ridgeOrMansardDir.XY, horizontalDir.XY);
						if (angledir2d > IntrinsicMath.PI)
							angledir2d = 2 * IntrinsicMath.PI - angledir2d;
						// The currently processed edge had 90 degree wall connection. Process only the 45
						if (ApproximateComparer.Default.IsZero(angledir2d - IntrinsicMath.PI / 2))
							continue;
						// With a folded angle of π/4 and a wall face running upward, AngleToLeft
						// is π/2 and AngleToRight is π/2 - π/4 = π/4; with the face running
						// downward the values swap.
						if (angledir2d < IntrinsicMath.PI / 2)
						{
							var controlMap = wallFace.DirectedEdges;
							var edgeFaceDirected = controlMap[lower] == upper;
							if (columns.Contains(edge) == false)
							{
								edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
								edge.BaseX = wallFace.Normal;
								edge.AngleToLeft = edgeFaceDirected ? IntrinsicMath.PI / 2 : IntrinsicMath.PI / 2 - angledir2d;
								edge.AngleToRight = edgeFaceDirected ? IntrinsicMath.PI / 2 - angledir2d : IntrinsicMath.PI / 2;
								edge.FaceOnLeftSide = edgeFaceDirected;
								columns.Add(edge);
							}
						}
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Counterpart of GetWallConnectionPositiveColumns for folded plan angles above π/2, using
		/// the same frame and the same angle formulas.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetWallConnectionNegativeColumns(
			IEnumerable<WireframeEdge> edges)
		{
			var columns = new List<BuildingBlockWireframeEdge>();

			foreach (BuildingBlockWireframeEdge edge in edges)
			{
				// Wall connection negative 45-column:
				// Unfortunatelly in this BB architecture it is impossible to calculate baseX of a column
				// by cross products of two adjacent faces. This is the domain of special blocks.
				if (edge.IsVertical && edge.WallFaces.ContainsExactlyOneElement())
				{
					var lower = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.StartVertex : edge.EndVertex;
					var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

					// Get the edge perpendicular to the wall
					var perpendicularEdges = new List<BuildingBlockWireframeEdge>();
					foreach (BuildingBlockWireframeEdge upperEdge in upper.EdgesVisible)
					{
						if (upperEdge != edge
						    && upperEdge.FacesVisible.ContainsExactlyOneElement()
						    && upperEdge.RoofFaces.ContainsExactlyOneElement())
							perpendicularEdges.Add(upperEdge);
					}

					if (perpendicularEdges.Count == 1)
					{
						BuildingBlockWireframeEdge ridgeOrMansard = perpendicularEdges[0];
						var wallFace = edge.WallFaces.First();

						BuildingBlockWireframeEdge horizontal = null;
						foreach (BuildingBlockWireframeEdge lineSegment in wallFace.EdgesVisible)
						{
							if (lineSegment.IsVertical) continue;
							if (lineSegment.HasVertex(upper))
								horizontal = lineSegment;
						}
						if (horizontal == null) continue;

						var ridgeOrMansardDir = ridgeOrMansard.StartVertex == upper ? ridgeOrMansard.EndVertex.Coords - ridgeOrMansard.StartVertex.Coords
							: ridgeOrMansard.StartVertex.Coords - ridgeOrMansard.EndVertex.Coords;
						var horizontalDir = horizontal.StartVertex == upper ? horizontal.EndVertex.Coords - horizontal.StartVertex.Coords :
							horizontal.StartVertex.Coords - horizontal.EndVertex.Coords;
						var angledir2d = Vect2.EnclosingAngleCounterClockwise(ridgeOrMansardDir.XY, horizontalDir.XY);
						if (angledir2d > IntrinsicMath.PI)
							angledir2d = 2 * IntrinsicMath.PI - angledir2d;
						// The currently processed edge had 90 degree wall connection. Process only the 45
						if (ApproximateComparer.Default.IsZero(angledir2d - IntrinsicMath.PI)
						    || ApproximateComparer.Default.IsZero(angledir2d - IntrinsicMath.PI / 2))
							continue;
						if (angledir2d > IntrinsicMath.PI / 2)
						{
							var controlMap = wallFace.DirectedEdges;
							var edgeFaceDirected = controlMap[lower] == upper;
							if (columns.Contains(edge) == false)
							{
								edge.Reversed = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z;
								edge.BaseX = wallFace.Normal;
								edge.AngleToLeft = edgeFaceDirected ? IntrinsicMath.PI / 2 : IntrinsicMath.PI / 2 - angledir2d;
								edge.AngleToRight = edgeFaceDirected ? IntrinsicMath.PI / 2 - angledir2d : IntrinsicMath.PI / 2;
								edge.FaceOnLeftSide = edgeFaceDirected;
								columns.Add(edge);
							}
						}
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Returns the internal straight edges of a covering plane that are vertical in the plane's
		/// own frame and reach its contour at both ends through chains of internal vertical edges.
		/// Planes whose IsVertical value differs from isWall give an empty list.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetCPColumnSegments(CoveringPlane cp, bool isWall)
		{
			var cpSegments = new List<BuildingBlockWireframeEdge>();
			// If the cp orientation is not the same as the column type requested, it doesnt participate
			if (cp.IsVertical == isWall)
			{
				foreach (BuildingBlockWireframeEdge internalEdge in cp.InternalStraightEdges)
				{
					if (IsFullSpanVertical(internalEdge, cp))
						cpSegments.Add(internalEdge);
				}
			}
			return cpSegments;
		}

		/// <summary>
		/// Returns internal edges that are vertical in the plane's frame but fail the full-span
		/// test, so no edge appears both here and in GetCPColumnSegments.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetCPVerticalSegments(CoveringPlane cp, bool isWall)
		{
			var cpSegments = new List<BuildingBlockWireframeEdge>();
			if (cp.IsVertical == isWall)
			{
				foreach (BuildingBlockWireframeEdge internalEdge in cp.InternalStraightEdges)
				{
					// Each edge is projected into the plane's 2D frame through its inverse
					// transform before its direction is tested.
					if (internalEdge.GetEdge2D(cp.InverseTransform).IsVertical() && !IsFullSpanVertical(internalEdge, cp))
						cpSegments.Add(internalEdge);
				}
			}
			return cpSegments;
		}

		/// <summary>
		/// Returns internal edges that are horizontal in the plane's 2D frame, with the same
		/// orientation gate as the other covering-plane methods.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetCPHorizontalSegments(CoveringPlane cp, bool isWall)
		{
			var cpSegments = new List<BuildingBlockWireframeEdge>();
			if (cp.IsVertical == isWall)
			{
				foreach (BuildingBlockWireframeEdge internalEdge in cp.InternalStraightEdges)
				{
					if (internalEdge.GetEdge2D(cp.InverseTransform).IsHorizontal())
						cpSegments.Add(internalEdge);
				}
			}
			return cpSegments;
		}

		/// <summary>
		/// Returns internal edges that are neither vertical nor horizontal in the plane's 2D frame.
		/// </summary>
		public List<BuildingBlockWireframeEdge> GetCPSlantedSegments(CoveringPlane cp, bool isWall)
		{
			var cpSegments = new List<BuildingBlockWireframeEdge>();
			if (cp.IsVertical == isWall)
			{
				foreach (BuildingBlockWireframeEdge internalEdge in cp.InternalStraightEdges)
				{
					var edge = internalEdge.GetEdge2D(cp.InverseTransform);
					if (edge.IsVertical() == false && edge.IsHorizontal() == false)
						cpSegments.Add(internalEdge);
				}
			}
			return cpSegments;
		}

		/// <summary>
		/// Looks for a rafter at the top of a column: a sloped edge with one wall face and one roof
		/// face that its roof face lists among RoofVerticals. A vertical edge met at the top is
		/// followed upward by recursion; null means neither was found.
		/// </summary>
		private BuildingBlockWireframeEdge GetRafterEdgeForColumn(BuildingBlockWireframeEdge edge)
		{
			// Deduction: Upper vertex
			var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;

			// Find the rafter edge
			foreach (BuildingBlockWireframeEdge edgeB in upper.EdgesVisible)
			{
				// The visible edges are scanned in order, so the first vertical edge met wins, and
				// a rafter listed after it at the same vertex is not examined.
				if (edgeB == edge)
					continue;
				// In case, this edge is a column as well, cast a new ray which will find a rafter edge
				if (edgeB.IsVertical)
					return GetRafterEdgeForColumn(edgeB);
				// This is the rafter edge
				if (edgeB.IsHorizontal == false && edgeB.WallFaces.ContainsExactlyOneElement() &&
				    edgeB.RoofFaces.ContainsExactlyOneElement() && edgeB.RoofFaces.First().RoofVerticals.Contains(edgeB))
					return edgeB;
			}
			return null;
		}

		/// <summary>
		/// A covering-plane edge spans fully when it is vertical in the plane's frame and its chain
		/// of internal vertical edges touches the contour at both the top and the bottom.
		/// </summary>
		private bool IsFullSpanVertical(BuildingBlockWireframeEdge edge, CoveringPlane cp)
		{
			return edge.GetEdge2D(cp.InverseTransform).IsVertical()
			       && IsTopSpanVertical(edge, cp)
			       && IsBottomSpanVertical(edge, cp);
		}

		/// <summary>
		/// Walks up through internal vertical edges stacked on each other; at the last one it
		/// checks whether the top vertex lies on any contour edge segment of the plane.
		/// </summary>
		private bool IsTopSpanVertical(BuildingBlockWireframeEdge edge, CoveringPlane cp)
		{
			var upper = edge.StartVertex.Coords.z < edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
			foreach (BuildingBlockWireframeEdge visibleEdge in upper.EdgesVisible)
			{
				if (visibleEdge == edge)
					continue;
				// Found another interior vertical edge, test it too
				if (visibleEdge.IsVertical && cp.InternalStraightEdges.Contains(visibleEdge))
					return IsTopSpanVertical(visibleEdge, cp);
			}
			// Found contour vertex - the end of the test.
			foreach (BuildingBlockWireframeEdge contourEdge in cp.ContourEdges)
			{
				// The end of the test
				if (contourEdge.Segment.ContainsPoint(upper.Coords))
					return true;
			}
			// A top vertex inside the plane that is not on the contour means the vertical line
			// stops short.
			return false;
		}

		/// <summary>
		/// Mirrors IsTopSpanVertical downward, starting from the lower vertex and following
		/// internal vertical edges below it.
		/// </summary>
		private bool IsBottomSpanVertical(BuildingBlockWireframeEdge edge, CoveringPlane cp)
		{
			var lower = edge.StartVertex.Coords.z > edge.EndVertex.Coords.z ? edge.EndVertex : edge.StartVertex;
			foreach (BuildingBlockWireframeEdge visibleEdge in lower.EdgesVisible)
			{
				if (visibleEdge == edge)
					continue;
				// Found another interior vertical edge, test it too
				if (visibleEdge.IsVertical && cp.InternalStraightEdges.Contains(visibleEdge))
					return IsBottomSpanVertical(visibleEdge, cp);
			}
			// Found contour vertex - the end of the test.
			foreach (BuildingBlockWireframeEdge contourEdge in cp.ContourEdges)
			{
				// The end of the test
				if (contourEdge.Segment.ContainsPoint(lower.Coords))
					return true;
			}
			return false;
		}

		#endregion



		#region Unificators

		/// <summary>
		/// Defines the smallest Z value for considering face as a
		/// as a wall. Why? When we merge 3D cubes for blocks and
		/// paint their neutral wires, when we intersect them 
		/// there are 3D numerical errors. So we need to tolerate them.
		/// </summary>
		static BuildingBlockWireframeModel()
		{
			// The value is set on WireframeModel itself, so once this type is initialized it
			// applies to every model using that static member, not only to building-block models.
			WireframeModel.FaceDetectionEpsilon = 1;
		}

		/// <summary>
		/// Filled by StoreCoveringPlaneBreakingEdges during EndOperationPre and read and reset to
		/// null by RestoreCoveringPlaneBreakingEdgesInHorizontalRoofs; it holds data only between
		/// those two steps of one operation.
		/// </summary>
		[SkipAttribute]
		BuildingBlockWireframeEdge[] _coveringPlaneContourEdges = null;
		#endregion

		/// <summary>
		/// Parameterless constructor used by CreateWireframeModel; no view context is passed to the
		/// base.
		/// </summary>
		protected internal BuildingBlockWireframeModel()
			: base()
		{
		}

		public BuildingBlockWireframeModel(IViewContext viewContext
			, Enum viewFilter = null) : base(viewContext, viewFilter)
		{
		}

		/// <summary>
		/// After the base copy, the group reference is replaced by its duplicate so the copy does
		/// not share the source's group.
		/// </summary>
		protected override void DeepCopyFrom(WireframeComponent other,
			ProductModeling.DuplicationContext context)
		{
			base.DeepCopyFrom(other, context);
			var odel = (BuildingBlockWireframeModel)other;
			// The cast throws when other is not a BuildingBlockWireframeModel.
			_cgGroup = context.Duplicate(odel._cgGroup);
		}

		protected internal Enum ViewFilter
		{
			get { return mViewFilter; }
		}

		/// <summary>
		/// Vertical faces, whether or not they lie on the ground.
		/// </summary>
		public IEnumerable<BuildingBlockWireframeFace> WallFaces
		{
			get
			{
				foreach (BuildingBlockWireframeFace face in Faces)
				{
					if (face.IsVertical)
						yield return face;
				}
			}
		}

		/// <summary>
		/// Any non-vertical face not lying on the ground, so sloped and horizontal roof faces both
		/// count.
		/// </summary>
		public IEnumerable<BuildingBlockWireframeFace> RoofFaces
		{
			get
			{
				foreach (BuildingBlockWireframeFace face in Faces)
				{
					if (face.IsVertical == false && face.LiesOnGround == false)
						yield return face;
				}
			}
		}

		/// <summary>
		/// Only horizontal faces on the ground; a sloped face on the ground falls in none of these
		/// three properties.
		/// </summary>
		public IEnumerable<BuildingBlockWireframeFace> FloorFaces
		{
			get
			{
				foreach (BuildingBlockWireframeFace face in Faces)
				{
					if (face.IsHorizontal && face.LiesOnGround)
						yield return face;
				}
			}
		}

		/// <summary>
		/// The three factory overrides make the base model build building-block vertices, edges and
		/// faces, which the casts in the foreach loops of this class depend on.
		/// </summary>
		protected override WireframeVertex CreateVertex(Vect3 pCoords,
			string pCustomId = null)
		{
			return new BuildingBlockWireframeVertex(pCoords,
				this, base.ViewContext, pCustomId);
		}

		protected override WireframeEdge CreateEdge(
			WireframeVertex pStart, WireframeVertex pEnd,
			string pCustomId = null)
		{
			return new BuildingBlockWireframeEdge(pStart, pEnd, this,
				base.ViewContext, pCustomId);
		}

		protected override WireframeFace CreateFace(
			IEnumerable<WireframeVertex> pVerts,
			IEnumerable<WireframeEdge> pEdges,
			string pCustomId = null)
		{
			return new BuildingBlockWireframeFace(pVerts, pEdges, this,
				base.ViewContext, pCustomId);
		}

		/// <summary>
		/// Returns a model built with the parameterless constructor, so it carries no view context
		/// or view filter.
		/// </summary>
		public override WireframeModel CreateWireframeModel()
		{
			return new BuildingBlockWireframeModel();
		}

		/// <summary>
		/// Write-once property: a second assignment or a null value throws, and the accepted group
		/// is added to the root group as part of the assignment.
		/// </summary>
		public WireframeGroup CGGroup
		{
			get { return _cgGroup; }
			set
			{
				if (_cgGroup != null)
					throw new WireframeConsistencyException("CGGroup can be set only once.");
				if (value == null)
					throw new WireframeArgumentException("CGGroup cant be set to null.");
				_cgGroup = value;

				base.RootGroup.AddGroup(_cgGroup);
			}
		}

		#region Extra DEPRECATED unifications

		/// <summary>
		/// Copies a group into a group of another building-block model edge by edge and face by
		/// face, carrying connection data and hidden state; for any other destination the base
		/// merge is used.
		/// </summary>
		public static void MergeGroup(WireframeGroup srcGroup,
			WireframeGroup dstGroup)
		{
			if (dstGroup.Wireframe != null
			    && dstGroup.Wireframe is BuildingBlockWireframeModel)
			{
				// Both groups in the same model are rejected; moving elements within one model
				// goes through their Group property instead.
				if (dstGroup.Wireframe == srcGroup.Wireframe)
					throw new WireframeConsistencyException("Source and "
					                                        + "destination groups must be located in different WireframeModels. "
					                                        + "Among the groups of one WireframeModel elements can be moved by "
					                                        + "setting their Group property.");

				var dstWireframe = (BuildingBlockWireframeModel)dstGroup.Wireframe;
				// PreOperation and PostOperation bracket all edge and face additions on the
				// destination model.
				dstWireframe.PreOperation(dstGroup);
				// Each source edge is cast to BuildingBlockWireframeEdge, so a source group
				// holding other edge types throws.
				foreach (BuildingBlockWireframeEdge srcEdge in srcGroup.AllEdges)
				{
					var dstEdge =
						(BuildingBlockWireframeEdge)dstWireframe.AddEdge(
							srcEdge.StartVertex.Coords,
							srcEdge.EndVertex.Coords, null);
					dstEdge.ConnectionFaceEdgeType = srcEdge.ConnectionFaceEdgeType;
					dstEdge.Connection = srcEdge.Connection;
					if (srcEdge.IsHidden)
						dstWireframe.HideEdge(dstEdge, true);
				}
				foreach (var srcFace in srcGroup.AllFaces)
				{
					// Faces are rebuilt from their vertex positions rather than copied, so they
					// attach to the edges and vertices just added by coordinates.
					var dstFace = dstWireframe.AddFace(srcFace.VertexPositions);
					if(srcFace.IsHidden)
						dstWireframe.HideFace(dstFace, true);
				}
				dstWireframe.PostOperation();
			}
			else
			{
				WireframeModel.MergeGroup(srcGroup, dstGroup);
			}
		}

		/// <summary>
		/// Adds groupB's direct edges into groupA of this model, reusing existing vertices found by
		/// coordinates; new edges are added through AddEdgeCommand and assigned to groupA. The
		/// connection parameter is not read.
		/// </summary>
		public void MergeGroupOnConnection_new(WireframeGroup groupB, WireframeGroup groupA, Connection connection)
		{
			var wireframeModelA = this;
				
			// A group with no wireframe is first attached to this model's root group; one
			// belonging to a different model throws.
			if (groupA.Wireframe == null)
				wireframeModelA.RootGroup.AddGroup(groupA);
			else if (groupA.Wireframe != wireframeModelA)
				throw new WireframeConsistencyException(
					"Destination group belongs to another WireframeModel.");
				
			wireframeModelA.PreOperation(groupA);
				
			List<WireframeEdge> newEdgesB = new List<WireframeEdge>();
			List<WireframeEdge> addedEdges = new List<WireframeEdge>();
			foreach (BuildingBlockWireframeEdge currEdgeB in groupB.Edges)
			{
				// Step 1: Add all edges of "B" group to "A" group
				WireframeVertex matchingVertexStart = wireframeModelA.FindVertex(currEdgeB.StartVertex.Coords);
				WireframeVertex matchingVertexEnd = wireframeModelA.FindVertex(currEdgeB.EndVertex.Coords);
				WireframeEdge matchedEdge = null;
				// An edge counts as already present when both endpoints exist and one of the start
				// vertex's visible edges leads to the end vertex.
				if (matchingVertexStart != null && matchingVertexEnd != null)
				{
					foreach (var oldEdge in matchingVertexStart.EdgesVisible)
					{
						if (oldEdge.OppositeVertex(matchingVertexStart) == matchingVertexEnd)
						{
							// This edge has already been added to model
							matchedEdge = oldEdge;
							break;
						}
					}
				}
				// If the edge is already found, dont add a new one, edges are unique.
				if (matchedEdge != null)
				{
					// Matches are collected in addedEdges, and after the new edges are added every
					// edge in that list is removed from the model.
					addedEdges.Add(matchedEdge);
					continue;
				}

				// Add the missing vertices and the edge
				if (matchingVertexStart == null)
					matchingVertexStart = wireframeModelA.AddVertex(currEdgeB.StartVertex.Coords);
				if (matchingVertexEnd == null)
					matchingVertexEnd = wireframeModelA.AddVertex(currEdgeB.EndVertex.Coords);
				
				// The new edge is created with CreateEdge but is not yet in the model; it is added
				// later by executing AddEdgeCommand.
				BuildingBlockWireframeEdge addedEdge =
					wireframeModelA.CreateEdge(matchingVertexStart, matchingVertexEnd) as BuildingBlockWireframeEdge;
				addedEdge.ConnectionFaceEdgeType = currEdgeB.ConnectionFaceEdgeType;
				addedEdge.Connection = currEdgeB.Connection;
				newEdgesB.Add(addedEdge);
					
			}
			// New edges are added only after all of groupB has been scanned, so later lookups in
			// the loop above see only edges that were already present.
			foreach (BuildingBlockWireframeEdge wireframeEdge in newEdgesB)
			{
				wireframeModelA.Execute(new AddEdgeCommand(wireframeEdge, this));
				wireframeEdge.Group = groupA;
			}
			// Erase edges already added from B
			foreach (BuildingBlockWireframeEdge wireframeEdge in addedEdges)
				wireframeModelA.RemoveEdge(wireframeEdge);
				
			wireframeModelA.PostOperation();
		}

		/// <summary>
		/// Merges groupB into groupA of this model at a connection: new edges are added first, then
		/// coinciding connection edges are resolved by unifying faces with equal normals, removing
		/// merged edges and re-adding the faces of groupB that were not merged.
		/// </summary>
		public void MergeGroupOnConnection(WireframeGroup groupB, WireframeGroup groupA, Connection connection)
		{
			var wireframeModelA = this;
				
			// Same group ownership check as in MergeGroupOnConnection_new.
			if (groupA.Wireframe == null)
				wireframeModelA.RootGroup.AddGroup(groupA);
			else if (groupA.Wireframe != wireframeModelA)
				throw new WireframeConsistencyException(
					"Destination group belongs to another WireframeModel.");
				
			wireframeModelA.PreOperation(groupA);
				
			var addedEdges = new List<WireframeEdge>();
			// Step 1: Add all edges of "B" group to "A" group
			foreach (BuildingBlockWireframeEdge srcEdge in groupB.AllEdges)
			{
				var dstStart = wireframeModelA.FindVertex(srcEdge.StartVertex.Coords);
				var dstEnd = wireframeModelA.FindVertex(srcEdge.EndVertex.Coords);
				WireframeEdge addedEdge = null;
				if (dstStart != null && dstEnd != null)
				{
					// Unlike the _new variant, all edges of the start vertex are searched, hidden
					// ones included, and a found edge is simply skipped.
					foreach (var edge in dstStart.AllEdges)
					{
						if (edge.OppositeVertex(dstStart) == dstEnd)
						{
							// This edge has already been added to model
							addedEdge = edge;
							break;
						}
					}
				}
				// If the edge is already added, dont add a new one, edges are unique.
				if (addedEdge != null)
					continue;
					
				if (dstStart == null)
					dstStart = wireframeModelA.AddVertex(srcEdge.StartVertex.Coords);
				if (dstEnd == null)
					dstEnd = wireframeModelA.AddVertex(srcEdge.EndVertex.Coords);
					
				// Hidden state is copied before the edge is added, so a hidden source edge arrives
				// hidden.
				var dstEdge =
					wireframeModelA.CreateEdge(dstStart, dstEnd) as BuildingBlockWireframeEdge;
				dstEdge.ConnectionFaceEdgeType = srcEdge.ConnectionFaceEdgeType;
				dstEdge.Connection = srcEdge.Connection;
				if(srcEdge.IsHidden)
					wireframeModelA.HideEdge(dstEdge, true);
				addedEdges.Add(dstEdge);
			}
			foreach (BuildingBlockWireframeEdge wireframeEdge in addedEdges)
			{
				wireframeModelA.Execute(new AddEdgeCommand(wireframeEdge, this));
				wireframeEdge.Group = groupA;
			}

			// The list is reused from here on to collect edges to remove once all pairs have been
			// checked.
			addedEdges = new List<WireframeEdge>();
			// Starts with every face of groupB; faces merged into a face of this model are taken
			// out, and the rest are added again at the end.
			var processedFaces = new List<WireframeFace>(groupB.AllFaces);
				
			// Extra optimization: merging with contact roof
			// x) All edges of face A and all edges of G,
			// If pair exists such as:
			// They both lie on plane and are vertically connected:
			// Remove the old edge in group A.
			foreach (var edgeA in new List<WireframeEdge>(wireframeModelA.AllEdges))
			{
				if (edgeA is BuildingBlockWireframeEdge == false)
					continue;
				var wireframeEdgeA = edgeA as BuildingBlockWireframeEdge;
				// An edge takes part when it belongs to this connection, or when it is a back edge
				// of any non-null connection; edges of groupB are filtered by the same rule below.
				if (wireframeEdgeA.Connection != connection
				    && (wireframeEdgeA.ConnectionFaceEdgeType != ConnectionFaceEdgeType.BackEdge
				        || wireframeEdgeA.Connection == null))
					continue;
					
				foreach (var edgeB in groupB.AllEdges)
				{
					if (edgeB is BuildingBlockWireframeEdge == false)
						continue;
					var wireframeEdgeB = edgeB as BuildingBlockWireframeEdge;
					if (wireframeEdgeB.Connection != connection
					    && (wireframeEdgeB.ConnectionFaceEdgeType != ConnectionFaceEdgeType.BackEdge
					        || wireframeEdgeB.Connection == null))
						continue;
					// Edges are paired by coordinates regardless of direction.
					if (edgeA.EqualsUndirectedByCoords(edgeB))
					{
						// Check for equal wall edge still remains in model:
						if ((wireframeEdgeA.ConnectionFaceEdgeType == ConnectionFaceEdgeType.WallEdge
						     && connection.MergeWall)
						    || (wireframeEdgeA.ConnectionFaceEdgeType == ConnectionFaceEdgeType.RoofEdge
						        && connection.MergeRoof)
						    || wireframeEdgeA.ConnectionFaceEdgeType == ConnectionFaceEdgeType.GroundEdge)
						{
							bool breaker = false;
							foreach (var faceA in wireframeEdgeA.AllFaces)
							{
								foreach (var faceB in wireframeEdgeB.AllFaces)
								{
									// The first pair of faces with approximately equal normals is
									// merged, and both loops stop after it, so at most one face
									// pair is unified per matching edge.
									if (ApproximateComparer.Default.IsZero(faceA.Normal - faceB.Normal))
									{
										addedEdges.Add(wireframeEdgeA);
										// Remove the old face
										wireframeModelA.RemoveFace(faceA);

										// Check for all equal edges in both faces
										var commonEdgesInFaces = faceA.AllEdges.SelectMany(faceAEdge => faceB.AllEdges, (faceAEdge, faceBEdge) => new { faceAEdge, faceBEdge })
											.Where(b => b.faceAEdge.EqualsUndirectedByCoords(b.faceBEdge)
											            && (((BuildingBlockWireframeEdge)b.faceAEdge).ConnectionFaceEdgeType
												                == ConnectionFaceEdgeType.WallEdge && connection.MergeWall
											                || ((BuildingBlockWireframeEdge)b.faceAEdge).ConnectionFaceEdgeType
												                == ConnectionFaceEdgeType.RoofEdge && connection.MergeRoof
											                || ((BuildingBlockWireframeEdge)b.faceAEdge).ConnectionFaceEdgeType
												                == ConnectionFaceEdgeType.GroundEdge))
											.Select(b => b.faceAEdge).Distinct().ToArray();

										// Several shared edges call for unifying along all of
										// them, and all of them are scheduled for removal, with
										// duplicates dropped; a single shared edge uses the
										// simpler Unify on that edge.
										if (commonEdgesInFaces.Length > 1)
										{
											WireframeFace.UnifyAlongMultipleCommonEdges(faceA, faceB, commonEdgesInFaces);
											addedEdges.AddRange(commonEdgesInFaces);
											addedEdges = addedEdges.Distinct().ToList();
										}
										else
										{
											WireframeFace.Unify(faceA, faceB, wireframeEdgeA);
										}
										// This will never replace the same face multiple times
										processedFaces.Remove(faceB);
										breaker = true;
										break;
									}
								}
								if (breaker)
									break;
							}
						}
						// Back edge merging MUST happen after back faces in model B have been 
						// populated. And UpdateSnapPoints/UpdateSnapPoints are called afterwards.
						// UpdateSnapPoints and Unify of faces must happen
						else if (wireframeEdgeA.ConnectionFaceEdgeType == ConnectionFaceEdgeType.BackEdge)
						{
							if (connection.MergeBack)
							{
								addedEdges.Add(wireframeEdgeA);
								processedFaces.Remove(wireframeEdgeB.FirstFace);
							}
							// Back faces are in not merged
							else if (wireframeEdgeA.IsHidden && !wireframeEdgeB.IsHidden)
							{
								if (connection.IsCoveringPlaneBreaking)
									wireframeModelA.HideEdge(wireframeEdgeA, false);
							}
						}
					}
				}
			}
			// Removal happens after all pairs are checked, so the comparisons above still see
			// every edge.
			foreach (var wireframeEdge in addedEdges)
			{
				wireframeModelA.RemoveEdge(wireframeEdge);
			}
			// Remaining groupB faces are rebuilt from vertex positions so that they use the edges
			// now in this model.
			foreach (var face in processedFaces)
			{
				wireframeModelA.AddFace(face.VertexPositions);
			}
				
			wireframeModelA.PostOperation();
		}
		#endregion

		/// <summary>
		/// Builds a new model with the same view context and filter holding only wall and roof
		/// faces, so ground faces that are not vertical are dropped.
		/// </summary>
		public BuildingBlockWireframeModel GetModelWithoutFloor()
		{
			var model = new BuildingBlockWireframeModel(base.ViewContext, mViewFilter);

			// All faces are added between BeginOperation and EndOperation, so the new model's
			// end-of-operation hooks run once for the whole copy.
			model.BeginOperation();

			foreach (var face in WallFaces)
				model.AddFace(face.Verts);
			foreach (var face in RoofFaces)
				model.AddFace(face.Verts);

			model.EndOperation();
			return model;
		}

		/// <summary>
		/// Runs before faces are rebuilt; it captures the contour edges of covering planes on a
		/// block group so the later hook can restore their connection data.
		/// </summary>
		protected override void EndOperationPre()
		{
			base.EndOperationPre();

			// On "Block" level, store the contour edges of covering planes, which happen to lie
			// horizontally on a roof, since they need restoration later.
			if (mOperationGroup is BuildingBlockWireframeObject)
				StoreCoveringPlaneBreakingEdges(mOperationGroup);
		}

		/// <summary>
		/// After faces are rebuilt for a block group, connection data is restored first and back
		/// faces are hidden second; the order of these two calls matters because hiding depends on
		/// edge connection types.
		/// </summary>
		protected override void EndOperationFacesExt()
		{
			base.EndOperationFacesExt();

			// Block and Chain levels - hide back faces.
			var blockObject = mOperationGroup as BuildingBlockWireframeObject;
			if (blockObject != null)
			{
				// Based on covering plane contour edges stored earlier, restore those, which lie 
				// horizontally in roof..
				RestoreCoveringPlaneBreakingEdgesInHorizontalRoofs(mOperationGroup);
				HideBackFaces(mOperationGroup);
			}
		}

		/// <summary>
		/// Hides the faces marked as back faces together with faces next to hidden edges. When the
		/// block chain's HideFacesWithHiddenEdges is false, only those of the latter that have a
		/// horizontal NotConnectionFaceEdge edge are hidden.
		/// </summary>
		protected void HideBackFaces(WireframeGroup group)
		{
			// Faces designated as com.welnevan.ParametricBlocks.BuildingBlocks.BackFaces
			var facesToHide = group.AllFaces.Where(f => ((BuildingBlockWireframeFace)f).IsBackFace);

			// Faces that have hidden edges
			var facesWithHiddenEdges = group.AllEdges.Where(e => e.IsHidden).SelectMany(e => e.FacesVisible);

			// If the roof/ceiling hiding rule has been specified for this block, extract top and bottom faces
			// containing com.welnevan.ParametricBlocks.BuildingBlocks.ConnectionFaceEdgeType.NotConnectionFaceEdge edges
			// which are going to be hiding by hideProtector.
			if (((BuildingBlockWireframeObject)group).BuildingBlockChain.HideFacesWithHiddenEdges == false)
				facesWithHiddenEdges = facesWithHiddenEdges.Where(f => f.AllEdges.Where(e => e.IsHorizontal).Cast<BuildingBlockWireframeEdge>()
					.Any(e => e.ConnectionFaceEdgeType == ConnectionFaceEdgeType.NotConnectionFaceEdge)).ToArray();

			// Union drops faces found by both rules, and ToList runs the queries in full before
			// any face is hidden, so hiding does not change the sets being read.
			var list = facesToHide.Union(facesWithHiddenEdges).ToList();
			list.ForEach(f => base.HideFace(f, true));
		}

		// Storage for covering plane contour edges. It is necessary while block group.
		private void StoreCoveringPlaneBreakingEdges(WireframeGroup group)
		{
			// Contour edges of all covering planes of the group, with edges shared by several
			// planes kept once.
			_coveringPlaneContourEdges = group.CoveringPlanes.SelectMany(cp => cp.ContourEdges).Cast<BuildingBlockWireframeEdge>().Select(e => e).Distinct().ToArray();
		}

		/// <summary>
		/// For every edge of the group, finds the first stored contour edge whose segment contains
		/// both of its endpoints and copies that edge's Connection and ConnectionFaceEdgeType onto
		/// it. It must follow StoreCoveringPlaneBreakingEdges in the same operation, since the
		/// stored array is null otherwise.
		/// </summary>
		public void RestoreCoveringPlaneBreakingEdgesInHorizontalRoofs(WireframeGroup group)
		{
			// ToArray: We're adding elements within foreach which is not allowed
			var groupEdges = group.Edges.Cast<BuildingBlockWireframeEdge>().Select(e => e).ToArray();
			foreach (var newRoofEdge in groupEdges)
			{
				var oldGroundCoincEdge = _coveringPlaneContourEdges.FirstOrDefault
					(	cpContourEdge =>
                        cpContourEdge.Segment.ContainsPoint(newRoofEdge.StartVertex.Coords)
						&& cpContourEdge.Segment.ContainsPoint(newRoofEdge.EndVertex.Coords)
					);
				// An edge that is itself the stored contour edge is left unchanged.
				if (oldGroundCoincEdge != null
				    && oldGroundCoincEdge != newRoofEdge)
				{
					newRoofEdge.Connection = oldGroundCoincEdge.Connection;
					newRoofEdge.ConnectionFaceEdgeType = oldGroundCoincEdge.ConnectionFaceEdgeType;
				}
			}

			// Clearing the storage ties each stored set to one operation, so a later call cannot
			// read contour edges from an earlier one.
			_coveringPlaneContourEdges = null;
		}
	}
}
