/*
 * Maps a folding expression to two nodes: a leaf that holds the expression code and a composite
 * that holds the rotation. Both are written back from a merged composite by finding its "code" and
 * "rotation" children.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_FoldingExpression_Mapper
	{
		public HN_FoldingExpression_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_FoldingExpression* expr, String key)
		{
			INode[] nodes = new INode[2];

			HN_DblExpression_Mapper hN_DblExpression_Mapper = new HN_DblExpression_Mapper();

			String key2;
			String key3;


			// Parameter:H_DblExpression*
			// Node: LeafNode
			key3 = "code";

			// The leaf keeps the full code as its integer value, but its text shows only the low
			// byte. A value of 300 would read "44".
			Byte tmp = (Byte)expr->CodeOfExpression;
			nodes[0] = new LeafNode(key + "HN_FoldingExpression_Mapper" + key3, "Value", (int)(expr->CodeOfExpression), tmp.ToString());


			// Parameter:H_DblExpression*
			// Node: CompositeNode
			key2 = "rotation";
			nodes[1] =  new CompositeNode(key + "HN_FoldingExpression_Mapper" + key2, "Rotation",
				hN_DblExpression_Mapper.GetComposite(expr->RotationExpression,
				key + "HN_FoldingExpression_Mapper" + "rotation"));


			return nodes;
		}

		public unsafe void GetObject(H_FoldingExpression* expr, ICompositeNode compositeNode)
		{
			HN_DblExpression_Mapper hN_DblExpression_Mapper = new HN_DblExpression_Mapper();
			
			
			// The code comes back from the leaf's ContainedObjectClassId, cast straight to the
			// enum.
			expr->CodeOfExpression = (H_FOLDING_EXPRESSION_TYPES) compositeNode.FindNode("code").ContainedObjectClassId;

			
			hN_DblExpression_Mapper.GetObject((ICompositeNode)compositeNode.FindNode("rotation"), expr->RotationExpression);
	
		
		}

	}
}
