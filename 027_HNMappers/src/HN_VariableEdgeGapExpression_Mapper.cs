/*
 * Maps a native variable edge gap to four children and writes them back by position: an infill
 * thickness, outside and inside gap composites, and a total-gap-name leaf. The first three parts
 * are reached through Module1.hde(expr), and one HN_Gap2Expression_Mapper serves both gaps. The
 * name leaf holds the string's text for display and the native string's address. GetObject hands
 * that address to Module1.edk together with the string expr holds.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_VariableEdgeGapExpression_Mapper
	{
		public HN_VariableEdgeGapExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_VariableEdgeGapExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[4];
			HN_Gap2Expression_Mapper mapper2;
			IntPtr pointer8;
			HN_DblExpression_Mapper mapper = new HN_DblExpression_Mapper();
			children[0] = new HMerge.Base.CompositeNode(key + "HN_VariableEdgeGapExpression_Mapper.Infill_Thickness", "Infill_Thickness", mapper.GetComposite(Module1.hdd(Module1.hde(expr)), key + "HN_VariableEdgeGapExpression_Mapper.Infill_Thickness"));
			mapper2 = new HN_Gap2Expression_Mapper();
			children[1] = new HMerge.Base.CompositeNode(key + "HN_VariableEdgeGapExpression_Mapper.GapOutside", "Gap outside", mapper2.GetComposite(Module1.hdb(Module1.hde(expr)), key + "HN_VariableEdgeGapExpression_Mapper.GapOutside"));
			children[2] = new HMerge.Base.CompositeNode(key + "HN_VariableEdgeGapExpression_Mapper.GapInside", "Gap inside", mapper2.GetComposite(Module1.hdc(Module1.hde(expr)), key + "HN_VariableEdgeGapExpression_Mapper.GapInside"));
			unsafe
			{
				pointer8 = new IntPtr(Module1.hdf(expr));
				// The leaf text is a managed copy that new string makes from the pointer
				// Module1.dxt returns. GetObject reads the node's ObjectPointer, not this text.
				children[3] = new HMerge.Base.LeafNode(key + "HN_VariableEdgeGapExpression_Mapper.TotalGapNae", "Total gap name", new string(Module1.dxt(Module1.hdf(expr))), pointer8);
			}
			return children;
		}

		public unsafe void GetObject(H_VariableEdgeGapExpression* expr, ICompositeNode node)
		{
			HN_Gap2Expression_Mapper mapper = new HN_Gap2Expression_Mapper();
			new HN_DblExpression_Mapper().GetObject((ICompositeNode)node.Children[0], Module1.hdd(Module1.hde(expr)));
			mapper.GetObject(Module1.hdb(Module1.hde(expr)), (ICompositeNode)node.Children[1]);
			mapper.GetObject(Module1.hdc(Module1.hde(expr)), (ICompositeNode)node.Children[2]);
			unsafe
			{
				IntPtr pointer9 = node.Children[3].ObjectPointer;
				Module1.edk(Module1.hdf(expr), (H_String*)pointer9.ToPointer());
			}
		}

	}
}
