/*
 * Wraps a native folding expression list as one composite node labelled Foldings that keeps the
 * list's address. Module1.ListToNodes builds the Folding children from H_FoldingExpression
 * elements.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_FoldingExpressionList
	//************************************************

	public class HN_FoldingExpressionList_Mapper
	{
		public HN_FoldingExpressionList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_FoldingExpressionList* expr, string key)
		{
		    return new CompositeNode(key + "HN_FoldingExpressionList_Mapper", "Foldings", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_FoldingExpression), key + "HN_FoldingExpressionList_Mapper", "Folding"));
		}
	}
}
