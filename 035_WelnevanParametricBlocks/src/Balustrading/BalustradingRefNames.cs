/*
 * Defines the keys under which balustrading data sits in the Data dictionaries of wireframe
 * vertices and edges, with extension methods that read those entries back.
 */
using Welnevan.Wireframe;
using System.Collections.Generic;

namespace Welnevan.ParametricBlocks.Balustrading
{
	public static class BalustradingRefNames
	{
		public static readonly string BlockReference = "block";
		public static readonly string BlockReferences = "blocks";
		public static readonly string SlabFaceType = "slabfacetype";
		public static readonly string SlabVertex = "slabvertex";

		/// <summary>
		/// Reads the key without checking that it exists; HasSlabVertexRef tells beforehand whether
		/// the entry is there.
		/// </summary>
		public static WireframeVertex GetAssociatedSlabVertex(this WireframeVertex vx)
		{
			return (WireframeVertex)vx.Data[SlabVertex];
		}

		public static bool HasSlabVertexRef(this WireframeVertex vx)
		{
			return vx.Data.ContainsKey(SlabVertex);
		}

		/// <summary>
		/// A missing entry gives null, but an entry that is not a BalustradingBlock makes the cast
		/// throw.
		/// </summary>
		public static BalustradingBlock GetBlock(this WireframeEdge edge)
		{
			object value;
			if (edge.Data.TryGetValue(BlockReference, out value))
				return (BalustradingBlock)value;
			else
				return null;
		}

		/// <summary>
		/// Unlike GetBlock, an entry holding a block that is not a stair block gives null instead
		/// of throwing.
		/// </summary>
		public static BalustradingStairBlock GetStairBlock(this WireframeEdge edge)
		{
			object value;
			if (edge.Data.TryGetValue(BlockReference, out value))
				return value as BalustradingStairBlock;
			else
				return null;
		}

		public static List<BalustradingBlock> GetBlocks(this WireframeEdge edge)
		{
			object value;
			if (edge.Data.TryGetValue(BlockReferences, out value))
				return (List<BalustradingBlock>) value;
			else
				return null;
		}
	}
}
