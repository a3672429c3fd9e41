/*
 * Builds five display nodes for an H_NodeTypeDefinitionArticleVariable2 record, in this order:
 * name, article number, variable code, default value and persistence flag. Child mappers supply
 * the article number and default subtrees, and each is wrapped in a composite whose key is the
 * same string passed down to the child as its prefix.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_NodeTypeDefinitionArticleVariable2_Mapper
	{
		public HN_NodeTypeDefinitionArticleVariable2_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_NodeTypeDefinitionArticleVariable2* expr, string key)
		{
			INode[] nodes = new INode[5];
			HN_ArticleExpression_Mapper hn_ArticleExpression_Mapper = new HN_ArticleExpression_Mapper();
			string text = null;

			nodes[0] = new LeafNode(key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "Name", "Name", new string(H.dxt(H.gfh(expr))));
			nodes[1] = new CompositeNode(key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "number", "Article number", HN_ArticleExpression_Mapper.GetComposite(H.gfi(expr), key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "number"));

			HN_Value_Mapper hn_Value_Mapper;
			byte* varCodeField;
			// The variable code leaf holds the raw byte as its value and its decimal text, so a
			// code of 12 shows "12".
			byte varCode = *H.gfj(expr);
			varCodeField = H.gfj(expr);
			nodes[2] = new LeafNode(key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "VarCode", "Variable code", *varCodeField, varCode.ToString());

			hn_Value_Mapper = new HN_Value_Mapper();
			text = "Default";
			nodes[3] = new CompositeNode(key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + text, text, hn_Value_Mapper.GetComposite(H.gfk(expr), key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "Default"));

			// Persistence shows "True" only for a value of exactly 1.
			if (H.ect(H.gfg(expr)) == 1)
			{
				text = "True";
			}
			else
			{
				text = "False";
			}
			nodes[4] = new LeafNode(key + typeof(HN_NodeTypeDefinitionArticleVariable2_Mapper).Name + "IsPersistent", "Is persistent", H.ect(H.gfg(expr)), text);

			return nodes;
		}
	}
}
