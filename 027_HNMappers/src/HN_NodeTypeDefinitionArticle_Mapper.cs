/*
 * Maps an H_NodeTypeDefinitionArticle record to a Name composite and an IsPersistent leaf, and
 * passes both back. GetComposite delegates the name subtree to
 * HN_VariableArticleExpression_Mapper. GetObject finds both nodes by suffix, handles the
 * persistence flag first and then hands the Name subtree to a mapper of the same kind.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_NodeTypeDefinitionArticle_Mapper
    {
        public HN_NodeTypeDefinitionArticle_Mapper()
        {
        }
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionArticle* expr, string key)
        {
            INode[] nodes = new INode[2];
            string text = null;
            HN_VariableArticleExpression_Mapper hn_VariableArticleExpression_Mapper = new HN_VariableArticleExpression_Mapper();
            // text first holds the key suffix for the name composite and is then reused for the
            // flag's display text.
            text = typeof(HN_NodeTypeDefinitionArticle_Mapper).Name + "Name";

            nodes[0] = new CompositeNode(key + text, "Name", hn_VariableArticleExpression_Mapper.GetComposite(H.geq(expr), key + typeof(HN_NodeTypeDefinitionArticle_Mapper).Name + "Name"));
            if (H.ect(H.gep(expr)) == 1)
            {
                text = "True";
            }
            else
            {
                text = "False";
            }
            nodes[1] = new LeafNode(key + typeof(HN_NodeTypeDefinitionArticle_Mapper).Name + "IsPersistent", "Is persistent", H.ect(H.gep(expr)), text);
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeDefinitionArticle* expr, ICompositeNode node)
        {
            HN_VariableArticleExpression_Mapper hn_VariableArticleExpression_Mapper = new HN_VariableArticleExpression_Mapper();
            // The flag value is the IsPersistent leaf's ContainedObjectClassId with an explicit
            // byte cast.
            H.ech(H.gep(expr), (byte)node.FindNode("IsPersistent").ContainedObjectClassId);
            hn_VariableArticleExpression_Mapper.GetObject(H.geq(expr), (ICompositeNode)node.FindNode("Name"));
        }
    }
}
