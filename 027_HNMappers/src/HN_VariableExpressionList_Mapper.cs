using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of variable expressions, one composite per variable.
    /// </summary>
    unsafe public class HN_VariableExpressionList_Mapper
    {
        public HN_VariableExpressionList_Mapper() { }

        public INode[] GetComposite(H_VariableExpressionList* expr, string key)
        {
            return Module1.ListToNodes((H_List*)expr, typeof(H_VariableExpression), key + "HN_VariableExpressionList_Mapper", "Variable");
        }

        /// <summary>
        /// The list takes a copy of each merged variable.
        /// </summary>
        public void GetObject(H_VariableExpressionList* expr, ICompositeNode node)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_VariableExpression), node);
        }
    }
}
