/*
 * Maps a double definition and its persistence flag to two nodes, and writes a merged tree back.
 * The value is a pointer field handed to the double expression mapper in both directions. The flag
 * leaf keeps the raw byte and shows True only for 1. GetObject finds each child by name and
 * narrows the flag's ContainedObjectClassId to a byte.
 */
using HMerge.Base;
using System;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionDouble_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionDouble* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableDoubleExpression_Mapper mapper0 = new HN_VariableDoubleExpression_Mapper();
                string text0 = "Double";
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionDouble_Mapper" + text0, text0, mapper0.GetComposite(expr->Double, key + "HN_EdgeTypeDefinitionDouble_Mapper" + "Double")); //Field 1
                
                string text1;
                // A stored 2, like 0, reads False here.
                if (expr->m_bIsPersistent == 1) { text1 = "True";  } else { text1 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionDouble_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text1); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionDouble* expr, ICompositeNode node)
        {
            {
                var mapper0 = new HN_VariableDoubleExpression_Mapper();
                mapper0.GetObject(expr->Double, node.FindNode("Double") as ICompositeNode);
                
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
            }
        }
    }
}
