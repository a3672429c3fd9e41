using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Writes a merged list of frames back.
    /// </summary>
    public class HN_FrameList_Mapper
    {
        /// <summary>
        /// The list takes a copy of each merged frame.
        /// </summary>
        public unsafe void GetObject(H_FrameList* expr, ICompositeNode node)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_Frame), node);
        }
    }
}
