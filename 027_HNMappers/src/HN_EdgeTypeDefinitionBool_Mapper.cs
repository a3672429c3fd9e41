/*
 * Maps a boolean definition and its persistence flag to two nodes, and back again. The boolean
 * sits inline, so its address goes to the boolean definition mapper. The flag leaf keeps the raw
 * byte and shows True only for 1. GetObject looks both children up by name and narrows the flag's
 * ContainedObjectClassId to a byte.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeDefinitionBool_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionBool* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableBoolDefinition_Mapper mapper0 = new HN_VariableBoolDefinition_Mapper();
                string text0 = "Bool";
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionBool_Mapper" + text0, text0, mapper0.GetComposite(&(expr->Data), key + "HN_EdgeTypeDefinitionBool_Mapper" + "Bool")); //Field 1
                
                string text1;
                // Values such as 0 or 2 both read False.
                if (expr->m_bIsPersistent == 1) { text1 = "True";  } else { text1 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionBool_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text1); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionBool* expr, ICompositeNode node)
        {
            {
                var mapper0 = new HN_VariableBoolDefinition_Mapper();
                mapper0.GetObject(&(expr->Data), node.FindNode("Bool") as ICompositeNode);
                
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
            }
        }
    }
}
