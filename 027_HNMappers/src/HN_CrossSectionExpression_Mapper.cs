/*
 * Turns a cross-section expression into three tree nodes (code, offset and side) and writes a
 * merged tree back into the native struct. GetComposite delegates the offset to the double
 * expression mapper. GetObject reads code and side from each leaf's ContainedObjectClassId and
 * passes the offset subtree to that same mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_CrossSectionExpression_Mapper
    {
        public unsafe INode[] GetComposite(H_CrossSectionExpression* expr, string key)
        {
            INode[] children = new INode[3]; 
            {
                children[0] = new LeafNode(key + "HN_CrossSectionExpression_Mapper" + "plcode", "Code", expr->Data->m_ID, expr->Data->m_ID.ToString()); //Field 1
                
                HN_DblExpression_Mapper mapper0 = new HN_DblExpression_Mapper();
                children[1] = new CompositeNode(key + "HN_CrossSectionExpression_Mapper" + "offset", "Offset", mapper0.GetComposite(&expr->m_plOffset->Data, key + "HN_CrossSectionExpression_Mapper" + "offset")); //Field 2

                string text2;
                // Only zero reads as Left. Any other value, such as 1 or 7, shows as Right, while
                // the leaf keeps the raw number.
                if (expr->Side == 0) { text2 = "Left";  } else { text2 = "Right"; }
                children[2] = new LeafNode(key + "HN_CrossSectionExpression_Mapper" + "side", "Side", expr->Side, text2); //Field 3
            }

            return children;
        }
        public unsafe void GetObject(H_CrossSectionExpression* expr, ICompositeNode node)
        {
            {
                var leaf0 = node.FindNode("code");
                // The cast narrows the stored id to the 16-bit field.
                expr->Data->m_ID = (ushort)(leaf0.ContainedObjectClassId);
                
                var mapper1 = new HN_DblExpression_Mapper();
                mapper1.GetObject(node.FindNode("offset") as ICompositeNode, &expr->m_plOffset->Data);

                var leaf2 = node.FindNode("side");
                var td2 = (byte)(leaf2.ContainedObjectClassId); 
                expr->Side = td2;
            }
        }
    }
}
