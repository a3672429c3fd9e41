using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable double: child 0 is the variable-expression base, child 1 the double expression.
    /// </summary>
    unsafe public class HN_VariableDoubleExpression_Mapper
    {
        public HN_VariableDoubleExpression_Mapper() { }

        public unsafe INode[] GetComposite(H_VariableDoubleExpression* expr, string key)
        {
            string mapperKey = key + "HN_VariableDoubleExpression_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            index[1] = new CompositeNode(mapperKey + ".DblExpression", "Value", new IntPtr(expr->DblExpression()), new HN_DblExpression_Mapper().GetComposite(expr->DblExpression(), mapperKey + ".DblExpression"));
            return index;
        }

        /// <summary>
        /// Reads the children by position, in the order of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_VariableDoubleExpression* expr, ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            new HN_DblExpression_Mapper().GetObject((ICompositeNode)node.Children[1], expr->DblExpression());
        }
    }
}
