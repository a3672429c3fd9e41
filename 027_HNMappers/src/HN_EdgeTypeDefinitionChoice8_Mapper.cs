/*
 * Maps a choice definition and its persistence flag to two nodes, and writes them back. The choice
 * is a pointer field handed to the choice expression mapper in both directions. The flag leaf
 * keeps the raw byte and reads True only when it is 1. GetObject finds each child by name.
 */
using HMerge.Base;
using static MergeKernel.KernelNative;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionChoice8_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionChoice8* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableChoice8Expression_Mapper mapper0 = new HN_VariableChoice8Expression_Mapper();
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionChoice8_Mapper" + "YesNo", "Yes//No", mapper0.GetComposite(expr->YesNo, key + "HN_EdgeTypeDefinitionChoice8_Mapper" + "YesNo")); //Field 1
                
                string text0;
                if (expr->m_bIsPersistent == 1) { text0 = "True";  } else { text0 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionChoice8_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text0); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionChoice8* expr, ICompositeNode node)
        {
            {
                var mapper0 = new HN_VariableChoice8Expression_Mapper();
                // The choice subtree is written before the flag; the two steps touch separate
                // fields.
                mapper0.GetObject(expr->YesNo, node.FindNode("YesNo") as ICompositeNode);
                
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
            }
        }
    }
}
