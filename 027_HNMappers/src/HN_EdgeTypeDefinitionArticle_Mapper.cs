/*
 * Maps an article definition's name expression and persistence flag to two nodes, and writes them
 * back from a merged tree. GetObject looks both children up by name. It sets the flag from the
 * leaf's ContainedObjectClassId, narrowed to a byte, and hands the name subtree to the variable
 * article expression mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    // uses referenced class: HN_VariableArticleExpression_Mapper
    public class HN_EdgeTypeDefinitionArticle_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionArticle* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableArticleExpression_Mapper mapper0 = new HN_VariableArticleExpression_Mapper();
                string text0 = "Name";
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionArticle_Mapper" + text0, text0, mapper0.GetComposite(expr->Name, key + "HN_EdgeTypeDefinitionArticle_Mapper" + "Name")); //Field 1
                
                string text1;
                // Only 1 reads True; any other stored byte reads False, though the leaf keeps the
                // raw byte.
                if (expr->m_bIsPersistent == 1) { text1 = "True";  } else { text1 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionArticle_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text1); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionArticle* expr, ICompositeNode node)
        {
            {
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
                
                var mapper0 = new HN_VariableArticleExpression_Mapper();
                mapper0.GetObject(expr->Name, node.FindNode("Name") as ICompositeNode);
            }
        }
    }
}
