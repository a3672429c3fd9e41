/*
 * Maps an article end expression to a node tree and back. The tree has two composite children, Phi
 * and Delta, and the double expression mapper builds and reads both of them.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ArticleEndExpression_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ArticleEndExpression</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ArticleEndExpression* expr, string key)
        {
            INode[] e = new INode[2];
            HN_DblExpression_Mapper phi_Mapper = new HN_DblExpression_Mapper();
            // Index 0 holds phi and index 1 holds delta. With key "X", the phi composite's key is
            // "XHN_ArticleEndExpression_Mapper.phi", and that same string is passed down as its
            // children's prefix.
            e[0] = new CompositeNode(key + "HN_ArticleEndExpression_Mapper.phi", "Phi", phi_Mapper.GetComposite(expr->Phi(),
                key + "HN_ArticleEndExpression_Mapper.phi"));
            e[1] = new CompositeNode(key + "HN_ArticleEndExpression_Mapper.delta",
                "Delta", phi_Mapper.GetComposite(expr->Delta(), key + "HN_ArticleEndExpression_Mapper.delta"));
            return e;
        }

        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_ArticleEndExpression</param>
        /// <param name="compositeNode">Composite Node</param>
        public unsafe void GetObject(H_ArticleEndExpression* expr, ICompositeNode compositeNode)
        {
            HN_DblExpression_Mapper phi_Mapper = new HN_DblExpression_Mapper();
            // The double mapper's GetObject takes the node first and the native pointer second,
            // the reverse of this class's own order.
            phi_Mapper.GetObject((ICompositeNode)compositeNode.FindNode("phi"), expr->Phi());
            phi_Mapper.GetObject((ICompositeNode)compositeNode.FindNode("delta"), expr->Delta());
        }
    }
}
