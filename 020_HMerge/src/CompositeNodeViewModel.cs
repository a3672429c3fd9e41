/*
 * Pairs the children of a left and a right composite node into a tree of view models for a
 * two-sided diff, recursing through leaf and composite children. The constructor aligns children
 * with MakePairs and builds one child view model per pair, so either side of a node may be null
 * where the other tree lacks it. Merge and clone methods copy or delete underlying nodes from one
 * side to the other and cascade through Children. The setters of LeftNode and RightNode raise
 * ViewModelChanged, and selection is mirrored to the shared DiffViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HMerge.Base;

namespace HMerge
{
    public class CompositeNodeViewModel : ViewModelBase, INodeViewModel
    {
        /// <summary>
        /// One aligned slot produced by MakePairs: the child from each side, or null on the side
        /// that lacks it, and the node type that decides which view model class is built.
        /// </summary>
        private class Pair
        {
            public NodeType Type;
            public INode Left;
            public INode Right;
        }

        #region Public Properties
        /// <summary>
        /// Notification event for the change of IsExpanded property
        /// </summary>
        public event EventHandler Expanded;

        /// <summary>
        /// Notification event for the change of IsSelected property
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Notification event for the change of LeftNode or RightNode property
        /// </summary>
        public event EventHandler ViewModelChanged;

        public bool _isExpanded = true; // This is an initial value

        public bool _isSelected = false;

        /// <summary>
        /// Child view models in the aligned order from MakePairs; DeleteNode removes entries from
        /// this list, while the merge and clone methods iterate over copies of it.
        /// </summary>
        public List<INodeViewModel> Children = new List<INodeViewModel>();

        /// <summary>
        /// Builds the whole subtree eagerly: each composite pair recurses with the same resultSide,
        /// so constructing the root constructs every descendant view model.
        /// </summary>
        public CompositeNodeViewModel(DiffViewModel mainViewModel, CompositeNodeViewModel parent, ICompositeNode leftNode, ICompositeNode rightNode, Side resultSide)
        {
            MainViewModel = mainViewModel;
            Parent = parent;

            LeftNode = leftNode;
            RightNode = rightNode;
            if (parent != null)
            {
                Parent.ViewModelChanged += ParentChanged;
            }

            // A null leftNode or rightNode is allowed; MakePairs then treats that side as having
            // no children, so every descendant is one-sided too.
            var pairs = MakePairs(resultSide);


            foreach (var pair in pairs)
            {
                // The pair's Type comes from the right item when both sides matched, otherwise
                // from the item that is present; a type other than Value or Composite aborts
                // construction with an exception.
                if (pair.Type == NodeType.Value)
                {
                    var child = new LeafNodeViewModel(mainViewModel, this, (ILeafNode)pair.Left, (ILeafNode)pair.Right);
                    Children.Add(child);
                }
                else if (pair.Type == NodeType.Composite)
                {
                    var child = new CompositeNodeViewModel(mainViewModel, this, (ICompositeNode)pair.Left, (ICompositeNode)pair.Right, resultSide);
                    Children.Add(child);
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        /// <summary>
        /// Aligns the two child lists by Key and Type while keeping each side's order. For each
        /// left item it searches the right list from shift onward; a miss yields a left-only pair,
        /// and a hit first emits the skipped right items as right-only pairs, then the matched
        /// pair. Example: left A,B,C against right B,D,C gives (A,-), (B,B), (-,D), (C,C). A right
        /// match lying before shift cannot be reused, so left B,A against right A,B gives (-,A),
        /// (B,B), (A,-).
        /// </summary>
        private IEnumerable<Pair> MakePairs(Side resultSide)
        {
            var pairs = new List<Pair>();

            var leftChildren = LeftNode != null ? LeftNode.Children : new UniqueNodeList();
            var rightChildren = RightNode != null ? RightNode.Children : new UniqueNodeList();

            rightChildren.ForEach(i => i.Choosen = false);
            int shift = 0;

            rightChildren.ForEach(i => i.Choosen = false);

            foreach (var leftItem in leftChildren)
            {
                int rightIndex = rightChildren.FindIndex(shift, (i2) => i2.Key == leftItem.Key && i2.Type == leftItem.Type);
                if (rightIndex < 0)
                {
                    pairs.Add(new Pair() { Left = leftItem, Right = null, Type = leftItem.Type });
                    continue;
                }
                for (int i = shift; i < rightIndex; i++)
                {
                    var rightItem = rightChildren[i];
                    pairs.Add(new Pair() { Left = null, Right = rightItem, Type = rightItem.Type });
                }

                var rightItem2 = rightChildren[rightIndex];
                pairs.Add(new Pair() { Left = leftItem, Right = rightItem2, Type = rightItem2.Type });

                // Moving shift past the match keeps the pairs in order and ensures each right item
                // is paired at most once.
                shift = rightIndex + 1;
            }

            // Right items after the last match have no left partner.
            for (int i = shift; i < rightChildren.Count; i++)
            {
                var rightItem = rightChildren[i];
                pairs.Add(new Pair() { Left = null, Right = rightItem, Type = rightItem.Type });
            }

            return pairs;
        }

        private void ParentChanged(object sender, EventArgs e)
        {
        }
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // Expanded is raised only on an actual change, so setting the same value twice
                // notifies once.
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    if (this.Expanded != null)
                        this.Expanded(this, new EventArgs());
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (this.SelectionChanged != null)
                        this.SelectionChanged(this, EventArgs.Empty);

                    // The main view model holds a single selected node: selecting this one
                    // replaces it, while deselecting clears it only if this node is still the one
                    // recorded, so deselecting a stale node leaves another node's selection in
                    // place.
                    if (this.MainViewModel != null)
                    {
                        if (_isSelected)
                        {
                            this.MainViewModel.Selected = this;
                        }
                        else
                        {
                            if (this.MainViewModel.Selected == this)
                            {
                                this.MainViewModel.Selected = null;
                            }
                        }
                    }
                }
            }
        }

        private ICompositeNode _leftNode;
        public ICompositeNode LeftNode
        {
            get
            {
                return _leftNode;
            }
            set
            {
                // Changing either node raises ViewModelChanged, to which every child view model
                // subscribed in its constructor.
                if (_leftNode != value)
                {
                    _leftNode = value;
                    if (this.ViewModelChanged != null)
                        this.ViewModelChanged(this, EventArgs.Empty);

                }
            }
        }

        /// <summary>
        /// Rebuilds the left tree as the diff currently stands: Clone(false) of LeftNode, then the
        /// left result of each child that has a left node, appended in Children order, so
        /// right-only children are skipped.
        /// </summary>
        public INode LeftTreeResult
        {
            get
            {
                ICompositeNode result = (ICompositeNode)LeftNode.Clone(false);
                foreach (INodeViewModel child in this.Children)
                {
                    if (child.LeftBaseNode != null)
                        result.Children.Add(child.LeftTreeResult);
                }
                return result;
            }
        }

        public INode RightTreeResult
        {
            get
            {
                ICompositeNode result = (ICompositeNode)RightNode.Clone(false);
                foreach (INodeViewModel child in this.Children)
                {
                    if (child.RightBaseNode != null)
                        result.Children.Add(child.RightTreeResult);
                }
                return result;
            }
        }


        /// <summary>
        /// Prefers Name and falls back to Key when Name is null or empty; returns null when there
        /// is no left node.
        /// </summary>
        public string LeftName
        {
            get
            {
                if (LeftNode != null)
                {
                    if (!string.IsNullOrEmpty(LeftNode.Name))
                    {
                        return LeftNode.Name;
                    }
                    else
                    {
                        return LeftNode.Key;
                    }
                }
                return null;
            }
        }

        private ICompositeNode _rightNode;
        public ICompositeNode RightNode
        {
            get
            {
                return _rightNode;
            }
            set
            {
                if (_rightNode != value)
                {
                    _rightNode = value;
                    if (this.ViewModelChanged != null)
                        this.ViewModelChanged(this, EventArgs.Empty);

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

        public string RightName
        {
            get
            {
                if (RightNode != null)
                {
                    if (!string.IsNullOrEmpty(RightNode.Name))
                    {
                        return RightNode.Name;
                    }
                    else
                    {
                        return RightNode.Key;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Both sides missing counts as equal and a missing left side as different; otherwise the
        /// comparison is left to LeftNode.Equals with RightNode.
        /// </summary>
        public bool AreNodesDifferent
        {
            get
            {
                if (LeftNode == null && RightNode == null)
                    return false;

                if (LeftNode == null)
                    return true;

                return !(LeftNode.Equals(RightNode));
            }
        }
        public DiffViewModel MainViewModel { get; private set; }

        public CompositeNodeViewModel Parent { get; private set; }


        #endregion Public Properties

        /// <summary>
        /// Flattens the subtree in pre-order with this view model first, for example root, child A,
        /// A's children, then child B.
        /// </summary>
        public List<INodeViewModel> AllChildViewModels
        {
            get
            {
                var result = new List<INodeViewModel>();
                result.Add(this);
                foreach (INodeViewModel child in Children)
                {
                    result.AddRange(child.AllChildViewModels);
                }
                return result;
            }
        }

        public event EventHandler NodeDeleted;
        private void OnNodeDeleted()
        {
            if (NodeDeleted != null)
                NodeDeleted(this, EventArgs.Empty);
        }


        /// <summary>
        /// Detaches this view model and its nodes from the parent on both sides, then deletes all
        /// descendants before clearing its own nodes and raising NodeDeleted.
        /// </summary>
        public void DeleteNode()
        {
            if (Parent != null)
            {
                if (LeftNode != null)
                {
                    Parent.LeftNode.Children.Remove(LeftNode);
                }
                if (RightNode != null)
                {
                    Parent.RightNode.Children.Remove(RightNode);
                }
            }
            Parent?.Children.Remove(this);
            // The loop relies on each child's DeleteNode removing it from this Children list via
            // its Parent, as this method does above. It runs before LeftNode and RightNode are
            // nulled because the children remove their own nodes from the child lists of those
            // nodes.
            while (Children.Count > 0)
            {
                Children[0].DeleteNode();
            }
            // Nulling the nodes raises ViewModelChanged through the setters before NodeDeleted is
            // raised.
            LeftNode = null;
            RightNode = null;

            OnNodeDeleted();
        }

        #region MergeMethods

        /// <summary>
        /// Makes the right side match the left. A node only on the right is deleted when its right
        /// node allows a null value; a node only on the left gets a right copy; a node on both
        /// sides passes the merge down to its children.
        /// </summary>
        public void MergeRight()
        {
            if (LeftNode == null)
            {
                if (RightNode.ValueCanBeNull)
                {
                    DeleteNode();
                    return;
                }
            }
            else if (RightNode == null)
            {
                var parent = Parent;
                var child = this;
                // Walks up to the highest ancestor still lacking a right node, the one whose own
                // parent has one, so a single deep clone is made for the whole missing branch
                // instead of one per node.
                while (parent.RightNode == null)
                {
                    child = parent;
                    parent = parent.Parent;
                }
                child.RightNode = (ICompositeNode)child.LeftNode.Clone(true);
                // Iterating over a ToList copy keeps the loop valid when a child's merge deletes
                // it from Children.
                foreach (var childNode in child.Children.ToList())
                {
                    childNode.MergeRight();
                }
            }
            else
            {
                foreach (var childNode in Children.ToList())
                {
                    childNode.MergeRight();
                }
            }
        }

        /// <summary>
        /// Mirror of MergeRight with the sides swapped: makes the left side match the right.
        /// </summary>
        public void MergeLeft()
        {
            if (RightNode == null)
            {
                if (LeftNode.ValueCanBeNull)
                {
                    DeleteNode();
                    return;
                }
            }
            else if (LeftNode == null)
            {
                var parent = Parent;
                var child = this;
                while (parent.LeftNode == null)
                {
                    child = parent;
                    parent = parent.Parent;
                }
                child.LeftNode = (ICompositeNode)child.RightNode.Clone(true);
                foreach (var childNode in child.Children.ToList())
                {
                    childNode.MergeLeft();
                }
            }
            else
            {
                foreach (var childNode in Children.ToList())
                {
                    childNode.MergeLeft();
                }
            }
        }

        /// <summary>
        /// Replaces LeftNode with a clone of RightNode, cast to CompositeNode, and repeats for each
        /// child that has a right node whose value cannot be null, passing deep as false to them.
        /// </summary>
        public void CloneRightToLeft(bool deep)
        {
            LeftNode = (CompositeNode)RightNode.Clone(deep);

            foreach (var child in Children.ToList())
            {
                if (child.RightBaseNode != null && !child.RightBaseNode.ValueCanBeNull)
                    child.CloneRightToLeft(false);
            }
        }

        public void CloneLeftToRight(bool deep)
        {
            RightNode = (CompositeNode)LeftNode.Clone(deep);

            foreach (var child in Children.ToList())
            {
                if (child.LeftBaseNode != null && !child.LeftBaseNode.ValueCanBeNull)
                    child.CloneLeftToRight(false);
            }
        }
        #endregion MergeMethods


        /// <summary>
        /// Null names concatenate as empty strings, so a right-only node shows as " | name".
        /// </summary>
        public override string ToString()
        {
            return LeftName + " | " + RightName;
        }
    }
}
