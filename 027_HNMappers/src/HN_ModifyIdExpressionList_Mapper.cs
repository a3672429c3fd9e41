using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of ids, one composite per id.
    /// </summary>
    unsafe public class HN_ModifyIdExpressionList_Mapper
    {
        public HN_ModifyIdExpressionList_Mapper() { }

        public unsafe INode[] GetComposite(H_ModifyIdExpressionList* expr, string key)
        {
            return Module1.ListToNodes((H_List*)expr, typeof(H_ModifyIdExpression), key + "HN_ModifyIdExpressionList_Mapper", "Id");
        }

        /// <summary>
        /// The list takes a copy of each merged id.
        /// </summary>
        public unsafe void GetObject(H_ModifyIdExpressionList* expr, ICompositeNode node)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_ModifyIdExpression), node);
        }
    }
}
