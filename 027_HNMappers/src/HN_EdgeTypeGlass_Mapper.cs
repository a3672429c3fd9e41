/*
 * Maps an H_EdgeTypeGlass structure to four tree nodes (insert, side, thickness, length) and back
 * again. GetComposite reads fields through Module1 accessors into leaves, and it turns the two
 * double expressions into composite subtrees with HN_DblExpression_Mapper. GetObject looks the
 * nodes up by the field names used as key suffixes in GetComposite, so the two methods must be
 * changed together.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeGlass_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeGlass* expr, string key)
        {
            INode[] nodes = new INode[4];
            HN_DblExpression_Mapper bodyHN_DblExpression_Mapper = new HN_DblExpression_Mapper();
            
            ushort insert0m_insert0 = Module1.eot(Module1.ezo(expr));
            nodes[0] = new LeafNode(key + "HN_EdgeTypeGlass_Mapper" + "insert0", "Insert", (int)Module1.eot(Module1.ezo(expr)), insert0m_insert0.ToString());
            string sideString;
            // The label comes from the value read via Module1.era, while the leaf's number comes
            // from the byte read via Module1.eqz. A zero label value shows as Left and any other
            // value as Right.
            if ((int)Module1.era(Module1.ezp(expr)) == 0)
            {
                sideString = "Left";
            }
            else
            {
                sideString = "Right";
            }
            int side = (int)(*Module1.eqz(Module1.ezp(expr)));
            nodes[1] = new LeafNode(key + "HN_EdgeTypeGlass_Mapper" + "side", "Side", side, sideString);
            nodes[2] = new CompositeNode(key + "HN_EdgeTypeGlass_Mapper" + "thickness", "Thickness", bodyHN_DblExpression_Mapper.GetComposite(Module1.ezq(expr), key + "HN_EdgeTypeGlass_Mapper" + "thickness"));
            nodes[3] = new CompositeNode(key + "HN_EdgeTypeGlass_Mapper" + "length4", "Length", bodyHN_DblExpression_Mapper.GetComposite(Module1.ezr(expr), key + "HN_EdgeTypeGlass_Mapper" + "length4"));

            return nodes;
        }

        public unsafe void GetObject(H_EdgeTypeGlass* expr, ICompositeNode node)
        {
            HN_DblExpression_Mapper bodyHN_DblExpression_Mapper = new HN_DblExpression_Mapper();

            // Class ids are narrowed by explicit casts, to ushort for insert0 and to byte for
            // side, so that they fit the native fields.
            Module1.eou(Module1.ezo(expr), (ushort)node.FindNode("insert0").ContainedObjectClassId);
            *Module1.eqz(Module1.ezp(expr)) = (byte)node.FindNode("side").ContainedObjectClassId;
            bodyHN_DblExpression_Mapper.GetObject((CompositeNode)node.FindNode("thickness"), Module1.ezq(expr));
            bodyHN_DblExpression_Mapper.GetObject((CompositeNode)node.FindNode("length4"), Module1.ezr(expr));
        }
    }
}
