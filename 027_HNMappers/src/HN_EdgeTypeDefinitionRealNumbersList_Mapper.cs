/*
 * Builds the three display nodes of a real number list definition: the sum list composite, its
 * name and its persistence flag. The class offers no write-back method. The sum list mapper builds
 * the list part under its default name "Sum list", and the flag shows True only for 1.
 */
using HMerge.Base;
using static MergeKernel.NTypes;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionRealNumbersList_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionRealNumbersList* expr, string key)
        {
            INode[] children = new INode[3]; 
            {
                HN_DblExpressionListSum_Mapper mapper0 = new HN_DblExpressionListSum_Mapper();
                children[0] = mapper0.GetComposite(&(expr->DblExpressionListSum), key + "HN_EdgeTypeDefinitionRealNumbersList_Mapper" + "list"); //Field 1
                
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionRealNumbersList_Mapper" + "name", "Name", new string(expr->StrName->Data)); //Field 2
                
                string text0;
                if (expr->m_bIsPersistent == 1) { text0 = "True";  } else { text0 = "False"; }
                children[2] = new LeafNode(key + "HN_EdgeTypeDefinitionRealNumbersList_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text0); //Field 3
            }

            return children;
        }
    }
}
