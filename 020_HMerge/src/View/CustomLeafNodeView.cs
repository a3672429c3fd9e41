/*
 * Shows one side of a LeafNodeViewModel as an AdvTree row with name and value cells, coloured by
 * whether the two sides differ or have been merged. Mouse-down selects the pair, and double-click
 * merges toward the other side. Hovering shows a floating GraphicsView with both sides' graphics
 * controls. Initialize must run before the node is used, since the handlers read ViewModel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.AdvTree;

namespace HMerge.View
{
    public class CustomLeafNodeView : ICustomNodeView
    {

        /// <summary>
        /// Once ViewModelChanged sets it, it stays true, so a row that later matches keeps the
        /// merged style.
        /// </summary>
        private bool merging = false;
        private DevComponents.AdvTree.Node node;
        private ViewGraphics.GraphicsView graph;

        public DevComponents.AdvTree.Node Node
        {
            get { return node; }
        }
        public LeafNodeViewModel ViewModel { get; private set; }
        public Side Side { get; private set; }

        public CustomLeafNodeView()
        {
            node = new DevComponents.AdvTree.Node();
            node.Tag = this;

            node.Cells.Clear();
            node.Cells.Add(new DevComponents.AdvTree.Cell());
            node.Cells.Add(new DevComponents.AdvTree.Cell());

            node.NodesColumnsHeaderVisible = false;

            node.NodeMouseDown += new MouseEventHandler(nodeNodeMouseDown);
            node.NodeDoubleClick += new EventHandler(nodeDoubleClick);
            node.NodeMouseHover += new EventHandler(node_NodeMouseHover);
            node.NodeMouseLeave += new EventHandler(node_NodeMouseLeave);
        }

        void node_NodeMouseHover(object sender, EventArgs e)
        {
            UserControl leftCont = null;
            UserControl rightCont = null;
                
            if (ViewModel.LeftNode != null && ViewModel.LeftBaseNode.GraphicsElement != null)
                leftCont = ViewModel.LeftBaseNode.GraphicsElement.GetControl();

            if (ViewModel.RightBaseNode != null && ViewModel.RightBaseNode.GraphicsElement != null)
                rightCont = ViewModel.RightBaseNode.GraphicsElement.GetControl();

            if (leftCont != null || rightCont != null)
            {
                // The popup window is created on the first hover that has a graphic and is then
                // reused; SetGraphs swaps in the current controls.
                if (graph == null)
                {
                    graph = new ViewGraphics.GraphicsView(leftCont, rightCont);
                    graph.Text = string.Empty;
                    graph.ControlBox = false;
                    graph.ShowInTaskbar = false;
                    graph.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                }

                graph.SetGraphs(leftCont, rightCont);

                int x = Cursor.Position.X;
                int y = Cursor.Position.Y;

                Rectangle sContFromScreen = Screen.PrimaryScreen.Bounds;

                int dUp = y - sContFromScreen.Top;
                int dDown = sContFromScreen.Bottom - y;

                // The popup opens below the cursor in the upper half of the primary screen and
                // above it otherwise. With a 1080-pixel screen and y = 900, dUp 900 exceeds dDown
                // 180, so Top = 900 - 390 = 510.
                if (dUp < dDown)
                    graph.Top = y + 30;
                else
                    graph.Top = y - 390;

                // The popup is centred on the cursor and then kept 10 pixels inside each edge. On
                // a 1920-wide screen with x = 1900 and width 400, Left 1700 gives Right 2100, so
                // Left becomes 1700 - 180 - 10 = 1510.
                graph.Left = x - (graph.Width / 2);

                if (graph.Left < 10)
                    graph.Left = 10;
                if (graph.Right > sContFromScreen.Right - 10)
                    graph.Left = graph.Left - (graph.Right - sContFromScreen.Right) - 10;

                graph.Show();
            }
        }

        void node_NodeMouseLeave(object sender, EventArgs e)
        {
            if(graph != null)
                graph.Hide();
        }

        void nodeDoubleClick(object sender, EventArgs e)
        {
            if (this.Side == Side.Right)
                ViewModel.MergeLeft();
            else
                ViewModel.MergeRight();

            // The popup is hidden after merging, since the values it showed may have changed.
            if (graph != null)
                graph.Hide();
        }

        void nodeNodeMouseDown(object sender, MouseEventArgs e)
        {
            // Through the view model's setter, this also becomes DiffViewModel's selection.
            ViewModel.IsSelected = true;
        }

        public void Initialize(DiffViewModel mainViewModel, LeafNodeViewModel viewModel, Side side)
        {
            this.ViewModel = viewModel;
            this.Side = side;

            ViewModel.Selected += new EventHandler(ViewModelSelected);
            ViewModel.ViewModelChanged += new LeafNodeEventHandler(ViewModelChanged);

            SetNodes();

        }

        void ViewModelChanged(object sender, LeafNodeViewModel.LeafNodeEventArgs e)
        {
            // Marks the row as merged when a side appears, disappears or changes its value text.
            // Replacing a leaf with one of equal text, such as 5 by another 5, leaves it unmarked.
            if (!merging)
            {
                if (e.OldValue == null)
                {
                    if (e.NewValue == null)
                        merging = false;
                    else
                        merging = true;
                }
                else // Old value not null
                {
                    if (e.NewValue == null)
                        merging = true;
                    else if (e.OldValue.Value.ToString() != e.NewValue.Value.ToString())
                        merging = true;
                    else 
                        merging = false;
                }
            }

            SetNodes();
        }

        private void SetNodes()
        {
            // Set new values
            node.Cells[0].Text = (Side == Side.Left) ? ViewModel.LeftName : ViewModel.RightName;
            // A missing leaf or a null value gets null text from ValueOf.
            node.Cells[1].Text = (Side == Side.Left) ? ViewModel.LeftValue : ViewModel.RightValue;

            if (ViewModel.AreNodesDifferent)
            {
                Node.FullRowBackground = true;
                Node.Style = Styles.GetStyle();
                Node.StyleSelected = Styles.GetSelectedStyle();
            }
            else
            {
                Node.FullRowBackground = true;
                // The default styles come from a fresh AdvTree node, which undoes any highlight
                // set earlier.
                Node.Style = (merging ? Styles.GetMergedStyle() : (new DevComponents.AdvTree.Node()).Style);
                Node.StyleSelected = (new DevComponents.AdvTree.Node()).StyleSelected;
            }
        }

        void ViewModelSelected(object sender, EventArgs e)
        {
            if (ViewModel.IsSelected)
            {
                // Unlike the composite view, only this row is selected.
                node.TreeControl.SelectedNodes.Clear();
                node.TreeControl.SelectedNodes.Add(node);
            }
        }
        public void Update()
        {
            SetNodes();
        }


    }
}
