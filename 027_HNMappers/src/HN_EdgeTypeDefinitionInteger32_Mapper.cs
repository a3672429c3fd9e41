/*
 * Maps a 32-bit integer definition and its persistence flag to two nodes, and writes a merged tree
 * back. The integer is a pointer field handed to the Int32 expression mapper in both directions.
 * The flag leaf keeps the raw byte and shows True only for 1. GetObject finds each child by name
 * and narrows the flag's ContainedObjectClassId to a byte.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionInteger32_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionInteger32* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableInt32Expression_Mapper mapper0 = new HN_VariableInt32Expression_Mapper();
                string text0 = "Integer";
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionInteger32_Mapper" + text0, text0, mapper0.GetComposite(expr->Integer, key + "HN_EdgeTypeDefinitionInteger32_Mapper" + "Integer")); //Field 1
                
                string text1;
                // A stored 2, like 0, reads False here.
                if (expr->m_bIsPersistent == 1) { text1 = "True";  } else { text1 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionInteger32_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text1); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionInteger32* expr, ICompositeNode node)
        {
            {
                var mapper0 = new HN_VariableInt32Expression_Mapper();
                mapper0.GetObject(expr->Integer, node.FindNode("Integer") as ICompositeNode);
                
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
            }
        }
    }
}
