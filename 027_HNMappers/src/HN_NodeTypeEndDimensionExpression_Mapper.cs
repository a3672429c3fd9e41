using System;
// HN_NodeTypeEndDimensionExpression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a end dimension through the mapper of its own class.
	/// </summary>
	public class HN_NodeTypeEndDimensionExpression_Mapper
	{
		public HN_NodeTypeEndDimensionExpression_Mapper()
		{
		}

		/// <summary>
		/// The nodes of the record's own end dimension class, under one composite that keeps the record's address.
		/// </summary>
		public unsafe INode GetComposite(H_NodeTypeEndDimensionExpression* expr, string key)
		{
		    string mapperKey = key + "HN_NodeTypeEndDimensionExpression_Mapper";
		    System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
		    return new CompositeNode(mapperKey, "End dimension", new IntPtr(expr), nodes.ToArray());
		}

		/// <summary>
		/// The record given by its address.
		/// </summary>
		public unsafe INode GetComposite(long expr, string key)
		{
		    return GetComposite((H_NodeTypeEndDimensionExpression*)expr, key);
		}

		public unsafe void GetObject(H_NodeTypeEndDimensionExpression* expr, ICompositeNode node)
		{
		    Module1.ToObjectOfClass(expr, null, node);
		}

		public unsafe void GetObject(long expr, ICompositeNode node)
		{
		    GetObject((H_NodeTypeEndDimensionExpression*)expr, node);
		}
	}
}
