/*
 * Contract shared by the view models of a compared node pair. DiffViewModel uses it for selection,
 * merging, deleting, navigation and difference counting without knowing the node kind.
 */
using System.Collections.Generic;

using HMerge.Base;

namespace HMerge
{
    public interface INodeViewModel
    {
        void DeleteNode();
        void MergeRight();
        void MergeLeft();
        void CloneRightToLeft(bool deep);
        void CloneLeftToRight(bool deep);
        bool IsSelected { get; set; }
        bool AreNodesDifferent { get; }
        List<INodeViewModel> AllChildViewModels { get; }
        INode LeftBaseNode { get; }
        INode RightBaseNode { get; }
        INode LeftTreeResult { get; }
        INode RightTreeResult { get; }
        CompositeNodeViewModel Parent { get; }
    }
}
