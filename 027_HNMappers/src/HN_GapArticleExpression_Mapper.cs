/*
 * Maps a native gap-article expression to three child nodes and back: an article composite, a gap
 * composite, and a leaf holding a flag as the text "True" or "False". GetObject reads the children
 * by position, in the order GetComposite writes them.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_GapArticleExpression_Mapper
	{
		public HN_GapArticleExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_GapArticleExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[3];
			HN_ArticleExpression_Mapper mapper2 = new HN_ArticleExpression_Mapper();
			string va;
			HN_DblExpression_Mapper mapper;
			mapper = new HN_DblExpression_Mapper();
			children[0] = new HMerge.Base.CompositeNode(key + "HN_GapVsExpression_Mapper.Article", "Article", HN_ArticleExpression_Mapper.GetComposite(Module1.hdg(expr), key + "HN_GapVsExpression_Mapper.Article"));
			children[1] = new HMerge.Base.CompositeNode(key + "HN_GapVsExpression_Mapper.Gap", "Gap", mapper.GetComposite(Module1.hdh(expr), key + "HN_GapVsExpression_Mapper.Gap"));
			unsafe
			{
				// Any nonzero value from Module1.hcr counts as true. The leaf stores only one of
				// the two strings, so the exact number is not kept.
				if (Module1.hcr(expr) != 0)
				{
					va = "True";
				}
				else
				{
					va = "False";
				}
				children[2] = new HMerge.Base.LeafNode(key + "HN_GapVsExpression_Mapper.IsArticle", "Is article", va);
			}
			return children;
		}

		public unsafe void GetObject(H_GapArticleExpression* expr, ICompositeNode node)
		{
			HN_ArticleExpression_Mapper mapper2 = new HN_ArticleExpression_Mapper();
			HN_DblExpression_Mapper mapper = new HN_DblExpression_Mapper();
			HN_ArticleExpression_Mapper.GetObject((ICompositeNode)node.Children[0], Module1.hdg(expr));
			mapper.GetObject((ICompositeNode)node.Children[1], Module1.hdh(expr));
			// Only the exact, case-sensitive text "True" writes 1. Any other value, including
			// "true", writes 0.
			Module1.hcs(expr, ((object)((LeafNode)node.Children[2]).Value).ToString() == "True"?1: 0);
		}
	}
}
