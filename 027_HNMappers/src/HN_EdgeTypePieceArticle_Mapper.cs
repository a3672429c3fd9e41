/*
 * Builds nine display nodes for an H_EdgeTypePieceArticle structure. The condition and quantity go
 * through instances of the Int32 and Double expression mappers, and the article number goes
 * through the static HN_ArticleExpression_Mapper. Each of these results is wrapped in a
 * CompositeNode keyed by the caller's key, the mapper name and the field name. The remaining
 * fields become leaves: a round-off flag as text, two edge part codes, a copied text string, a
 * surface finish id and a surrounding value.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypePieceArticle_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypePieceArticle* expr, string key)
        {
            INode[] nodes = new INode[9];
            HN_Int32Expression_Mapper bodyHN_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
            HN_DblExpression_Mapper bodyHN_DblExpression_Mapper = new HN_DblExpression_Mapper();

            INode condition1m_Condition = new CompositeNode(key + "HN_EdgeTypePieceArticle_Mapper" + "condition1", "Condition", bodyHN_Int32Expression_Mapper.GetComposite(Module1.evh(expr), key + "HN_EdgeTypePieceArticle_Mapper" + "condition1"));
            nodes[0] = condition1m_Condition;
            INode artnumberHN_ArticleExpression_Mapper = new CompositeNode(key + "HN_EdgeTypePieceArticle_Mapper" + "artnumber", "Article number", HN_ArticleExpression_Mapper.GetComposite(Module1.evi(expr), key + "HN_EdgeTypePieceArticle_Mapper" + "artnumber"));
            nodes[1] = artnumberHN_ArticleExpression_Mapper;
            INode quantityHN_DblExpression_Mapper = new CompositeNode(key + "HN_EdgeTypePieceArticle_Mapper" + "quantity", "Quantity", bodyHN_DblExpression_Mapper.GetComposite(Module1.evj(expr), key + "HN_EdgeTypePieceArticle_Mapper" + "quantity"));
            nodes[2] = quantityHN_DblExpression_Mapper;
            string round_offround_off;
            // Zero maps to "False" and any nonzero value to "True", so a stored 2 is shown as
            // True.
            if (Module1.ect(Module1.evk(expr)) == 0)
            {
                round_offround_off = "False";
            }
            else
            {
                round_offround_off = "True";
            }
            nodes[3] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "round_off", "Round off", round_offround_off);
            byte code1m_Code1 = *Module1.ezs(Module1.evl(expr));
            nodes[4] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "Code1", "Edge part code 1", (int)(*Module1.ezs(Module1.evl(expr))), code1m_Code1.ToString());
            byte code2m_Code2 = *Module1.ezt(Module1.evl(expr));
            nodes[5] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "Code2", "Edge part code 2", (int)(*Module1.ezt(Module1.evl(expr))), code2m_Code2.ToString());
            string AbstractedTextString = "Abstracted text";
            // new string(char*) copies up to the first null character, so Module1.dxt must return
            // a pointer to a terminated buffer.
            string AbstractedTextValue = new string(Module1.dxt(Module1.evm(expr)));
            nodes[6] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "AbstractedText", AbstractedTextString, AbstractedTextValue);
            // The surface finish is reached through two nested accessors, evn and then esj, and
            // the value from Module1.edg is cast to int for the leaf.
            int m_SurfaceFinishm_SurfaceFinish = (int)Module1.edg(Module1.esj(Module1.evn(expr)));
            nodes[7] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "m_SurfaceFinish", "Surface finish", (int)Module1.edg(Module1.esj(Module1.evn(expr))), m_SurfaceFinishm_SurfaceFinish.ToString());
            // The leaf's numeric value is read again from the same pointer, and the int read here
            // supplies only the text.
            int m_bLocationm_bLocation = *Module1.evo(expr);
            nodes[8] = new LeafNode(key + "HN_EdgeTypePieceArticle_Mapper" + "ISurrounding", "Surface finish", *Module1.evo(expr), m_bLocationm_bLocation.ToString());

            return nodes;
        }
    }
}
