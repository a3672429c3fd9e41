/*
 * Pairs the same-keyed leaf from each tree and applies merge, clone and delete to them. Each
 * change to a side goes through the LeftNode or RightNode setter, which raises ViewModelChanged
 * with the old and new leaf so leaf views can redraw. IsSelected keeps the main DiffViewModel's
 * Selected in step. Deletion also edits the parent composite nodes and the parent view model's
 * child list.
 */
using System;
using System.Collections.Generic;
using HMerge.Base;

namespace HMerge
{
    /// <summary>
    /// Carries the old and new leaf for one side, so a handler can compare them.
    /// </summary>
    public delegate void LeafNodeEventHandler(object sender, LeafNodeViewModel.LeafNodeEventArgs e);

    public delegate void OriginalViewCallback();

    /// <summary>
    /// Which tree a view shows. A Right view merges toward the left on double-click, and a Left
    /// view toward the right.
    /// </summary>
    public enum Side
    {
        Left,
        Right
    }

    /// <summary>
    /// A pair of leaves with the same key, one from each tree (either may be missing); merging
    /// copies one side's leaf over the other.
    /// </summary>
    public class LeafNodeViewModel : ViewModelBase, INodeViewModel
    {
        /// <summary>
        /// The leaf that one side held before a change, and the one it holds after.
        /// </summary>
        public class LeafNodeEventArgs : EventArgs
        {
            public LeafNodeEventArgs(ILeafNode oldValue, ILeafNode newValue)
            {
                OldValue = oldValue;
                NewValue = newValue;
            }

            public ILeafNode OldValue { get; private set; }
            public ILeafNode NewValue { get; private set; }
        }

        public event EventHandler Selected;
        public event LeafNodeEventHandler ViewModelChanged;

        private ILeafNode _leftNode;
        private ILeafNode _rightNode;
        private bool _isSelected;

        public LeafNodeViewModel(DiffViewModel mainViewModel, CompositeNodeViewModel parent, ILeafNode leftNode, ILeafNode rightNode)
        {
            MainViewModel = mainViewModel;
            Parent = parent;
            _leftNode = leftNode;
            _rightNode = rightNode;
        }

        public DiffViewModel MainViewModel { get; private set; }

        public CompositeNodeViewModel Parent { get; private set; }

        public ILeafNode LeftNode
        {
            get { return _leftNode; }
            set
            {
                // This is a reference comparison, so assigning a new clone always counts as a
                // change, even when it equals the current leaf.
                if (_leftNode != value)
                {
                    ILeafNode old = _leftNode;
                    _leftNode = value;
                    OnViewModelChanged(old, value);
                }
            }
        }

        public ILeafNode RightNode
        {
            get { return _rightNode; }
            set
            {
                if (_rightNode != value)
                {
                    ILeafNode old = _rightNode;
                    _rightNode = value;
                    OnViewModelChanged(old, value);
                }
            }
        }

        public INode LeftBaseNode
        {
            get { return LeftNode; }
        }

        public INode RightBaseNode
        {
            get { return RightNode; }
        }

        public string LeftName
        {
            get { return NameOf(LeftNode); }
        }

        public string RightName
        {
            get { return NameOf(RightNode); }
        }

        public string LeftValue
        {
            get { return ValueOf(LeftNode); }
        }

        public string RightValue
        {
            get { return ValueOf(RightNode); }
        }

        public INode LeftTreeResult
        {
            get { return LeftNode.Clone(false); }
        }

        public INode RightTreeResult
        {
            get { return RightNode.Clone(false); }
        }

        public bool AreNodesDifferent
        {
            get
            {
                // Two missing leaves are not a difference, but a leaf on one side only is. With
                // both present, LeafNode equality compares keys and values, so values 5 and 6
                // under the same key differ.
                if (LeftNode == null && RightNode == null)
                    return false;
                if (LeftNode == null)
                    return true;
                return !LeftNode.Equals(RightNode);
            }
        }

        public List<INodeViewModel> AllChildViewModels
        {
            // A leaf has no children, so the flattened list holds only itself.
            get { return new List<INodeViewModel> { this }; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (Selected != null)
                        Selected(this, EventArgs.Empty);

                    // Turning on makes this the main selection; that setter sets IsSelected true
                    // again, which does nothing here. Turning off clears the main selection only
                    // if it is still this view model, so deselecting a stale one does not drop
                    // another's selection.
                    if (MainViewModel != null)
                    {
                        if (_isSelected)
                            MainViewModel.Selected = this;
                        else if (MainViewModel.Selected == this)
                            MainViewModel.Selected = null;
                    }
                }
            }
        }

        /// <summary>
        /// Removes both leaves from the parent's trees and this view model from the parent.
        /// </summary>
        public void DeleteNode()
        {
            // Without a parent, only the two sides are cleared. With one, the parent's LeftNode
            // and RightNode must exist whenever the matching leaf does, since their Children lists
            // are edited.
            if (Parent != null)
            {
                if (LeftNode != null)
                    Parent.LeftNode.Children.Remove(LeftNode);
                if (RightNode != null)
                    Parent.RightNode.Children.Remove(RightNode);
                Parent.Children.Remove(this);
            }
            // Clearing after the removals keeps the leaves available for Remove. Each non-null
            // side raises ViewModelChanged with a null new value.
            LeftNode = null;
            RightNode = null;
        }

        /// <summary>
        /// Copies the left leaf to the right. A right-only leaf is deleted when its value may be
        /// null; under a composite missing on the right, that composite is merged first.
        /// </summary>
        public void MergeRight()
        {
            // When the left is missing and the right value can't be null, nothing changes. In the
            // parent case, the parent merge stands in for this leaf's copy, and no clone is made
            // here.
            if (LeftNode == null)
            {
                if (RightNode != null && RightNode.ValueCanBeNull)
                    DeleteNode();
            }
            else if (RightNode == null && Parent != null && Parent.RightNode == null)
                Parent.MergeRight();
            else
                RightNode = (ILeafNode)LeftNode.Clone(true);
        }

        /// <summary>
        /// Mirror of MergeRight.
        /// </summary>
        public void MergeLeft()
        {
            if (RightNode == null)
            {
                if (LeftNode != null && LeftNode.ValueCanBeNull)
                    DeleteNode();
            }
            else if (LeftNode == null && Parent != null && Parent.LeftNode == null)
                Parent.MergeLeft();
            else
                LeftNode = (ILeafNode)RightNode.Clone(true);
        }

        /// <summary>
        /// Unlike MergeLeft, this copies without checking for a missing side or parent, and passes
        /// deep on to the leaf's Clone.
        /// </summary>
        public void CloneRightToLeft(bool deep)
        {
            LeftNode = (ILeafNode)RightNode.Clone(deep);
        }

        public void CloneLeftToRight(bool deep)
        {
            RightNode = (ILeafNode)LeftNode.Clone(deep);
        }

        public override string ToString()
        {
            return LeftName + " | " + RightName;
        }

        private void OnViewModelChanged(ILeafNode oldValue, ILeafNode newValue)
        {
            if (ViewModelChanged != null)
                ViewModelChanged(this, new LeafNodeEventArgs(oldValue, newValue));
        }

        /// <summary>
        /// The display name falls back to the key when the name is null or empty.
        /// </summary>
        private static string NameOf(ILeafNode node)
        {
            if (node == null)
                return null;
            return string.IsNullOrEmpty(node.Name) ? node.Key : node.Name;
        }

        private static string ValueOf(ILeafNode node)
        {
            // A missing leaf and a null value both give null text.
            if (node == null || node.Value == null)
                return null;
            return node.Value.ToString();
        }
    }
}
