// Replacement for DevComponents AdvTree, written from its callers (not the maker's code): a tree
// with columns, drawn by itself like a TreeView: nodes with cells (a cell may host a control),
// expand and collapse, single or multiple selection, cell editing and dragging nodes to reorder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eSelectionStyle { FullRowSelect, HighlightCells }

    /// <summary>Draws the lines between nodes; only its colour is set by the callers.</summary>
    public class NodeConnector : Component
    {
        /// <summary>
        /// This stub never draws connector lines, so LineColor has no effect; AdvTree draws the
        /// lines between nodes in this colour.
        /// </summary>
        public Color LineColor { get; set; } = SystemColors.ControlText;
    }

    /// <summary>A width given in pixels, or taken from the content when AutoSize is set.</summary>
    public class ColumnWidth
    {
        public int Absolute { get; set; } = 100;
        public bool AutoSize { get; set; }
    }

    public class ColumnHeader
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public ColumnWidth Width { get; } = new ColumnWidth();
        public bool StretchToFill { get; set; }
        internal int Left, ActualWidth;
    }

    public class ColumnHeaderCollection : CollectionBase
    {
        private readonly AdvTree _tree;

        internal ColumnHeaderCollection(AdvTree tree)
        {
            _tree = tree;
        }

        public ColumnHeader this[int index]
        {
            get { return (ColumnHeader)List[index]; }
        }

        public int Add(ColumnHeader column)
        {
            return List.Add(column);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _tree.Relayout();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            _tree.Relayout();
        }
    }

    /// <summary>A cell of a node: its text, or a control shown in its place.</summary>
    public class Cell
    {
        private string _text = "";
        private Control _hosted;

        public string Name { get; set; } = "";
        /// <summary>
        /// This stub stores StyleMouseOver but never applies it when painting, whereas AdvTree
        /// gives the cell this style while the mouse is over it.
        /// </summary>
        public ElementStyle StyleMouseOver { get; set; }
        public Node Parent { get; internal set; }
        internal Rectangle Bounds;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                Parent?.TreeControl?.Relayout();
            }
        }

        public Control HostedControl
        {
            get { return _hosted; }
            set
            {
                _hosted = value;
                Parent?.TreeControl?.Relayout();
            }
        }
    }

    public class CellCollection : CollectionBase
    {
        private readonly Node _node;

        internal CellCollection(Node node)
        {
            _node = node;
        }

        public Cell this[int index]
        {
            get { return (Cell)List[index]; }
        }

        public int Add(Cell cell)
        {
            return List.Add(cell);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Cell)value).Parent = _node;
            _node.TreeControl?.Relayout();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((Cell)value).Parent = null;
            _node.TreeControl?.Relayout();
        }

        protected override void OnClear()
        {
            foreach (Cell c in InnerList)
                if (c.HostedControl != null && c.HostedControl.Parent != null) c.HostedControl.Parent.Controls.Remove(c.HostedControl);
        }

        protected override void OnClearComplete()
        {
            _node.TreeControl?.Relayout();
        }
    }

    /// <summary>
    /// The nodes of a tree or of a node (which they then belong to), or the selected nodes of a
    /// tree (which only refers to them).
    /// </summary>
    public class NodeCollection : IEnumerable<Node>, IList
    {
        private readonly List<Node> _list = new List<Node>();
        private readonly AdvTree _tree;
        private readonly Node _node;
        private readonly AdvTree _selectionOf;

        internal NodeCollection(AdvTree tree, Node node, AdvTree selectionOf)
        {
            _tree = tree;
            _node = node;
            _selectionOf = selectionOf;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public Node this[int index]
        {
            get { return _list[index]; }
            set
            {
                var old = _list[index];
                if (old == value) return;
                _list[index] = value;
                if (!_list.Contains(old)) Detach(old);
                Attach(value);
                Changed();
            }
        }

        public int Add(Node node)
        {
            Insert(_list.Count, node);
            return _list.Count - 1;
        }

        public void Insert(int index, Node node)
        {
            if (IsOwner && node.Parent != null) node.Parent.Nodes.Remove(node);
            else if (IsOwner && node.OwnerTree != null) node.OwnerTree.Nodes.Remove(node);
            if (_selectionOf != null && _list.Contains(node)) return;
            _list.Insert(index, node);
            Attach(node);
            Changed();
        }

        public void Remove(Node node)
        {
            if (!_list.Remove(node)) return;
            Detach(node);
            Changed();
        }

        public void RemoveAt(int index)
        {
            Remove(_list[index]);
        }

        public void Clear()
        {
            var old = _list.ToArray();
            _list.Clear();
            foreach (var n in old) Detach(n);
            Changed();
        }

        public bool Contains(Node node)
        {
            return _list.Contains(node);
        }

        public int IndexOf(Node node)
        {
            return _list.IndexOf(node);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return _list.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool IsOwner
        {
            get { return _selectionOf == null; }
        }

        private void Attach(Node node)
        {
            if (!IsOwner) return;
            node.Parent = _node;
            node.OwnerTree = _tree;
        }

        private void Detach(Node node)
        {
            if (!IsOwner) return;
            node.Parent = null;
            node.OwnerTree = null;
            node.ReleaseHostedControls();
            var tree = _tree ?? _node?.TreeControl;
            tree?.Unselect(node);
        }

        private void Changed()
        {
            if (_selectionOf != null)
            {
                _selectionOf.OnSelectedNodesChanged();
                return;
            }
            (_tree ?? _node?.TreeControl)?.Relayout();
        }

        int IList.Add(object value) { return Add((Node)value); }
        bool IList.Contains(object value) { return value is Node && Contains((Node)value); }
        int IList.IndexOf(object value) { return value is Node ? IndexOf((Node)value) : -1; }
        void IList.Insert(int index, object value) { Insert(index, (Node)value); }
        void IList.Remove(object value) { if (value is Node) Remove((Node)value); }
        object IList.this[int index] { get { return this[index]; } set { this[index] = (Node)value; } }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)_list).CopyTo(array, index); }
    }

    /// <summary>A node of the tree: its cells (the first holds its text) and its child nodes.</summary>
    public class Node
    {
        private bool _expanded;

        public Node()
        {
            Cells = new CellCollection(this);
            Nodes = new NodeCollection(null, this, null);
            Cells.Add(new Cell());
        }

        public Node(string text) : this()
        {
            Text = text;
        }

        public CellCollection Cells { get; }
        public NodeCollection Nodes { get; }
        public object Tag { get; set; }
        public ElementStyle Style { get; set; }
        public ElementStyle StyleSelected { get; set; }
        public bool FullRowBackground { get; set; }
        public bool NodesColumnsHeaderVisible { get; set; }
        public Node Parent { get; internal set; }
        internal AdvTree OwnerTree { get; set; }
        internal Rectangle Bounds;
        internal Rectangle ExpandBounds;

        public string Text
        {
            get { return Cells.Count > 0 ? Cells[0].Text : ""; }
            set
            {
                if (Cells.Count == 0) Cells.Add(new Cell());
                Cells[0].Text = value;
            }
        }

        /// <summary>The tree that shows the node; null while it is in none.</summary>
        public AdvTree TreeControl
        {
            get
            {
                var n = this;
                while (n.Parent != null) n = n.Parent;
                return n.OwnerTree;
            }
        }

        public int Index
        {
            get
            {
                if (Parent != null) return Parent.Nodes.IndexOf(this);
                return OwnerTree == null ? -1 : OwnerTree.Nodes.IndexOf(this);
            }
        }

        public bool HasChildNodes
        {
            get { return Nodes.Count > 0; }
        }

        /// <summary>
        /// Expanded is internal in this stub, while AdvTree's Node exposes it publicly.
        /// </summary>
        internal bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (value) Expand(); else Collapse();
            }
        }

        /// <summary>The node shown below this one, or null.</summary>
        public Node NextVisibleNode
        {
            get
            {
                var tree = TreeControl;
                if (tree == null) return null;
                var rows = tree.VisibleNodes();
                int i = rows.IndexOf(this);
                return i >= 0 && i + 1 < rows.Count ? rows[i + 1] : null;
            }
        }

        public event EventHandler NodeClick;
        public event EventHandler NodeDoubleClick;
        public event MouseEventHandler NodeMouseDown;
        public event EventHandler NodeMouseHover;
        public event EventHandler NodeMouseLeave;

        public void Expand()
        {
            if (_expanded) return;
            var tree = TreeControl;
            tree?.RaiseBeforeExpand(this);
            _expanded = true;
            tree?.Relayout();
            tree?.RaiseAfterExpand(this);
        }

        public void Collapse()
        {
            if (!_expanded) return;
            var tree = TreeControl;
            tree?.RaiseBeforeCollapse(this);
            _expanded = false;
            tree?.Relayout();
            tree?.RaiseAfterCollapse(this);
        }

        internal void RaiseNodeClick() { NodeClick?.Invoke(this, EventArgs.Empty); }
        internal void RaiseNodeDoubleClick() { NodeDoubleClick?.Invoke(this, EventArgs.Empty); }
        internal void RaiseNodeMouseDown(MouseEventArgs e) { NodeMouseDown?.Invoke(this, e); }
        internal void RaiseNodeMouseHover() { NodeMouseHover?.Invoke(this, EventArgs.Empty); }
        internal void RaiseNodeMouseLeave() { NodeMouseLeave?.Invoke(this, EventArgs.Empty); }

        /// <summary>A copy of the node: its cells' texts, tag, styles and a copy of each child.</summary>
        public Node Copy()
        {
            var copy = new Node();
            copy.Cells.Clear();
            foreach (Cell c in Cells) copy.Cells.Add(new Cell { Name = c.Name, Text = c.Text, StyleMouseOver = c.StyleMouseOver });
            copy.Tag = Tag;
            copy.Style = Style;
            copy.StyleSelected = StyleSelected;
            copy.FullRowBackground = FullRowBackground;
            copy.NodesColumnsHeaderVisible = NodesColumnsHeaderVisible;
            copy._expanded = _expanded;
            foreach (var child in Nodes) copy.Nodes.Add(child.Copy());
            return copy;
        }

        /// <summary>Takes the hosted controls of this node and its children out of the tree.</summary>
        internal void ReleaseHostedControls()
        {
            foreach (Cell c in Cells)
                if (c.HostedControl != null && c.HostedControl.Parent != null) c.HostedControl.Parent.Controls.Remove(c.HostedControl);
            foreach (var child in Nodes) child.ReleaseHostedControls();
        }
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        internal AdvTreeNodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    /// <summary>
    /// This stub gives no Cancel flag, so BeforeExpand and BeforeCollapse handlers cannot stop the
    /// change; in AdvTree, setting Cancel does stop it.
    /// </summary>
    public class AdvTreeNodeCancelEventArgs : AdvTreeNodeEventArgs
    {
        internal AdvTreeNodeCancelEventArgs(Node node) : base(node)
        {
        }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        internal TreeNodeMouseEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class AdvTreeMultiNodeCancelEventArgs : EventArgs
    {
        internal AdvTreeMultiNodeCancelEventArgs(Node[] nodes)
        {
            Nodes = nodes;
        }

        public Node[] Nodes { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>A drop of nodes: they go into NewParentNode (null: the tree) at InsertPosition.</summary>
    public class TreeDragDropEventArgs : AdvTreeMultiNodeCancelEventArgs
    {
        internal TreeDragDropEventArgs(Node[] nodes, Node newParentNode, int insertPosition) : base(nodes)
        {
            NewParentNode = newParentNode;
            InsertPosition = insertPosition;
        }

        public Node NewParentNode { get; }
        public int InsertPosition { get; }
    }

    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);

    public class CellEditEventArgs : EventArgs
    {
        internal CellEditEventArgs(Cell cell, string newText)
        {
            Cell = cell;
            NewText = newText;
        }

        public Cell Cell { get; }
        public string NewText { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    /// <summary>The tree control.</summary>
    public class AdvTree : ScrollableControl, ISupportInitialize
    {
        private const int Indent = 16;
        private int _updating;
        private int _selecting;
        private List<Node> _rows = new List<Node>();
        private Node _anchor, _hover, _pressed;
        private Point _pressPoint;
        private TextBox _editor;
        private Cell _editedCell;
        private ElementStyle _backgroundStyle;

        public AdvTree()
        {
            Nodes = new NodeCollection(this, null, null);
            SelectedNodes = new NodeCollection(null, null, this);
            Columns = new ColumnHeaderCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            AutoScroll = true;
            AllowDrop = true;
        }

        public NodeCollection Nodes { get; }
        public NodeCollection SelectedNodes { get; }
        public ColumnHeaderCollection Columns { get; }
        public ElementStyleCollection Styles { get; } = new ElementStyleCollection();
        public ElementStyle NodeStyle { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public eSelectionStyle SelectionBoxStyle { get; set; }
        public bool MultiSelect { get; set; }
        public bool CellEdit { get; set; }
        public bool DragDropEnabled { get; set; } = true;
        /// <summary>
        /// This stub never reads this flag, and a drag always moves the nodes, whereas AdvTree can
        /// copy them when it is set.
        /// </summary>
        public bool DragDropNodeCopyEnabled { get; set; }
        /// <summary>
        /// This stub never reads this flag and has no way to drag column headers, unlike AdvTree,
        /// which lets the user reorder columns when it is set.
        /// </summary>
        public bool AllowUserToReorderColumns { get; set; }
        /// <summary>
        /// Only stored: this stub builds no node paths, while AdvTree joins node texts with this
        /// separator to form a node's full path.
        /// </summary>
        public string PathSeparator { get; set; } = "\\";
        /// <summary>
        /// Stored and never checked in this stub, unlike DotNetBar, which validates its licence
        /// from this key.
        /// </summary>
        public string LicenseKey { get; set; }
        /// <summary>
        /// Nothing in this stub paints BackgroundStyle, whereas AdvTree draws the control's
        /// background from it.
        /// </summary>
        public ElementStyle BackgroundStyle { get { return _backgroundStyle ?? (_backgroundStyle = new ElementStyle()); } }

        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeNodeMouseEventHandler NodeDoubleClick;
        public event EventHandler SelectionChanged;
        public event CellEditEventHandler AfterCellEdit;
        public event TreeDragDropEventHandler BeforeNodeDrop;
        public event AdvTreeNodeCancelEventHandler BeforeExpand;
        public event AdvTreeNodeCancelEventHandler BeforeCollapse;
        public event AdvTreeNodeEventHandler AfterExpand;
        public event AdvTreeNodeEventHandler AfterCollapse;

        /// <summary>The selected node (the last one selected when several are).</summary>
        public Node SelectedNode
        {
            get { return SelectedNodes.Count == 0 ? null : SelectedNodes[SelectedNodes.Count - 1]; }
            set
            {
                if (SelectedNodes.Count == 1 && SelectedNodes[0] == value) return;
                _selecting++;
                SelectedNodes.Clear();
                if (value != null) SelectedNodes.Add(value);
                _selecting--;
                _anchor = value;
                OnSelectedNodesChanged();
            }
        }

        /// <summary>Index of the selected node among the top-level nodes; -1 when none is.</summary>
        public int SelectedIndex
        {
            get { return SelectedNode == null ? -1 : Nodes.IndexOf(SelectedNode); }
            set { SelectedNode = value >= 0 && value < Nodes.Count ? Nodes[value] : null; }
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (_updating > 0) _updating--;
            if (_updating == 0) Relayout();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        internal void OnSelectedNodesChanged()
        {
            if (_selecting > 0) return;
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Unselect(Node node)
        {
            if (SelectedNodes.Contains(node)) SelectedNodes.Remove(node);
        }

        internal void RaiseBeforeExpand(Node node)
        {
            BeforeExpand?.Invoke(this, new AdvTreeNodeCancelEventArgs(node));
        }

        internal void RaiseBeforeCollapse(Node node)
        {
            BeforeCollapse?.Invoke(this, new AdvTreeNodeCancelEventArgs(node));
        }

        internal void RaiseAfterExpand(Node node)
        {
            AfterExpand?.Invoke(this, new AdvTreeNodeEventArgs(node));
        }

        internal void RaiseAfterCollapse(Node node)
        {
            AfterCollapse?.Invoke(this, new AdvTreeNodeEventArgs(node));
        }

        /// <summary>The nodes shown, top to bottom: children of expanded nodes follow their parent.</summary>
        internal List<Node> VisibleNodes()
        {
            var rows = new List<Node>();
            AddRows(rows, Nodes);
            return rows;
        }

        private static void AddRows(List<Node> rows, NodeCollection nodes)
        {
            foreach (var n in nodes)
            {
                rows.Add(n);
                if (n.Expanded) AddRows(rows, n.Nodes);
            }
        }

        private static int Level(Node n)
        {
            int level = 0;
            for (var p = n.Parent; p != null; p = p.Parent) level++;
            return level;
        }

        private int HeaderHeight
        {
            get { return Columns.Count > 0 ? Font.Height + 6 : 0; }
        }

        /// <summary>Computes where the columns, rows and cells are and places the hosted controls.</summary>
        internal void Relayout()
        {
            if (_updating > 0 || IsDisposed) return;
            var rows = VisibleNodes();
            foreach (var gone in _rows.Except(rows)) gone.ReleaseHostedControls();
            _rows = rows;
            int x = 0;
            ColumnHeader stretch = null;
            for (int i = 0; i < Columns.Count; i++)
            {
                var c = Columns[i];
                int w = c.Width.Absolute;
                if (c.Width.AutoSize)
                {
                    w = TextRenderer.MeasureText(c.Text, Font).Width + 8;
                    foreach (var n in rows)
                        if (i < n.Cells.Count) w = Math.Max(w, TextRenderer.MeasureText(n.Cells[i].Text, Font).Width + 8 + (i == 0 ? (Level(n) + 1) * Indent : 0));
                }
                c.Left = x;
                c.ActualWidth = w;
                x += w;
                if (c.StretchToFill && stretch == null) stretch = c;
            }
            if (stretch != null && x < ClientSize.Width)
            {
                int extra = ClientSize.Width - x;
                bool after = false;
                foreach (ColumnHeader c in Columns)
                {
                    if (after) c.Left += extra;
                    if (c == stretch) { c.ActualWidth += extra; after = true; }
                }
                x = ClientSize.Width;
            }
            int y = HeaderHeight;
            int width = x;
            foreach (var n in rows)
            {
                int h = Font.Height + 6;
                foreach (Cell c in n.Cells)
                    if (c.HostedControl != null) h = Math.Max(h, c.HostedControl.Height + 2);
                int indent = (Level(n) + 1) * Indent;
                n.ExpandBounds = n.HasChildNodes ? new Rectangle(indent - Indent + 3, y + (h - 9) / 2, 9, 9) : Rectangle.Empty;
                int cx = indent;
                for (int i = 0; i < n.Cells.Count; i++)
                {
                    var cell = n.Cells[i];
                    Rectangle r;
                    if (Columns.Count > 0)
                    {
                        if (i >= Columns.Count) r = Rectangle.Empty;
                        else
                        {
                            var col = Columns[i];
                            int left = i == 0 ? indent : col.Left;
                            r = new Rectangle(left, y, Math.Max(0, col.Left + col.ActualWidth - left), h);
                        }
                    }
                    else
                    {
                        int w = cell.HostedControl != null ? cell.HostedControl.Width : TextRenderer.MeasureText(cell.Text, Font).Width + 8;
                        r = new Rectangle(cx, y, w, h);
                        cx += w + 4;
                    }
                    cell.Bounds = r;
                    width = Math.Max(width, r.Right);
                }
                n.Bounds = new Rectangle(0, y, Math.Max(width, ClientSize.Width), h);
                y += h;
            }
            AutoScrollMinSize = new Size(width, y);
            PlaceHostedControls();
            Invalidate();
        }

        private void PlaceHostedControls()
        {
            var offset = AutoScrollPosition;
            foreach (var n in _rows)
            {
                foreach (Cell c in n.Cells)
                {
                    var control = c.HostedControl;
                    if (control == null) continue;
                    if (c.Bounds.IsEmpty)
                    {
                        control.Visible = false;
                        continue;
                    }
                    if (control.Parent != this)
                    {
                        // The cell places the control: a Dock would spread it over the whole tree.
                        control.Dock = DockStyle.None;
                        Controls.Add(control);
                        // Bindings added before the control was hosted bind now (Mono does not tell the control).
                        control.BindingContext = BindingContext;
                    }
                    control.Bounds = new Rectangle(c.Bounds.X + offset.X + 1, c.Bounds.Y + offset.Y + 1, Math.Max(0, c.Bounds.Width - 2), control.Height);
                    control.Visible = true;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Relayout();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            PlaceHostedControls();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_updating > 0) return;
            var g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            foreach (var n in _rows)
            {
                bool selected = SelectedNodes.Contains(n);
                var style = selected && n.StyleSelected != null ? n.StyleSelected : n.Style ?? NodeStyle;
                if (selected && (n.StyleSelected == null || n.StyleSelected.BackColor.IsEmpty))
                {
                    var r = SelectionBoxStyle == eSelectionStyle.FullRowSelect || n.FullRowBackground ? n.Bounds : n.Cells.Count > 0 ? n.Cells[0].Bounds : n.Bounds;
                    g.FillRectangle(SystemBrushes.Highlight, r);
                }
                else if (style != null && !style.BackColor.IsEmpty)
                {
                    using (var b = new SolidBrush(style.BackColor))
                        g.FillRectangle(b, n.FullRowBackground ? n.Bounds : n.Cells.Count > 0 ? n.Cells[0].Bounds : n.Bounds);
                }
                var color = selected ? SystemColors.HighlightText : style != null && !style.TextColor.IsEmpty ? style.TextColor : ForeColor;
                if (!n.ExpandBounds.IsEmpty)
                {
                    var eb = n.ExpandBounds;
                    g.DrawRectangle(SystemPens.ControlDark, eb);
                    g.DrawLine(SystemPens.ControlText, eb.Left + 2, eb.Top + 4, eb.Right - 2, eb.Top + 4);
                    if (!n.Expanded) g.DrawLine(SystemPens.ControlText, eb.Left + 4, eb.Top + 2, eb.Left + 4, eb.Bottom - 2);
                }
                foreach (Cell c in n.Cells)
                {
                    if (c.HostedControl != null || c.Bounds.IsEmpty) continue;
                    TextRenderer.DrawText(g, c.Text, Font, new Rectangle(c.Bounds.X + 2, c.Bounds.Y, c.Bounds.Width - 2, c.Bounds.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
            }
            g.ResetTransform();
            if (Columns.Count > 0)
            {
                var header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, header);
                foreach (ColumnHeader c in Columns)
                {
                    var r = new Rectangle(c.Left + AutoScrollPosition.X, 0, c.ActualWidth, HeaderHeight);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    TextRenderer.DrawText(g, c.Text, Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
            }
        }

        private Node NodeAt(Point client)
        {
            var p = new Point(client.X - AutoScrollPosition.X, client.Y - AutoScrollPosition.Y);
            if (client.Y < HeaderHeight) return null;
            foreach (var n in _rows)
                if (p.Y >= n.Bounds.Top && p.Y < n.Bounds.Bottom) return n;
            return null;
        }

        private Point ToTree(Point client)
        {
            return new Point(client.X - AutoScrollPosition.X, client.Y - AutoScrollPosition.Y);
        }

        /// <summary>Selects a node as a click does: Ctrl adds or removes it, Shift takes the range from the last one.</summary>
        private void ClickSelect(Node n, Keys modifiers)
        {
            if (MultiSelect && (modifiers & Keys.Control) != 0)
            {
                if (SelectedNodes.Contains(n)) SelectedNodes.Remove(n); else SelectedNodes.Add(n);
                _anchor = n;
                return;
            }
            if (MultiSelect && (modifiers & Keys.Shift) != 0 && _anchor != null && _rows.Contains(_anchor))
            {
                int a = _rows.IndexOf(_anchor), b = _rows.IndexOf(n);
                _selecting++;
                SelectedNodes.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) SelectedNodes.Add(_rows[i]);
                _selecting--;
                OnSelectedNodesChanged();
                return;
            }
            SelectedNode = n;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            EndEdit(true);
            var n = NodeAt(e.Location);
            _pressed = n;
            _pressPoint = e.Location;
            if (n == null) return;
            n.RaiseNodeMouseDown(e);
            if (n.ExpandBounds.Contains(ToTree(e.Location)))
            {
                n.Expanded = !n.Expanded;
                _pressed = null;
                return;
            }
            bool wasOnlySelected = SelectedNodes.Count == 1 && SelectedNodes[0] == n;
            if (e.Button == MouseButtons.Left || !SelectedNodes.Contains(n))
            {
                if (!(e.Button == MouseButtons.Left && SelectedNodes.Contains(n) && ModifierKeys == Keys.None && SelectedNodes.Count > 1))
                    ClickSelect(n, ModifierKeys);
            }
            n.RaiseNodeClick();
            NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(n));
            if (wasOnlySelected && e.Button == MouseButtons.Left && e.Clicks == 1 && CellEdit) _editPending = n;
        }

        private Node _editPending;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var n = NodeAt(e.Location);
            if (_editPending != null && n == _editPending) BeginEdit(n);
            _editPending = null;
            _pressed = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            _editPending = null;
            var n = NodeAt(e.Location);
            if (n == null || n.ExpandBounds.Contains(ToTree(e.Location))) return;
            n.RaiseNodeDoubleClick();
            NodeDoubleClick?.Invoke(this, new TreeNodeMouseEventArgs(n));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var n = NodeAt(e.Location);
            if (n != _hover)
            {
                _hover?.RaiseNodeMouseLeave();
                _hover = n;
                _hover?.RaiseNodeMouseHover();
            }
            if (_pressed != null && e.Button == MouseButtons.Left && DragDropEnabled && SelectedNodes.Count > 0)
            {
                var drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - _pressPoint.X) > drag.Width || Math.Abs(e.Y - _pressPoint.Y) > drag.Height)
                {
                    _pressed = null;
                    _editPending = null;
                    DoDragDrop(SelectedNodes.ToArray(), DragDropEffects.Move);
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover?.RaiseNodeMouseLeave();
            _hover = null;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (DragDropEnabled && e.Data.GetData(typeof(Node[])) is Node[]) e.Effect = DragDropEffects.Move;
        }

        /// <summary>Moves the dragged nodes before or after the node under the drop point, unless BeforeNodeDrop cancels.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var nodes = e.Data.GetData(typeof(Node[])) as Node[];
            if (!DragDropEnabled || nodes == null || nodes.Length == 0) return;
            var client = PointToClient(new Point(e.X, e.Y));
            var target = NodeAt(client);
            Node parent = null;
            int position = Nodes.Count;
            if (target != null)
            {
                if (nodes.Contains(target)) return;
                parent = target.Parent;
                position = target.Index + (ToTree(client).Y > target.Bounds.Top + target.Bounds.Height / 2 ? 1 : 0);
            }
            var args = new TreeDragDropEventArgs(nodes, parent, position);
            BeforeNodeDrop?.Invoke(this, args);
            if (args.Cancel) return;
            var into = parent == null ? Nodes : parent.Nodes;
            BeginUpdate();
            foreach (var n in nodes)
            {
                if (n.Parent == parent && n.Index >= 0 && n.Index < position) position--;
                var from = n.Parent == null ? n.OwnerTree?.Nodes : n.Parent.Nodes;
                from?.Remove(n);
                into.Insert(Math.Min(position, into.Count), n);
                position++;
            }
            _selecting++;
            foreach (var n in nodes) SelectedNodes.Add(n);
            _selecting--;
            EndUpdate();
            OnSelectedNodesChanged();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            var n = SelectedNode;
            int i = n == null ? -1 : _rows.IndexOf(n);
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (i > 0) ClickSelect(_rows[i - 1], e.Modifiers & Keys.Shift);
                    break;
                case Keys.Down:
                    if (i + 1 < _rows.Count) ClickSelect(_rows[i + 1], e.Modifiers & Keys.Shift);
                    break;
                case Keys.Left:
                    if (n != null && n.Expanded) n.Collapse();
                    else if (n?.Parent != null) SelectedNode = n.Parent;
                    break;
                case Keys.Right:
                    if (n != null && n.HasChildNodes) n.Expand();
                    break;
                case Keys.F2:
                    if (n != null && CellEdit) BeginEdit(n);
                    break;
            }
        }

        /// <summary>Edits the text of the node's first cell in a text box over it.</summary>
        private void BeginEdit(Node n)
        {
            if (!CellEdit || n.Cells.Count == 0 || n.Cells[0].HostedControl != null) return;
            EndEdit(true);
            _editedCell = n.Cells[0];
            var b = _editedCell.Bounds;
            _editor = new TextBox { Text = _editedCell.Text, Bounds = new Rectangle(b.X + AutoScrollPosition.X, b.Y + AutoScrollPosition.Y, Math.Max(60, b.Width), b.Height) };
            _editor.KeyDown += (s, a) =>
            {
                if (a.KeyCode == Keys.Enter) { a.Handled = true; a.SuppressKeyPress = true; EndEdit(true); }
                else if (a.KeyCode == Keys.Escape) { a.Handled = true; a.SuppressKeyPress = true; EndEdit(false); }
            };
            _editor.LostFocus += (s, a) => EndEdit(true);
            Controls.Add(_editor);
            _editor.Focus();
            _editor.SelectAll();
        }

        /// <summary>Ends editing; when kept, AfterCellEdit may change or refuse the new text.</summary>
        private void EndEdit(bool keep)
        {
            var editor = _editor;
            var cell = _editedCell;
            if (editor == null) return;
            _editor = null;
            _editedCell = null;
            Controls.Remove(editor);
            editor.Dispose();
            if (!keep || cell.Parent == null) return;
            var args = new CellEditEventArgs(cell, editor.Text);
            AfterCellEdit?.Invoke(this, args);
            if (!args.Cancel) cell.Text = args.NewText;
            Focus();
        }
    }
}

namespace DevComponents.DotNetBar
{
    public class ElementStyleCollection : System.Collections.CollectionBase
    {
        public int Add(ElementStyle style)
        {
            return List.Add(style);
        }
    }
}
