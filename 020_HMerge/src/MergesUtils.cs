/*
 * Helpers for placing a child node within a children list: one inserts at a position clamped to
 * the end of the list, and the other converts a view model's place among its siblings into an
 * index in the opposite side's list.
 */
using HMerge.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HMerge
{
    public static class ListExtension
    {
        /// <summary>
        /// A position past the end appends instead of failing, so with three items a position of 7
        /// inserts at index 3.
        /// </summary>
        public static void InsertChildNode(this List<INode> childrenList, int position, INode child)
        {
            if (childrenList.Count < position)
            {
                childrenList.Insert(childrenList.Count, child);
                return;
            }
            childrenList.Insert(position, child);
        }
    }

    public class MergeUtils
    {
        public static IGraphicsDataCreator GraphicsDataCreator { get; set; }
        /// <summary>
        /// Scans only items whose Parent is the list's first item, counting earlier siblings that
        /// have a left node and a right node. A match on the left node returns the right count and
        /// vice versa; siblings (A,A), (B,-), (-,D) with B on the left give 1. An empty list or no
        /// match gives 0.
        /// </summary>
        public static int GetInsertIndex(List<INodeViewModel> childViewModels, INode childNode)
        {
            int index = 0;
            int rightIndex = 0;
            if (childViewModels.Count == 0)
            {
                return 0;
            }
            foreach (INodeViewModel childViewModel in childViewModels.Where(c => c.Parent == childViewModels.FirstOrDefault()))
            {
                if (childViewModel.LeftBaseNode == childNode)
                {
                    return rightIndex;
                }
                if (childViewModel.RightBaseNode == childNode)
                {
                    return index;
                }
                if (childViewModel.LeftBaseNode != null)
                {
                    ++index;
                }
                if (childViewModel.RightBaseNode != null)
                {
                    ++rightIndex;
                }
            }
            return 0;
        }
    }
}
