using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable double array: child 0 is the variable-expression base, child 1 holds the list of doubles.
    /// </summary>
    unsafe public class HN_VariableDoubleArrayExpression_Mapper
    {
        public HN_VariableDoubleArrayExpression_Mapper()
        { }

        public unsafe INode[] GetComposite(H_VariableDoubleArrayExpression* expr, string key)
        {
            string mapperKey = key + "HN_VariableDoubleArrayExpression_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            index[1] = new CompositeNode(mapperKey + ".DblExpressionList", "Values", new IntPtr(expr->DblExpressionList()), new HN_DblExpressionList_Mapper().GetComposite(expr->DblExpressionList(), mapperKey + ".DblExpressionList"));
            return index;
        }

        /// <summary>
        /// Reads the children by position, in the order of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_VariableDoubleArrayExpression* expr, ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            new HN_DblExpressionList_Mapper().GetObject((ICompositeNode)((ICompositeNode)node.Children[1]).Children[0], expr->DblExpressionList());
        }
    }
}
