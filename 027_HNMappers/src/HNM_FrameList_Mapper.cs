/*
 * Writes a merged frame list record back into native memory, reading its three children by
 * position rather than by key.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HNM_FrameList_Mapper
    {
        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">HM_FrameList</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(HM_FrameList* expr, ICompositeNode node)
        {
            // The child order must be id, name, frames, or each cast reads the wrong native type.
            IntPtr gcPtrha = node.Children[0].ObjectPointer;
            expr->Id()->Assign((H_DbId*)gcPtrha.ToPointer());
            IntPtr gcPtrhb = node.Children[1].ObjectPointer;
            expr->Name()->Assign((H_String*)gcPtrhb.ToPointer());
            new HN_FrameList_Mapper().GetObject(expr->Frames(), (ICompositeNode)node.Children[2]);
        }
    }
}
