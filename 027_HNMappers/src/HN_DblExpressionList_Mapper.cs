using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of values, one composite per value.
    /// </summary>
    public class HN_DblExpressionList_Mapper
    {
        public unsafe INode GetComposite(H_DblExpressionList* expr, string key)
        {
            return new CompositeNode(key + "HN_DblExpressionList_Mapper", "Values", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_DblExpression), key + "HN_DblExpressionList_Mapper", "Value"));
        }

        /// <summary>
        /// The list takes a copy of each merged value.
        /// </summary>
        public unsafe void GetObject(ICompositeNode node, H_DblExpressionList* expr)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_DblExpression), node);
        }
    }
}
