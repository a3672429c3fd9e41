/*
 * Builds the six display nodes of an article variable definition: its name, three byte codes, a
 * default value and a persistence flag. The class offers GetComposite only, so nothing here writes
 * a tree back. The default sits inline, so its address is passed to the value mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionArticleVariable1_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionArticleVariable1* expr, string key)
        {
            INode[] children = new INode[6]; 
            {
                string text0 = "Name";
                children[0] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper" + text0, text0, new string(expr->NameHStr->Data)); //Field 1
                
                // Each code leaf stores the byte widened to int and shows its decimal text, so a
                // code of 7 stores 7 and reads "7".
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper" + "Code1", "Edge part code 1", (int)expr->m_byCode1, ((byte)(expr->m_byCode1)).ToString()); //Field 2
                
                children[2] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper" + "Code2", "Edge part code 2", (int)expr->m_byCode2, ((byte)(expr->m_byCode2)).ToString()); //Field 3
                
                children[3] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper" + "VarCode", "Variable code", (int)expr->m_byCode3, ((byte)(expr->m_byCode3)).ToString()); //Field 4
                
                HN_Value_Mapper mapper0 = new HN_Value_Mapper();
                children[4] = new CompositeNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper.Default", "Default", mapper0.GetComposite(&(expr->m_rDefault), key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper.Default")); //Field 5
                
                string text2;
                // Only a stored 1 reads True. A stored 0, 2 or any other byte reads False, while
                // the leaf keeps the raw value.
                if (expr->m_bIsPersistent == 1) { text2 = "True";  } else { text2 = "False"; }
                children[5] = new LeafNode(key + "HN_EdgeTypeDefinitionArticleVariable1_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text2); //Field 6
            }

            return children;
        }
    }
}
