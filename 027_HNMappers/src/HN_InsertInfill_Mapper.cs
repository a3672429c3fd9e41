/*
 * Converts a native insert-infill command into five display nodes and writes an edited tree back
 * into it. The nodes, in order, are the infill number, two node numbers, the reference and the
 * offset. The compound parts go to the modify-id, node-id and double-expression mappers. The
 * reference is a one-byte choice held directly in the command.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_InsertInfill_Mapper
    {
        public HN_InsertInfill_Mapper()
        { }

        unsafe public INode[] GetComposite(H_InsertInfill* expr, string key)
        {
            INode[] expressionlist = new INode[5];
            HN_NodeIdExpression_Mapper nmap = new HN_NodeIdExpression_Mapper();
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
            // nodeKey prefixes every composite key. The reference leaf builds its own key with a
            // space before "refernce".
            string nodeKey = key + "HN_InsertInfill_Mapper";

            // InfillNumber*
            expressionlist[0] = new CompositeNode(nodeKey + "InfillNumber", "InfillNumber", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_InsertInfill_get_InfillNumber(expr), nodeKey + "InfillNumber"));
            // NodeNumber1*
            expressionlist[1] = new CompositeNode(nodeKey + "NodeNumber1", "NodeNumber1", nmap.GetComposite(HNative.H_InsertInfill_get_NodeNumber1(expr), nodeKey + "NodeNumber1"));
            // NodeNumber2*
            expressionlist[2] = new CompositeNode(nodeKey + "NodeNumber2", "NodeNumber2", nmap.GetComposite(HNative.H_InsertInfill_get_NodeNumber2(expr), nodeKey + "NodeNumber2"));
            // Reference
            {
                byte* value = HNative.H_Choice_get_value(HNative.H_InsertInfill_get_Reference(expr));
                // The leaf receives the raw choice byte together with its decimal text, so a
                // stored 2 shows as "2".
                expressionlist[3] = new LeafNode(key + "HN_InsertInfill_Mapper " + "refernce", "refernce", *value, (*value).ToString());
            }
            // Offset
            expressionlist[4] = new CompositeNode(nodeKey + "offset", "offset ", dmap.GetComposite(HNative.H_InsertInfill_get_Offset(expr), nodeKey + "offset"));
            return expressionlist;
        }

        /// <summary>
        /// The parts are restored in the order GetComposite built them. The reference byte is taken
        /// from the "refernce" node's ContainedObjectClassId and cast to a byte, not parsed from
        /// its text.
        /// </summary>
        unsafe public void GetObject(H_InsertInfill* expr, ICompositeNode node)
        {
            HN_NodeIdExpression_Mapper nmap = new HN_NodeIdExpression_Mapper();
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_InsertInfill_get_InfillNumber(expr), (ICompositeNode)node.FindNode("InfillNumber"));
            nmap.GetObject(HNative.H_InsertInfill_get_NodeNumber1(expr), (ICompositeNode)node.FindNode("NodeNumber1"));
            nmap.GetObject(HNative.H_InsertInfill_get_NodeNumber2(expr), (ICompositeNode)node.FindNode("NodeNumber2"));
            *HNative.H_Choice_get_value(HNative.H_InsertInfill_get_Reference(expr)) = (byte)node.FindNode("refernce").ContainedObjectClassId;
            // The offset goes back last, using the node-first argument order of the
            // double-expression mapper.
            dmap.GetObject((ICompositeNode)node.FindNode("offset"), HNative.H_InsertInfill_get_Offset(expr));
        }
    }
}
