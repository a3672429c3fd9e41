/*
 * Maps an id expression to three nodes: a prefix leaf, plus two composites, nr1 and nr2, each
 * built by HN_Int32Expression_Mapper. GetObject finds nr1 and nr2 by name and restores them
 * through the same mapper, then writes the prefix back.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ModifyIdExpression_Mapper
    {
        public HN_ModifyIdExpression_Mapper() { }
        public INode[] GetComposite(H_ModifyIdExpression* expr,string key)
        {
            INode[] index = new INode[3];
            {
                int nativeValue = (int)*expr->Prefix();
                // The prefix is stored as its int value, with that number as display text, for
                // example 3 and "3".
                index[0] = new LeafNode(key + "HN_ModifyIdExpression_Mapper" + "prefix", "Prefix", (int)*expr->Prefix(), nativeValue.ToString());
            }

            {
                string name = "nr1";
                HN_Int32Expression_Mapper subInt32NodeMapper = new HN_Int32Expression_Mapper();
                index[1] = new CompositeNode(key + "HN_ModifyIdExpression_Mapper" + name, name, subInt32NodeMapper.GetComposite(expr->Nr1(), key + "HN_ModifyIdExpression_Mapper" + "nr1"));
            }
            {
                string name = "nr2";
                HN_Int32Expression_Mapper subInt32NodeMapper = new HN_Int32Expression_Mapper();
                index[2] = new CompositeNode(key + "HN_ModifyIdExpression_Mapper" + name, name, subInt32NodeMapper.GetComposite(expr->Nr2(), key + "HN_ModifyIdExpression_Mapper" + "nr2"));
            }
          

            return  index;
        }
        public void GetObject(H_ModifyIdExpression* expr,ICompositeNode node)
        {
            // One integer mapper serves both nr1 and nr2, since it holds no fields.
            HN_Int32Expression_Mapper subInt32NodeMapper = new HN_Int32Expression_Mapper();
            subInt32NodeMapper.GetObject((ICompositeNode)node.FindNode("nr1"), expr->Nr1());
            // The names "nr1" and "nr2" used here must match the names given to the composites in
            // GetComposite.
            subInt32NodeMapper.GetObject((ICompositeNode)node.FindNode("nr2"), expr->Nr2());

            *expr->Prefix() = (ePrefix)node.FindNode("prefix").ContainedObjectClassId;
        }
    }
}
