/*
 * Wraps the fixed glazing variant of an H_FixedGlazingExpressionC record as a one-node array, and
 * writes it back; both directions go through HN_FixedGlazingExpression_Mapper.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_FixedGlazingExpressionC_Mapper
	{
		public HN_FixedGlazingExpressionC_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_FixedGlazingExpressionC* expr, String key)
		{
			INode[] nodes = new INode[1];

			HN_FixedGlazingExpression_Mapper hN_FixedGlazingExpression_Mapper = new HN_FixedGlazingExpression_Mapper();

						
			
		
			nodes[0] = hN_FixedGlazingExpression_Mapper.GetComposite((H_PtrC*)&expr->FixedGlazing,
				key + "HN_FixedGlazingExpressionC_Mapper.FixedGlazing");

			return nodes;
		}

		public unsafe void GetObject(H_FixedGlazingExpressionC* expr, ICompositeNode node)
		{
			// The first child is the node that GetComposite put at index 0. Its object pointer
			// holds the variant to copy back.
			new HN_FixedGlazingExpression_Mapper().GetObject(expr, (ICompositeNode)node.Children[0]);
		}

	}
}
