// HN_NodeTypeLengthArticle_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeLengthArticle record to eight display nodes: article number, quantity,
    /// round-off flag, abstracted text, surface finish, left end, right end and length4.
    /// </summary>
    public class HN_NodeTypeLengthArticle_Mapper
	{
		public HN_NodeTypeLengthArticle_Mapper()
		{
		}
        public unsafe INode[] GetComposite(H_NodeTypeLengthArticle* expr, string key)
        {
			INode[] nodes;
			string text;
			HN_ArticleExpression_Mapper hn_ArticleExpression_Mapper;
			HN_DblExpression_Mapper hn_DblExpression_Mapper;
			HN_DbTypeIdExpression_Mapper hn_DbTypeIdExpression_Mapper;
			text = null;
			hn_ArticleExpression_Mapper = new HN_ArticleExpression_Mapper();
			hn_DblExpression_Mapper = new HN_DblExpression_Mapper();
			hn_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();
			HN_ArticleEndExpression_Mapper hn_ArticleEndExpression_Mapper = new HN_ArticleEndExpression_Mapper();

			// Every key is the caller's key, the mapper name and a suffix. With key "a" the
			// quantity composite is "aHN_NodeTypeLengthArticle_Mapperquantity", and its child
			// nodes use that same string as their prefix.
			nodes = new INode[8];
			nodes[0] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "artnumber", "Article number", HN_ArticleExpression_Mapper.GetComposite(H.fzx(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "artnumber"));
			nodes[1] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "quantity", "Quantity", hn_DblExpression_Mapper.GetComposite(H.fzz(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "quantity"));
			// The round-off leaf shows "True" only when the value is exactly 1; any other byte
			// shows "False".
			if (H.ect(H.gaa(expr)) == 1)
			{
				text = "True";
			}
			else
			{
				text = "False";
			}
			nodes[2] = new LeafNode(key + "HN_NodeTypeLengthArticle_Mapper" + "round_off", "Round off", H.ect(H.gaa(expr)), text);
			// The abstracted text is copied up to its terminating null.
			nodes[3] = new LeafNode(key + "HN_NodeTypeLengthArticle_Mapper" + "AbstractedText", "Abstracted text", new string(H.dxt(H.gae(expr))));
			nodes[4] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "m_SurfaceFinish", "Surface finish", hn_DbTypeIdExpression_Mapper.GetComposite(H.fzy(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "m_SurfaceFinish"));
			// Left and right ends share one HN_ArticleEndExpression_Mapper instance, and the
			// suffixes "left1" and "right1" keep their subtrees' keys apart.
			nodes[5] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "left1", "Left", hn_ArticleEndExpression_Mapper.GetComposite(H.gac(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "left1"));
			nodes[6] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "right1", "Right", hn_ArticleEndExpression_Mapper.GetComposite(H.gad(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "right1"));
			// The length4 composite wraps a second HN_DblExpression_Mapper subtree, taken from
			// H.gab rather than from the quantity's H.fzz.
			nodes[7] = new CompositeNode(key + "HN_NodeTypeLengthArticle_Mapper" + "length4", "Surface finish", hn_DblExpression_Mapper.GetComposite(H.gab(expr), key + "HN_NodeTypeLengthArticle_Mapper" + "length4"));
			return nodes;
		}
	}
}
