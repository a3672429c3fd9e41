using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable database type id: child 0 is the variable-expression base, child 1 the id expression.
    /// </summary>
    unsafe public class HN_VariableDbTypIdExpression_Mapper
    {
        public HN_VariableDbTypIdExpression_Mapper() { }


        public unsafe INode[] GetComposite(H_VariableDbTypIdExpression* expr, string key)
        {
            string mapperKey = key + "HN_VariableDbTypIdExpression_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            index[1] = new CompositeNode(mapperKey + ".DbTypeIdExpression", "Database type id", new IntPtr(expr->DbTypeIdExpression()), new HN_DbTypeIdExpression_Mapper().GetComposite(expr->DbTypeIdExpression(), mapperKey + ".DbTypeIdExpression"));
            return index;
        }

        /// <summary>
        /// Reads the children by position, in the order of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_VariableDbTypIdExpression* expr, ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            new HN_DbTypeIdExpression_Mapper().GetObject(expr->DbTypeIdExpression(), (ICompositeNode)node.Children[1]);
        }
    }
}
