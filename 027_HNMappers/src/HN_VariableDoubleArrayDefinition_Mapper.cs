/*
 * Maps a variable double array definition, with the double list at child 0 and the
 * variable-expression base at child 1. This is the reverse of the order used by
 * HN_VariableDoubleArrayExpression_Mapper. GetObject reads both back by these positions.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariableDoubleArrayDefinition_Mapper
    {
        public HN_VariableDoubleArrayDefinition_Mapper() { }
        public INode[] GetComposite(H_VariableDoubleArrayDefinition* expr,string key)
        {

            INode[] index = new INode[2];
            {
             HN_DblExpressionList_Mapper baseDoubleList = new HN_DblExpressionList_Mapper();
                
               // The list mapper's result is used directly as child 0, with no wrapper composite.
               // GetObject therefore passes child 0 straight to
               // HN_DblExpressionList_Mapper.GetObject.
               index[0] = baseDoubleList.GetComposite(expr->DblExpressionList(),key+"HN_VariableDoubleArrayDefinition_Mapper");
               index[1] = new CompositeNode(key + "HN_VariableDoubleExpression_Mapper"+".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, key+"HN_VariableDoubleExpression_Mapper" + ".IH_VariableExpression"));
            }
            
            return index;

        }
        public void GetObject(H_VariableDoubleArrayDefinition* expr,ICompositeNode node)
        {
               HN_DblExpressionList_Mapper baseDoubleList = new HN_DblExpressionList_Mapper();
               baseDoubleList.GetObject((ICompositeNode)node.Children[0], expr->DblExpressionList());

               // The base is restored from child 1, after the list.
               HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[1]);
        }

       
    }


}
