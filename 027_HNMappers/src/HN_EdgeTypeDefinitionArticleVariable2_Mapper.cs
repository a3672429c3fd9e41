/*
 * Builds five display nodes for an article variable definition: name, article number, variable
 * code, default value and persistence flag. The article number goes through the static
 * GetComposite of the article expression mapper. The default goes through the value mapper, using
 * the inline m_rDefault field. The class defines no write-back method.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionArticleVariable2_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionArticleVariable2* expr, string key)
        {
            INode[] children = new INode[5]; 
            {
                HN_ArticleExpression_Mapper mapper0 = new HN_ArticleExpression_Mapper();
                string text0 = "Name";
                children[0] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + text0, text0, new string(expr->NameHStr->Data)); //Field 1
                
                children[1] = new CompositeNode(key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + "number", "Article number", HN_ArticleExpression_Mapper.GetComposite(expr->Number, key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + "number")); //Field 2
                
                // The leaf labelled "Variable code" takes its value from m_byCode1, stored as int
                // and shown as decimal text.
                children[2] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + "VarCode", "Variable code", (int)expr->m_byCode1, ((byte)(expr->m_byCode1)).ToString()); //Field 3
                
                HN_Value_Mapper mapper1 = new HN_Value_Mapper();
                string text1 = "Default";
                children[3] = new CompositeNode(key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + text1, text1, mapper1.GetComposite(&(expr->m_rDefault), key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + "Default")); //Field 4
                
                string text2;
                // A stored 1 reads True; any other byte, such as 0 or 2, reads False.
                if (expr->m_bIsPersistent == 1) { text2 = "True";  } else { text2 = "False"; }
                children[4] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable2_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text2); //Field 5
            }

            return children;
        }
    }
}
