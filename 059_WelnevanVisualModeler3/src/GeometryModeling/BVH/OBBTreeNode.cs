/*
 * Builds and walks a tree of oriented bounding boxes over a triangle mesh, and uses two such trees
 * to find where two meshes meet. Each node takes its triangle list from a builder, registers
 * itself as that builder's current node and fits a box around those triangles. One collision walk
 * descends two finished trees and collects the overlapping leaf pairs. Another grows both trees
 * one level at a time, only where boxes overlap, and passes the triangles of the pairs it can no
 * longer expand to the triangle intersection routine. Both walks count box tests in a static
 * counter shared by all nodes.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Utils.Collections;
using Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling;

namespace Welnevan.VisualModeler3.GeometryModeling.BVH
{
	public class OBBTreeNode
	{
		public OBB3 OBB;
		public int[] Triangles;
		public OBBTreeNode Left;
		public OBBTreeNode Right;
		public Welnevan.Math.Geometry.Plane3 SplittingPlane;

		/// <summary>
		/// Incremented once per box-pair test, in both collision walks, across all trees.
		/// </summary>
		protected static int CollisionCounter;

		internal OBBTreeNode(OBBTreeBuilder builder, bool split)
		{
			Triangles = builder.Triangles;
			// Registration comes before the split request, so the builder already points at this
			// node when SplitNodeOnNeed runs.
			RegisterBuilder(builder);
			OBB = OBB3.FromTriangles(builder.Vertices, builder.Indices, builder.Triangles, builder._triangleUtil);
			// Lazy expansion passes false so that only this one node is built, leaving deeper
			// levels to later calls.
			if (split)
			{
				builder.SplitNodeOnNeed();
			}
		}

		internal OBBTreeNode(OBBTreeBuilder builder)
			: this(builder, true)
		{ }

		internal virtual void RegisterBuilder(OBBTreeBuilder builder)
		{
			builder.Node = this;
		}

		/// <summary>
		/// A node with no Left child is treated as a leaf. A pair is recorded only when both sides
		/// are leaves; otherwise the side or sides with children are descended until leaves are
		/// reached or the boxes stop overlapping.
		/// </summary>
		protected static void FillCollidingNodePairs(OBBTreeNode n1, OBBTreeNode n2, List<UnorderedPair<OBBTreeNode>> collidingPairs)
		{
			CollisionCounter++;
			if (OBB3.BoxesIntersecting(n1.OBB, n2.OBB))
			{
				if (n1.Left == null && n2.Left == null)
				{
					collidingPairs.Add(new UnorderedPair<OBBTreeNode>(n1, n2));
				}
				else if (n1.Left == null && n2.Left != null)
				{
					FillCollidingNodePairs(n1, n2.Left, collidingPairs);
					FillCollidingNodePairs(n1, n2.Right, collidingPairs);
				}
				else if (n1.Left != null && n2.Left == null)
				{
					FillCollidingNodePairs(n1.Left, n2, collidingPairs);
					FillCollidingNodePairs(n1.Right, n2, collidingPairs);
				}
				else
				{
					FillCollidingNodePairs(n1.Left, n2.Left, collidingPairs);
					FillCollidingNodePairs(n1.Left, n2.Right, collidingPairs);
					FillCollidingNodePairs(n1.Right, n2.Left, collidingPairs);
					FillCollidingNodePairs(n1.Right, n2.Right, collidingPairs);
				}
			}
		}

		internal static void AutoBuildingCollision(OBBTreeBuilder b1, OBBTreeBuilder b2, PolyhedronIntersectionCollection intersections1, PolyhedronIntersectionCollection intersections2, 
			bool n1Expandable, bool n2Expandable, ref ApproximateComparer apx)
		{
			CollisionCounter++;

			var n1 = b1.Node;
			var n2 = b2.Node;
			if (OBB3.BoxesIntersecting(n1.OBB, n2.OBB))
			{
				OBBTreeBuilder leftBuilder1 = null, rightBuilder1 = null, leftBuilder2 = null, rightBuilder2 = null;
				// Thanks to short-circuiting, TryExpandNode runs only when the flag is set and the
				// node holds more triangles than the limit. For example, 3 triangles against a
				// limit of 4 leave the node unexpanded and untouched. Once false, the flag is
				// passed on as false, so that side stays whole for the rest of this branch.
				n1Expandable = n1Expandable && n1.Triangles.Length > b1.TriangleCountLimit && TryExpandNode(b1, b2, intersections1, intersections2, out leftBuilder1, out rightBuilder1, ref apx);
				n2Expandable = n2Expandable && n2.Triangles.Length > b2.TriangleCountLimit && TryExpandNode(b2, b1, intersections2, intersections1, out leftBuilder2, out rightBuilder2, ref apx);
				if (!n1Expandable && !n2Expandable)
				{
					// Neither side can be split further, so their triangle sets are intersected
					// directly.
					IntersectTriangles(b1.Vertices, b2.Vertices, b1.Indices, b2.Indices, b1.Node, b2.Node, intersections1, intersections2, ref apx);
				}
				else if (n1Expandable && !n2Expandable)
				{
					AutoBuildingCollision(leftBuilder1, b2, intersections1, intersections2, true, false, ref apx);
					AutoBuildingCollision(rightBuilder1, b2, intersections1, intersections2, true, false, ref apx);
				}
				else if (!n1Expandable)
				{
					AutoBuildingCollision(b1, leftBuilder2, intersections1, intersections2, false, true, ref apx);
					AutoBuildingCollision(b1, rightBuilder2, intersections1, intersections2, false, true, ref apx);
				}
				else
				{
					AutoBuildingCollision(leftBuilder1, leftBuilder2, intersections1, intersections2, true, true, ref apx);
					AutoBuildingCollision(leftBuilder1, rightBuilder2, intersections1, intersections2, true, true, ref apx);
					AutoBuildingCollision(rightBuilder1, leftBuilder2, intersections1, intersections2, true, true, ref apx);
					AutoBuildingCollision(rightBuilder1, rightBuilder2, intersections1, intersections2, true, true, ref apx);
				}

			}
		}

		/// <summary>
		/// Splits a leaf through its builder, or reuses children built by an earlier call. Either
		/// way, each child gets a fresh child builder whose Node refers to it, ready for the next
		/// recursion step.
		/// </summary>
		private static bool TryExpandNode(OBBTreeBuilder builder, OBBTreeBuilder otherBuilder, PolyhedronIntersectionCollection intersections1, PolyhedronIntersectionCollection intersections2, out OBBTreeBuilder leftBuilder, out OBBTreeBuilder rightBuilder, ref ApproximateComparer apx)
		{
			int[] leftTriangles = null, rightTriangles = null;
			var node = builder.Node;
			bool result = true;
			if (node.Left == null)
			{
				result = builder.TrySplitTriangles(out leftTriangles, out rightTriangles);
			}
			if (result)
			{
				if (node.Left == null)
				{
					leftBuilder = builder.CreateChildBuilder(leftTriangles);
					node.Left = new OBBTreeNode(leftBuilder, false);
				}
				else
				{
					leftBuilder = builder.CreateChildBuilder(node.Left.Triangles);
					// Re-registering points the new builder at the existing child instead of
					// building a second one.
					node.Left.RegisterBuilder(leftBuilder);
				}
				if (node.Right == null)
				{
					rightBuilder = builder.CreateChildBuilder(rightTriangles);
					node.Right = new OBBTreeNode(rightBuilder, false);
				}
				else
				{
					rightBuilder = builder.CreateChildBuilder(node.Right.Triangles);
					node.Right.RegisterBuilder(rightBuilder);
				}
			}
			else
			{
				// not splitable anymore: the caller intersects its triangles, once
				leftBuilder = null;
				rightBuilder = null;
			}
			return result;
		}

		private static void IntersectTriangles(Vect3[] vertices1, Vect3[] vertices2, int[] indices1, int[] indices2,
			OBBTreeNode n1, OBBTreeNode n2, PolyhedronIntersectionCollection intersections1, PolyhedronIntersectionCollection intersections2,
			ref ApproximateComparer apx)
		{
			var handling1 = n1.Triangles;
			var handling2 = n2.Triangles;
			Intersection.IntersectAllTriangles(vertices1, indices1, handling1, vertices2, indices2, handling2, intersections1, intersections2, ref apx);
		}

		/// <summary>
		/// Writes the boxes of nodes exactly level steps below this one into boxes, advancing
		/// counter. Leaves above that depth add nothing. For example, level 1 with two children
		/// writes 2 boxes. The array must have room for every box written.
		/// </summary>
		protected void FillBoxesAtLevel(OBB3[] boxes, ref int counter, int level)
		{
			if (level > 0)
			{
				if (Left != null)
				{
					Left.FillBoxesAtLevel(boxes, ref counter, level - 1);
				}
				if (Right != null)
				{
					Right.FillBoxesAtLevel(boxes, ref counter, level - 1);
				}
			}
			else
			{
				boxes[counter] = OBB;
				counter++;
			}
		}

		/// <summary>
		/// Returns the leaf boxes from left to right; a childless node returns its own box.
		/// </summary>
		public IList<OBB3> GetLowestBoxes()
		{
			if (Left == null && Right == null)
			{
				return new[] { OBB };
			}
			List<OBB3> lowest = new List<OBB3>();
			if (Left != null)
			{
				lowest.AddRange(Left.GetLowestBoxes());
			}
			if (Right != null)
			{
				lowest.AddRange(Right.GetLowestBoxes());
			}
			return lowest;
		}

		/// <summary>
		/// Adds the triangle counts of nodes exactly level steps down to sum; branches that end
		/// sooner contribute 0.
		/// </summary>
		protected void SumTrianglesAtLevel(int level, ref int sum)
		{
			if (level > 0)
			{
				if (Left != null)
				{
					Left.SumTrianglesAtLevel(level - 1, ref sum);
				}
				if (Right != null)
				{
					Right.SumTrianglesAtLevel(level - 1, ref sum);
				}
			}
			else
			{
				sum += Triangles.Length;
			}
		}
	}
}
