// HN_NodeTypePieceArticle_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypePieceArticle record to five nodes with the same suffixes and order as the
    /// first five of HN_NodeTypeLengthArticle_Mapper, under this mapper's own name.
    /// </summary>
    public class HN_NodeTypePieceArticle_Mapper
	{
		public HN_NodeTypePieceArticle_Mapper()
		{
		}
        public unsafe INode[] GetComposite(H_NodeTypePieceArticle* expr, string key)
		{
			INode[] nodes;
			string text;
			HN_ArticleExpression_Mapper hn_ArticleExpression_Mapper;
			HN_DblExpression_Mapper hn_DblExpression_Mapper;
			text = null;
			hn_ArticleExpression_Mapper = new HN_ArticleExpression_Mapper();
			hn_DblExpression_Mapper = new HN_DblExpression_Mapper();

			nodes = new INode[5];
			// With key "p" the article composite's key is
			// "pHN_NodeTypePieceArticle_Mapperartnumber", and its children are built under that
			// prefix.
			nodes[0] = new CompositeNode(key + "HN_NodeTypePieceArticle_Mapper" + "artnumber", "Article", HN_ArticleExpression_Mapper.GetComposite(H.gds(expr), key + "HN_NodeTypePieceArticle_Mapper" + "artnumber"));
			nodes[1] = new CompositeNode(key + "HN_NodeTypePieceArticle_Mapper" + "quantity", "Quantity", hn_DblExpression_Mapper.GetComposite(H.gdt(expr), key + "HN_NodeTypePieceArticle_Mapper" + "quantity"));
			// Exactly 1 shows "True"; any other value shows "False".
			if (H.ect(H.gdu(expr)) == 1)
			{
				text = "True";
			}
			else
			{
				text = "False";
			}
			nodes[2] = new LeafNode(key + "HN_NodeTypePieceArticle_Mapper" + "round_off", "Round off", H.ect(H.gdu(expr)), text);
			// The abstracted text is copied up to its terminating null, and the surface finish
			// subtree comes from HN_DbTypeIdExpression_Mapper.
			nodes[3] = new LeafNode(key + "HN_NodeTypePieceArticle_Mapper" + "AbstractedText", "Abstracted text", new string(H.dxt(H.gdv(expr))));
			HN_DbTypeIdExpression_Mapper hn_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();
			nodes[4] = new CompositeNode(key + "HN_NodeTypePieceArticle_Mapper" + "m_SurfaceFinish", "Surface finish", hn_DbTypeIdExpression_Mapper.GetComposite(H.gdw(expr), key + "HN_NodeTypePieceArticle_Mapper" + "m_SurfaceFinish"));
			return nodes;
		}
	}
}
