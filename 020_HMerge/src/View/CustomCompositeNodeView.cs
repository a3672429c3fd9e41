/*
 * Shows one side of a composite view model as an AdvTree node and builds the same for its
 * children. Initialize must run first: it stores the view model and side, subscribes to its
 * events, and recursively creates a leaf or composite view per child. NotifyAddedToTree reads the
 * node's tree control, so it needs the node already placed in a tree. Tree actions flow to the
 * view model, and view model events flow back to restyle, select or expand the node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.AdvTree;

namespace HMerge.View
{
    public class CustomCompositeNodeView : ICustomNodeView
    {
        /// <summary>
        /// False while Initialize runs and after Clear, true otherwise. It decides whether a row
        /// whose sides match gets the merged style or the default one.
        /// </summary>
        private bool merging = false;
        private DevComponents.AdvTree.Node node;
        private DiffViewModel mainViewModel;
        
        public DevComponents.AdvTree.Node Node
        {
            get { return node; }
        }
        public CompositeNodeViewModel ViewModel { get; private set; }
        public Side Side { get; private set; }

        public void NotifyAddedToTree()
        {
            // The handlers are attached to the whole tree control, so each one filters on e.Node
            // == node.
            node.TreeControl.BeforeCollapse += new AdvTreeNodeCancelEventHandler(TreeControl_BeforeCollapse);
            node.TreeControl.BeforeExpand += new AdvTreeNodeCancelEventHandler(TreeControl_BeforeExpand);
            node.TreeControl.AfterCollapse += new AdvTreeNodeEventHandler(TreeControl_AfterCollapse);
            node.TreeControl.AfterExpand += new AdvTreeNodeEventHandler(TreeControl_AfterExpand);

            // Recursion goes only into composite children, found through the Tag set in the
            // constructor; leaf views hook no tree events.
            foreach (DevComponents.AdvTree.Node childNode in Node.Nodes)
            {
                if (childNode.Tag is CustomCompositeNodeView)
                    (childNode.Tag as CustomCompositeNodeView).NotifyAddedToTree();
            }
        }

        private List<ICustomNodeView> childControls = new List<ICustomNodeView>();

        public CustomCompositeNodeView()
        {
            node = new DevComponents.AdvTree.Node();

            node.Cells.Clear();
            node.Cells.Add(new DevComponents.AdvTree.Cell());
            node.Cells.Add(new DevComponents.AdvTree.Cell());

            node.NodeClick += new EventHandler(nodeClick);
            node.NodeDoubleClick += new EventHandler(nodeDoubleClick);

            node.Tag = this;
        }

        void nodeDoubleClick(object sender, EventArgs e)
        {
            if (ViewModel.LeftNode == null && ViewModel.RightNode == null)
                return;

            // The right view calls MergeLeft and the left view calls MergeRight. Pairs with
            // neither side present are ignored.
            if (this.Side == Side.Right)
                ViewModel.MergeLeft();
            else
                ViewModel.MergeRight();
        }

        void TreeControl_BeforeCollapse(object sender, AdvTreeNodeCancelEventArgs e)
        {
            if (e.Node == node)
            {
                ViewModel.IsExpanded = false;
                ViewModel.IsSelected = false;
            }
        }

        void TreeControl_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
            if (e.Node == node)
                ViewModel.IsExpanded = true;
        }

        void TreeControl_AfterCollapse(object sender, AdvTreeNodeEventArgs e)
        {
            if (e.Node == node)
            {
                // Setting false and then true, rather than only true, makes the value change even
                // when it already was true.
                ViewModel.IsSelected = false;
                ViewModel.IsSelected = true;
            }

            // Restores the scrolling that viewModelExpanded turned off before expanding.
            if (Node.TreeControl != null)
                Node.TreeControl.AutoScroll = true;
        }

        void TreeControl_AfterExpand(object sender, AdvTreeNodeEventArgs e)
        {
            if (e.Node == node)
            {
                ViewModel.IsSelected = false;
                ViewModel.IsSelected = true;
            }

            if (Node.TreeControl != null)
                Node.TreeControl.AutoScroll = true;
        }


        void nodeClick(object sender, EventArgs e)
        {
            ViewModel.IsSelected = false;
            ViewModel.IsSelected = true;
        }

        void viewModelSelected(object sender, EventArgs e)
        {
            if (ViewModel.IsSelected)
            {
                // A selected composite selects its own tree node and every descendant, replacing
                // the previous selection.
                node.TreeControl.SelectedNodes.Clear();
                SelectCompositeNode(node);
            }
        }

        private void SelectCompositeNode(DevComponents.AdvTree.Node nodeToSelect)
        {
            nodeToSelect.TreeControl.SelectedNodes.Add(nodeToSelect);
            if (nodeToSelect.HasChildNodes)
            {
                foreach (var child in nodeToSelect.Nodes)
                {
                    SelectCompositeNode(child);
                }
            }
        }

        public void Initialize(DiffViewModel mainViewModel, CompositeNodeViewModel viewModel, Side side)
        {
            this.mainViewModel = mainViewModel;
            ViewModel = viewModel;
            this.Side = side;

            // SetNode runs before the children exist, so its Update call reaches no child views
            // yet. Because merging is still false, matching rows get the default style.
            SetNode();

            viewModel.SelectionChanged += new EventHandler(viewModelSelected);
            viewModel.Expanded += new EventHandler(viewModelExpanded);
            viewModel.ViewModelChanged += new EventHandler(viewModelChanged);

            // Each child gets a view of its own kind on the same side, kept in childControls for
            // Update. Any other INodeViewModel type throws.
            foreach (INodeViewModel childNode in ViewModel.Children)
            {
                if (childNode is LeafNodeViewModel)
                {
                    LeafNodeViewModel childLeaf = childNode as LeafNodeViewModel;
                    CustomLeafNodeView childView = new CustomLeafNodeView();
                    childControls.Add(childView);
                    childView.Initialize(mainViewModel, childLeaf, side);
                    node.Nodes.Add(childView.Node);
                }
                else if (childNode is CompositeNodeViewModel)
                {
                    CompositeNodeViewModel childComp = childNode as CompositeNodeViewModel;
                    CustomCompositeNodeView childView = new CustomCompositeNodeView();
                    childControls.Add(childView);
                    childView.Initialize(mainViewModel, childComp, side);
                    node.Nodes.Add(childView.Node);
                }
                else
                    throw new Exception();
            }
            // From here on, rows that come to match after a change are shown as merged.
            merging = true;
        }

        void viewModelChanged(object sender, EventArgs e)
        {
            SetNode();
        }

        private void SetNode()
        {
            // Set header value
            node.Cells[0].Text = (Side == Side.Left) ? ViewModel.LeftName : ViewModel.RightName;

            // Differing pairs get the highlight styles. Matching ones get the merged style, or the
            // defaults of a fresh AdvTree node.
            if (ViewModel.AreNodesDifferent)
            {
                Node.FullRowBackground = true;
                Node.Style = Styles.GetStyle();
                Node.StyleSelected = Styles.GetSelectedStyle();
            }
            else
            {
                Node.FullRowBackground = true;
                Node.Style = (merging ? Styles.GetMergedStyle() : (new DevComponents.AdvTree.Node()).Style);
                Node.StyleSelected = (new DevComponents.AdvTree.Node()).StyleSelected;
            }

            Update();
        }

        void viewModelExpanded(object sender, EventArgs e)
        {
            if (ViewModel.IsExpanded)
            {
                Node.TreeControl.AutoScroll = false;
                Node.Expand();
            }
            else
                Node.Collapse();

        }

        private void expandPictureBox_Click(object sender, EventArgs e)
        {
            if(ViewModel!=null)
                ViewModel.IsExpanded = !ViewModel.IsExpanded;
        }

        void mouseDoubleClick(object sender, EventArgs e)
        {
            if (this.Side == Side.Left)
                ViewModel.MergeRight();
            else
                ViewModel.MergeLeft();
        }

        /// <summary>
        /// Drops the child views, so Update reaches none of them. The next SetNode gives equal rows
        /// the default style again.
        /// </summary>
        public void Clear()
        {
            childControls.Clear();
            merging = false;
        }

        /// <summary>
        /// Refreshes only the child views, each of which refreshes its own children; this node's
        /// own row is redrawn by SetNode.
        /// </summary>
        public void Update()
        {
            foreach (ICustomNodeView child in childControls)
            {
                child.Update();
            }
        }
    }
}
