/*
 * Chooses how an oriented bounding box is cut during tree subdivision, and adds level queries and
 * two collision entry points to the root of an OBB tree. Each strategy class maps a box and a
 * depth level to a Plane3 through OBB3.GetSplittingPlane. The RegisterBuilder override keeps the
 * builder it receives as the root builder, which CollideLazyBuild reads. Both collision entry
 * points reset the static CollisionCounter first.
 */
using Console = System.Console;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Utils.Collections;

using Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.VisualModeler3.GeometryModeling.BVH
{
	internal class ConstantSplittingPlaneStrategy : IOBBSplittingPlaneStrategy
	{
		public Plane3 GetSplittingPlane(OBB3 obb, int level)
		{
			return obb.GetSplittingPlane(SplittingPlaneOptions.ShortestCloserTo2);
		}
	}
	internal class TogglingSplittingPlaneStrategy : IOBBSplittingPlaneStrategy
	{
		/// <summary>
		/// This is static and writable, so changing it alters the choice made by every instance; a
		/// ratio below it marks that axis as thin.
		/// </summary>
		public static float ThicknessLimit = .35f;

		public Plane3 GetSplittingPlane(OBB3 obb, int level)
		{
			// Each entry divides one box size by the smaller of the other two, so a small value
			// means the box is flat along that size.
			double[] aspectRatios = new double[]{
				obb._size1 / System.Math.Min(obb._size2, obb._size3),
				obb._size2 / System.Math.Min(obb._size1, obb._size3),
				obb._size3 / System.Math.Min(obb._size2, obb._size1)};

			Plane3 plane = new Plane3();
			int l = level;
			// Lambda i goes with ratio i and picks between the two ShortestCloserTo options whose
			// number is not i, switching on level parity; each writes into the captured plane
			// variable.
			Action[] funcs = new Action[]{
				() => {
					plane = obb.GetSplittingPlane(l % 2 == 0 ? SplittingPlaneOptions.ShortestCloserTo1 : SplittingPlaneOptions.ShortestCloserTo2);
				},
				() => {
					plane = obb.GetSplittingPlane(l % 2 == 0 ? SplittingPlaneOptions.ShortestCloserTo0 : SplittingPlaneOptions.ShortestCloserTo2);
				},
				() => {
					plane = obb.GetSplittingPlane(l % 2 == 0 ? SplittingPlaneOptions.ShortestCloserTo0 : SplittingPlaneOptions.ShortestCloserTo1);
				},
			};
			// Sorts the ratios ascending and reorders the lambdas along with them, so funcs[0]
			// belongs to the smallest ratio. For sizes 1, 5, 4 the ratios are 0.25, 5 and 4,
			// lambda 0 comes first, and at level 3 it returns ShortestCloserTo2.
			Array.Sort(aspectRatios, funcs);

			if (aspectRatios[0] < ThicknessLimit)
			{
				funcs[0]();
				return plane; 
			}
			else
			{
				// No size is thin enough, so level modulo 3 is cast to the option enum, cycling
				// through its values 0, 1 and 2 on successive levels; level 4 gives value 1.
				return obb.GetSplittingPlane((SplittingPlaneOptions)(level % 3));
			}
		}
	}

	internal class RandomSplittingPlaneStrategy : IOBBSplittingPlaneStrategy
	{
		public Plane3 GetSplittingPlane(OBB3 obb, int level)
		{
			return obb.GetSplittingPlane(SplittingPlaneOptions.Random);
		}
	} 

	internal class RandomSplittingPlaneStrategy2 : IOBBSplittingPlaneStrategy
	{
		public Plane3 GetSplittingPlane(OBB3 obb, int level)
		{
			return obb.GetSplittingPlane(SplittingPlaneOptions.Random2);
		}
	} 

	public class OBBTree : OBBTreeNode
	{
		public static IOBBSplittingPlaneStrategy SplittingPlaneStrategyF = new TogglingSplittingPlaneStrategy();

		private OBBTreeBuilder _rootBuilder;

		public OBBTree(Polyhedron polyhedron, int maxDepth, int triangleCountLimit) : 
			this(polyhedron, maxDepth, triangleCountLimit, true)
		{ }

		public OBBTree(Polyhedron polyhedron, int maxDepth, int triangleCountLimit, bool split) : 
			base(new OBBTreeBuilder(polyhedron, maxDepth, triangleCountLimit), split)
		{ }

		/// <summary>
		/// Keeps the builder so CollideLazyBuild can start collision from it.
		/// </summary>
		internal sealed override void RegisterBuilder(OBBTreeBuilder builder)
		{
			base.RegisterBuilder(builder);
			this._rootBuilder = builder;
		}

		public OBB3[] BoxesAtLevel(int level)
		{
			// The array is sized for 2^level boxes and trimmed to the number actually filled; at
			// level 3, five boxes give an array of five.
			int n = 1 << level;
			OBB3[] boxes = new OBB3[n];
			int boxCount = 0;
			this.FillBoxesAtLevel(boxes, ref boxCount, level);
			if (boxCount < n)
			{
				Array.Resize(ref boxes, boxCount);
			}
			return boxes;
		}
		
		public int AvgTriangleCountPerOBBAtLevel(int level)
		{
			int triangleSum = 0;
			this.SumTrianglesAtLevel(level, ref triangleSum);
			// Divides by 2^level even when fewer nodes exist, and truncates; a sum of 10 at level
			// 2 gives 10 / 4 = 2.
			return triangleSum / (1 << level);
		}
		
		public static IList<UnorderedPair<OBBTreeNode>> Collide(OBBTree tree1, OBBTree tree2)
		{
			// Resetting here makes the printed count cover only this call.
			CollisionCounter = 0;
			List<UnorderedPair<OBBTreeNode>> ops = new List<UnorderedPair<OBBTreeNode>>();
			FillCollidingNodePairs(tree1, tree2, ops);
			Console.WriteLine("collision tests: " + CollisionCounter.ToString());
			Console.Out.Flush();
			return ops;
		}
		
		public static void CollideLazyBuild(Polyhedron polyhedron1, Polyhedron polyhedron2, int maxDepth, int triangleCountLimit, 
		                                    out PolyhedronIntersectionCollection intersections1, 
		                                    out PolyhedronIntersectionCollection intersections2, ref ApproximateComparer apx)
		{
			CollisionCounter = 0;

			// An existing tree is reused even if it was built with other maxDepth or
			// triangleCountLimit values; a new one is created with split set to false.
			if (polyhedron1.OBBTree == null)
			{
				polyhedron1.OBBTree = new OBBTree(polyhedron1, maxDepth, triangleCountLimit, false);
			}
			OBBTreeBuilder parent1 = polyhedron1.OBBTree._rootBuilder;

			if (polyhedron2.OBBTree == null)
			{
				polyhedron2.OBBTree = new OBBTree(polyhedron2, maxDepth, triangleCountLimit, false);
			}
			OBBTreeBuilder parent2 = polyhedron2.OBBTree._rootBuilder;
			
			intersections1 = new PolyhedronIntersectionCollection();
			intersections2 = new PolyhedronIntersectionCollection();
			
			AutoBuildingCollision(parent1, parent2, 
			                      intersections1, intersections2, 
			                      true, true, ref apx);
		}
	}
}
