/*
 * Maps a native gap suggestion to two gap-article composites and a validity leaf, and writes such
 * a tree back. One HN_GapArticleExpression_Mapper instance serves both article children; the class
 * has no fields. GetObject relies on the child order: article 2, article 3, flag.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_GapVsExpression_Mapper
	{
		public HN_GapVsExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_GapVsExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[3];
			string va23;
			HN_GapArticleExpression_Mapper mapper = new HN_GapArticleExpression_Mapper();
			children[0] = new HMerge.Base.CompositeNode(key + "HN_GapVsExpression_Mapper.GapArticle2", "Gap article 2", mapper.GetComposite(Module1.hcv(expr), key + "HN_GapVsExpression_Mapper.GapArticle2"));
			children[1] = new HMerge.Base.CompositeNode(key + "HN_GapVsExpression_Mapper.GapArticle3", "Gap article 3", mapper.GetComposite(Module1.hcw(expr), key + "HN_GapVsExpression_Mapper.GapArticle3"));
			unsafe
			{
				// Nonzero means valid. The leaf keeps only "True" or "False".
				if (Module1.hct(expr) != 0)
				{
					va23 = "True";
				}
				else
				{
					va23 = "False";
				}
				children[2] = new HMerge.Base.LeafNode(key + "HN_GapVsExpression_Mapper.IsValid", "Is valid", va23);
			}
			return children;
		}

		public unsafe void GetObject(H_GapVsExpression* expr, ICompositeNode node)
		{
			HN_GapArticleExpression_Mapper mapper = new HN_GapArticleExpression_Mapper();
			mapper.GetObject(Module1.hcv(expr), (ICompositeNode)node.Children[0]);
			mapper.GetObject(Module1.hcw(expr), (ICompositeNode)node.Children[1]);
			// Only the exact text "True" writes 1; anything else writes 0. A flag edited to "TRUE"
			// therefore reads back as false.
			Module1.hcu(expr, ((object)((LeafNode)node.Children[2]).Value).ToString() == "True"?1: 0);
		}

	}
}
