/*
 * Extension and factory helpers for the scene graph. They cover bitwise tests on SceneFlags,
 * collection of a node's whole subtree, builders for a three-axis coordinate-system visual, and
 * access to the scene duplication settings held by a duplication context. Every coordinate-system
 * overload reduces to the Vect3F one, which draws red, green and blue lines from the origin along
 * X, Y and Z.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.SceneGraph
{
	public static class SceneGraphUtils
	{
		/// <summary>
		/// With reference A|B, e = A gives false and e = A|B|C gives true. An empty reference makes
		/// HasAll return true and HasAny return false.
		/// </summary>
		internal static bool HasAll(this SceneFlags e, SceneFlags reference)
		{
			return (e & reference) == reference;
		}

		internal static bool HasNotAll(this SceneFlags e, SceneFlags reference)
		{
			return (e & reference) != reference;
		}

		internal static bool HasAny(this SceneFlags e, SceneFlags reference)
		{
			return (e & reference) != 0;
		}

		internal static bool HasNone(this SceneFlags e, SceneFlags reference)
		{
			return (e & reference) == 0;
		}

		/// <summary>
		/// Returns a fully built list rather than a lazy sequence. The starting node is included if
		/// it matches, and a null predicate accepts every node.
		/// </summary>
		public static IEnumerable<VisualNode> AllChildrenInSubtree(this VisualNode node, 
			Func<VisualNode, bool> predicate = null)
		{
			var children = new List<VisualNode>();
			CollectChildren(children, node, predicate);
			return children;
		}

		/// <summary>
		/// Walks the tree in pre-order: a node is added before its children. Its children are still
		/// visited when the node itself fails the predicate. Recursion depth equals tree depth.
		/// </summary>
		private static void CollectChildren(List<VisualNode> list, VisualNode node, Func<VisualNode, bool> predicate)
		{
			if (predicate == null || predicate(node))
				list.Add(node);
			foreach (var child in node.Children)
				CollectChildren(list, child, predicate);
		}

		public static void AddCoordsysVisual(this VisualGroup group, double length)
		{
			var coordSysVisual = CreateCoorsysVisual(length);
			group.Add(coordSysVisual);
		}

		public static VisualGroup CreateCoorsysVisual(Vect3F dimensions)
		{
			var l1 = new Line3D(Vect3F.Zero, Vect3F.UnitX * dimensions.x, Materials.Red);
			var l2 = new Line3D(Vect3F.Zero, Vect3F.UnitY * dimensions.y, Materials.Green);
			var l3 = new Line3D(Vect3F.Zero, Vect3F.UnitZ * dimensions.z, Materials.Blue);

			var vGroup = new VisualGroup();
			vGroup.Add(l1, l2, l3);
			return vGroup;
		}

		/// <summary>
		/// The double length is cast to float before the axes are built.
		/// </summary>
		public static VisualGroup CreateCoorsysVisual(double length)
		{ return CreateCoorsysVisual((float)length); }

		public static VisualGroup CreateCoorsysVisual(float length)
		{
			return CreateCoorsysVisual(new Vect3F(length, length, length));
		}

		/// <summary>
		/// The axis lengths come from the box's sizes and not its position, so the axes still start
		/// at the origin.
		/// </summary>
		public static VisualGroup CreateCoorsysVisual(AABB3F bb)
		{
			return CreateCoorsysVisual(new Vect3F(bb.SizeX, bb.SizeY, bb.SizeZ));
		}

		public static SceneDuplicationSettings GetSceneDuplicationSettings(this DuplicationContext ctx)
		{
			return ctx.Settings.GetOrCreate<SceneDuplicationSettings>();
		}

		/// <summary>
		/// Duplicates with DuplicateParentOfDuplicationRootVisual turned off, while
		/// DuplicateVisualNodeData keeps its default of true.
		/// </summary>
		public static VisualNode DuplicateLocal(this VisualNode node)
		{
			return node.DuplicateMeWithSettings(new SceneDuplicationSettings {DuplicateParentOfDuplicationRootVisual=false});
		}
	}
}
