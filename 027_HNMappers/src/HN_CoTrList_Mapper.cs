using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of coordinate transform allocations, one composite per allocation.
    /// </summary>
    unsafe public class HN_CoTrList_Mapper
    {
        public HN_CoTrList_Mapper() { }

        /// <summary>
        /// One composite per allocation; with canBeNull the allocations may be missing on one side of a merge.
        /// </summary>
        public unsafe INode[] GetComposite(H_CoTrList* expr, string key, bool canBeNull)
        {
            INode[] nodes = Module1.ListToNodes((H_List*)expr, typeof(H_CoTr), key + "HN_CoTrList_Mapper", "Allocation");
            foreach (INode node in nodes)
                node.ValueCanBeNull = canBeNull;
            return nodes;
        }

        /// <summary>
        /// The list takes a copy of each merged allocation.
        /// </summary>
        public unsafe void GetObject(ICompositeNode node, H_CoTrList* expr)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_CoTr), node);
        }
    }
}
