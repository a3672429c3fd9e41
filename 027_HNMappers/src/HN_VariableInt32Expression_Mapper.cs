using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable integer: child 0 is the variable-expression base, child 1 the integer expression.
    /// </summary>
    unsafe public class HN_VariableInt32Expression_Mapper
    {
        public HN_VariableInt32Expression_Mapper() { }
        
        public unsafe INode[] GetComposite(H_VariableInt32Expression* expr, string key)
        {
            string mapperKey = key + "HN_VariableInt32Expression_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            index[1] = new CompositeNode(mapperKey + ".Int32Expression", "Value", new IntPtr(expr->Int32Expression()), new HN_Int32Expression_Mapper().GetComposite(expr->Int32Expression(), mapperKey + ".Int32Expression"));
            return index;
        }

        /// <summary>
        /// Reads the children by position, in the order of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_VariableInt32Expression* expr, ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            new HN_Int32Expression_Mapper().GetObject((ICompositeNode)node.Children[1], expr->Int32Expression());
        }
    }
}
