/*
 * Converts a native gap expression, reached through a raw pointer, into three named composite
 * nodes (method, gap and suggestion list) and writes such a tree back. Each part goes to its own
 * sub-mapper. GetComposite builds the children in a fixed order, and GetObject reads node.Children
 * by the same positions, so the two methods must keep that order in step.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Gap2Expression_Mapper
	{
		public HN_Gap2Expression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Gap2Expression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[3];
			HN_Int32Expression_Mapper mapper2;
			HN_GapVsExpressionList_Mapper mapper;
			HN_DblExpression_Mapper mapper3;
			mapper2 = new HN_Int32Expression_Mapper();
			mapper3 = new HN_DblExpression_Mapper();
			mapper = new HN_GapVsExpressionList_Mapper();
			// Each child key is the caller's key plus this mapper's name and the field. For
			// example, key "A" gives "AHN_Gap2Expression_Mapper.Method". Keys therefore grow with
			// nesting depth.
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Gap2Expression_Mapper.Method", "Method", mapper2.GetComposite(Module1.hcy(expr), key + "HN_Gap2Expression_Mapper.Method"));
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Gap2Expression_Mapper.Gap", "Gap", mapper3.GetComposite(Module1.hcz(expr), key + "HN_Gap2Expression_Mapper.Gap"));
			children[2] = new HMerge.Base.CompositeNode(key + "HN_Gap2Expression_Mapper.SuggestionList", "Suggestion", mapper.GetComposite(Module1.hda(expr), key + "HN_Gap2Expression_Mapper.SuggestionList"));
			return children;
		}

		public unsafe void GetObject(H_Gap2Expression* expr, ICompositeNode node)
		{
			HN_Int32Expression_Mapper mapper2 = new HN_Int32Expression_Mapper();
			HN_GapVsExpressionList_Mapper mapper;
			HN_DblExpression_Mapper mapper3 = new HN_DblExpression_Mapper();
			mapper = new HN_GapVsExpressionList_Mapper();
			mapper2.GetObject((ICompositeNode)node.Children[0], Module1.hcy(expr));
			mapper3.GetObject((ICompositeNode)node.Children[1], Module1.hcz(expr));
			mapper.GetObject(Module1.hda(expr), (ICompositeNode)node.Children[2]);
		}

	}
}
