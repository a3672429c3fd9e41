/*
 * Maps an integer expression to a value leaf plus the value-expression base, and restores both
 * from the same two nodes. GetComposite stores the integer as text. GetObject parses it with
 * int.Parse, so non-numeric or out-of-range text throws, and then hands the ".IH_ValueExpression"
 * child to HN_ValueExpression_Mapper.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Int32Expression_Mapper
    {
        public HN_Int32Expression_Mapper() { }
        public INode[] GetComposite(H_Int32Expression* expr,string key)
        {
            string head_key = key + "HN_Int32Expression_Mapper";
            INode[] index = new INode[2];
            index[0] = new LeafNode(head_key + ".value", "Value", expr->Value().ToString());
            index[1] = new CompositeNode(head_key + ".IH_ValueExpression", "Value base", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, head_key + ".IH_ValueExpression"));

            return index;
        }
        public void GetObject(ICompositeNode node,H_Int32Expression* expr)
        {
            expr->SetValue(int.Parse(((LeafNode)node.FindNode(".value")).Value.ToString()));
            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".IH_ValueExpression"), (H_ValueExpression*)expr);
        }
    }
}
