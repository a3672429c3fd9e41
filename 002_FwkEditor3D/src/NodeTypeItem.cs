/*
 * Shows one node type reference as a row in a list box and carries out the row's actions. The row
 * shows the type's description, ID code, an error or normal icon and a linked marker, and it
 * reaches its host list through Parent.Parent for hover tracking, selection, check updates and
 * initialization notices. Hovering shows the apply, edit and delete buttons. Delete slides open a
 * confirmation panel driven by t_animation, and confirming it detaches every vertex of this type
 * and removes the type. Apply and edit write the type into the framework, rebuild the wireframe
 * model object and reselect the prior nodes so the views refresh.
 */
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FwkEditor3D
{
    public partial class NodeTypeItem : UserControl, Presentation.Winforms.ListBoxItem
    {
        /// <summary>
        /// Milliseconds elapsed in the current delete-panel animation, advanced by the timer
        /// Interval on each tick and clamped to openingSpeed.
        /// </summary>
        private int animationState;
        /// <summary>
        /// Length in milliseconds of one open or close animation; with the 10 ms timer interval
        /// this is 20 ticks to go between 0 and 112 px.
        /// </summary>
        private const int openingSpeed = 200;
        private bool selected;
        /// <summary>
        /// Shortcut to the MainForm's framework, so MainForm must be set before any handler that
        /// uses it runs, or the access throws NullReferenceException.
        /// </summary>
        private Framework3D.VirtualDatabase.Framework Framework3D
        {
            get { return this.MainForm.Framework3D; }
        }

        public MainForm MainForm 
        { 
            get; 
            set; 
        }

        public NodeTypeReferencePtr NodeType 
        { 
            get; 
            set; 
        }

        public bool AllowCheckBoxVisible
        {
            get;
            set;
        }

        /// <summary>
        /// The setter shows the action buttons only while the delete panel is fully collapsed
        /// (Width 0), so asking for true while it is open reads back false. The checkbox follows:
        /// it shows when allowed and either the actions show or CheckBoxVisible is set.
        /// </summary>
        public bool ShowActions
        {
            get
            {
                return this.p_functions.Visible;
            }
            set
            {
                this.p_functions.Visible = value && (p_delete.Width==0);
                this.cb_check.Visible = AllowCheckBoxVisible && (this.p_functions.Visible || checkBoxVisible);
            }
        }

        /// <summary>
        /// Marks selection by painting the 8 px lb_selected strip in the brand color and the row in
        /// the Control color; unselected rows use the Window color for both.
        /// </summary>
        public bool Selected 
        { 
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                if (selected)
                {
                    lb_selected.BackColor = HN_Utils.GetBrandColor();
                    p_main.BackColor = System.Drawing.SystemColors.Control;
                }
                else
                {
                    lb_selected.BackColor = SystemColors.Window;
                    p_main.BackColor = SystemColors.Window;
                }
            }
        }

        /// <summary>
        /// Writes only when the value differs, so cb_check_CheckedChanged and the list's check
        /// update run only on a real change.
        /// </summary>
        public bool Checked
        {
            get
            {
                return cb_check.Checked;
            }
            set
            {
                if (cb_check.Checked != value)
                {
                    cb_check.Checked = value;
                }
            }
        }

        private bool checkBoxVisible;
        /// <summary>
        /// Besides the flag, the checkbox also shows while the mouse pointer is inside this
        /// control. The screen position is converted to client coordinates; for a 433x40 row, a
        /// cursor at (10,20) keeps it visible even when the flag is false.
        /// </summary>
        public bool CheckBoxVisible
        {
            get { return checkBoxVisible; }
            set 
            {
                this.checkBoxVisible = value;
                var cursor = PointToClient(Control.MousePosition);
                this.cb_check.Visible = AllowCheckBoxVisible && (checkBoxVisible || (cursor.X >= 0 && cursor.X < this.Width && cursor.Y >= 0 && cursor.Y < this.Height));
            }
        }

        /// <summary>
        /// Changing this fires bt_apply_EnabledChanged, which swaps in the grayed or normal image.
        /// </summary>
        public bool BtApplyEnabled
        {
            get
            {
                return this.bt_apply.Enabled;
            }
            set
            {
                this.bt_apply.Enabled = value;
            }
        }

        public bool Error
        {
            get
            {
                return this.pb_error.Visible;
            }
            set
            {
                this.pb_error.Visible = value;
            }
        }

        /// <summary>
        /// Direction of the next delete-panel animation: true grows the panel from 0 to 112 px,
        /// false shrinks it back.
        /// </summary>
        bool opening = true;
        public NodeTypeItem()
        {
            InitializeComponent();
            // pb_error and pb_icon sit at the same spot (32,3), so the error icon starts hidden
            // and ValidateItem later shows one or the other.
            Error = false;
        }

        /// <summary>
        /// Cleared by InvalidateItem and set at the end of ValidateItem; while false, ValidateItem
        /// may rebuild the type's model object.
        /// </summary>
        private bool IsItemValid { get; set; }

        public void OnInitItem(Object Item)
        {
            // An item that is not a NodeTypeReferencePtr leaves NodeType null through the as cast,
            // and ValidateItem then does nothing.
            this.NodeType = Item as NodeTypeReferencePtr;
            InvalidateItem();
        }

        public void InvalidateItem()
        {
            this.IsItemValid = false;
        }

        public void ValidateItem()
        {
            if (this.NodeType != null)
            {
                this.lb_name.Text = this.NodeType.Description;
                this.lb_description.Text = this.NodeType.IDcode;
                this.p_linked.Visible = NodeType.IsUsed;

                // Disable edition of generic (---) item or no editable item when client
                if (NodeType.Name.StartsWith("---") || !NodeType.Editable && HN_UserConfiguration.GetInstance().IsClient())
                {
                    // Because && binds tighter than ||, this runs for any "---" name, or for a
                    // non-editable type in a client configuration. Disabling also swaps in grayed
                    // images through the EnabledChanged handlers, and this method never re-enables
                    // the buttons.
                    bt_edit.Enabled = false;
                    pb_delete.Enabled = false;
                }

                // The row is looked up two levels below the ListBox; if the grandparent is another
                // kind of control, the notification is skipped.
                Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
                if (listBox != null)
                {
                    listBox.OnItemInitialized(this);
                }

                if (!this.IsItemValid && this.MainForm != null && !this.NodeType.IsModelObjectValid)
                {
                    // The error list is emptied first, so after the update it holds only the
                    // results of this pass, which then pick the error or normal icon.
                    this.NodeType.Errors.Clear();
                    this.NodeType.UpdateModelObject(this.MainForm.Framework3D.CFramework, this.NodeType.Errors);
                }

                this.pb_error.Visible = this.NodeType.Errors.Count > 0;
                this.pb_icon.Visible = !this.pb_error.Visible;

                this.IsItemValid = true;
            }
        }

        /// <summary>
        /// Starts unselected with the actions hidden and the delete panel collapsed; the zero width
        /// is what lets a later ShowActions = true take effect.
        /// </summary>
        private void GenericListBox_Load(object sender, EventArgs e)
        {
            this.Selected = false;
            this.ShowActions = false;
            p_delete.Width = 0;
        }

        /// <summary>
        /// Shared by most child controls. It records this row as the hovered item when the event
        /// point lies strictly inside this row's size, so a point at X or Y 0 is ignored.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.X > 0 && e.X < this.Width && e.Y > 0 && e.Y < this.Height)
            {
                Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
                if (listBox != null)
                {
                    listBox.MousedItem = this;
                }
            }
        }

        /// <summary>
        /// First asks every sibling row to close its delete panel; CloseDelete acts only on a panel
        /// that is fully open and idle, so this row, at width 0, is unaffected. Then it hides the
        /// actions and starts the opening animation from 0.
        /// </summary>
        private void pb_delete_Click(object sender, EventArgs e)
        {
            foreach (Control control in this.Parent.Controls)
            {
                Presentation.Winforms.ListBoxItem item = control as Presentation.Winforms.ListBoxItem;
                if (item != null)
                {
                    item.CloseDelete();
                }
            }
            ShowActions = false;
            opening = true;
            this.p_functions.Visible = false;
            animationState = 0;
            this.t_animation.Enabled = true;
        }

        /// <summary>
        /// Integer math: after 5 ticks animationState is 50, so opening gives 112*50/200 = 28 px
        /// and closing gives 112-28 = 84 px. Clamping at 200 ends at exactly 112 or 0 and stops the
        /// timer. Once closed, the actions return only if the list still has this row as the
        /// hovered item.
        /// </summary>
        private void t_animation_Tick(object sender, EventArgs e)
        {
            this.animationState += this.t_animation.Interval;

            if (this.animationState >= openingSpeed)
            {
                this.animationState = openingSpeed;
                this.t_animation.Enabled = false;
            }

            if (opening)
            {
                this.p_delete.Width = 112 * this.animationState / openingSpeed;
            }
            else
            {
                this.p_delete.Width = 112 - (112 * this.animationState / openingSpeed);
            }

            if (p_delete.Width == 0)
            {
                Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
                if (listBox != null)
                {
                    this.ShowActions = listBox.MousedItem == this;
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// Splits the panel evenly between cancel and confirm, e.g. 28 px gives 14 px each.
        /// </summary>
        private void p_delete_Resize(object sender, EventArgs e)
        {
            this.pb_redDelete.Width = this.pb_cancel.Width = this.p_delete.Width / 2;
        }

        private void pb_cancel_Click(object sender, EventArgs e)
        {
            CloseDelete();
        }

        /// <summary>
        /// Acts only on a fully open, idle panel, so a call during the opening animation is
        /// ignored.
        /// </summary>
        public void CloseDelete()
        {
            if (p_delete.Width == 112 && !t_animation.Enabled)
            {
                opening = false;
                this.p_functions.Visible = false;
                animationState = 0;
                this.t_animation.Enabled = true;
            }
        }

        private void pb_redDelete_Click(object sender, EventArgs e)
        {
            // Disable generic (---) item
            if (NodeType.Name.StartsWith("---")) return;

            var nodes = new List<Welnevan.Wireframe.WireframeElement>();
            // The current selection is copied before the type is removed and passed back to
            // SelectElements at the end to refresh the 3D view.
            nodes.AddRange(this.MainForm.selectTool.SelectedNodes);

            // Reset all nodes with this node's type
            var vertices = this.Framework3D.ListElement(this.NodeType);
            // Vertices of this type are reassigned to null and their model objects invalidated
            // before the type leaves the list at the top of MainForm.NodeTypes.
            this.Framework3D.ReassignNodeType(null, vertices);
            foreach (var vertex in vertices)
            {
                vertex.InvalidateModelObject();
            }

            this.MainForm.NodeTypes.Peek().Remove(this.NodeType);
            this.MainForm.clearErrors();
            this.Framework3D.UpdateWireframeModelObject(new M_NoError());

            // Refresh the 3D view
            this.MainForm.SelectElements(nodes);
        }

        /// <summary>
        /// Only left clicks select. The list gets this row, true when the list is single-select or
        /// this row is not yet selected, and whether Ctrl is held.
        /// </summary>
        private void p_main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
            if (listBox != null)
            {
                listBox.SelectItem(this, !listBox.MultiSelection || !Selected || e.Button == MouseButtons.Right, Control.ModifierKeys.HasFlag(Keys.Control));
            }
        }

        /// <summary>
        /// Any change of the check state asks the host list to recompute checkbox visibility.
        /// </summary>
        private void cb_check_CheckedChanged(object sender, EventArgs e)
        {
            Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
            if (listBox != null)
            {
                listBox.UpdateCheckVisibility(false);
            }
        }

        /// <summary>
        /// Does nothing without selected nodes. Each selected node is cast to HydroWireframeVertex
        /// in the loop, so any other element type throws InvalidCastException.
        /// </summary>
        private void bt_apply_Click(object sender, EventArgs e)
        {
            var nodes = this.MainForm.selectTool.SelectedNodes;
            if (nodes.Count() > 0)
            {
                this.Framework3D.ApplyNodeType(this.NodeType, nodes);
                foreach (Framework3D.Geometry.HydroWireframeVertex n in nodes)
                {
                    n.InvalidateGeometry();
                    n.InvalidateModelObject();
                }

                // Keep track of all previous selected nodes
                var existingSelectedNodes = new List<WireframeElement>();
                // The selection is copied before DeselectAll and reselected after the model and
                // scene update, so the panels show the new type; the first node also goes to the
                // edge panel.
                existingSelectedNodes.AddRange(this.MainForm.selectTool.SelectedNodes);

                // Clear everything that is selected
                this.MainForm.selectTool.DeselectAll();

                this.MainForm.clearErrors();
                this.Framework3D.UpdateWireframeModelObject(new M_NoError());

                this.MainForm.TPFormNode.InvalidateItems();
                this.MainForm.Scene.Update();

                // Update the currently selected nodes
                this.MainForm.SelectElements(existingSelectedNodes);

                this.MainForm.panel_3D1.Invalidate();

                // Update the control panel
                if (existingSelectedNodes.Count > 0)
                {
                    this.MainForm.TPFormEdge.ElementSelected(existingSelectedNodes[0]);
                }
            }
        }

        /// <summary>
        /// Also wired to p_main's double click. BeginInvoke posts the edit to the message loop, so
        /// it runs after the current mouse event completes.
        /// </summary>
        private void bt_edit_Click(object sender, EventArgs e)
        {
            BeginInvoke(new ClickDelegate(safe_bt_edit_Click), new Object[] { sender, e });
        }

        private void safe_bt_edit_Click(object sender, EventArgs e)
        {
            // Errors from the wireframe rebuild after a successful edit are collected here.
            var nodeTypeError = new M_Error();

            // Disable generic (---) item
            if (NodeType.Name.StartsWith("---")) return;
            
            Presentation.Winforms.ListBox listBox = this.Parent.Parent as Presentation.Winforms.ListBox;
            if (listBox != null)
            {
                listBox.SelectItem(this.NodeType, true);
            }

            var nodes = new List<Welnevan.Wireframe.WireframeElement>();
            nodes.AddRange(this.MainForm.selectTool.SelectedNodes);

            // The vertices are listed before editing, so the same set is reassigned to the edited
            // type afterwards. Everything below runs only when the editor returns true, and the
            // list reselects the type either way.
            var vertices = this.Framework3D.ListElement(this.NodeType);
            if (global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.Edit(this.Framework3D.CFramework, this.NodeType))
            {
                NodeType.Errors.Clear();
                this.NodeType.InvalidateModelObject();
                this.NodeType.UpdateModelObject(this.Framework3D.CFramework, this.NodeType.Errors);

                this.Framework3D.ReassignNodeType(this.NodeType, vertices);
                foreach (var vertex in vertices)
                {
                    vertex.InvalidateModelObject();
                }

                this.MainForm.clearErrors();
                this.Framework3D.UpdateWireframeModelObject(nodeTypeError);
                this.MainForm.Scene.Update();
                this.MainForm.GridDimensionTool.InvalidateViews();

                // Deselect all currently selected nodes
                this.MainForm.selectTool.DeselectAll();
                this.MainForm.GridDimensionTool.UpdateViews(true);
                this.MainForm.updateInfillSymbolDisplay();

                this.MainForm.panel_3D1.Invalidate();
                
                // Update the currently selected nodes
                this.MainForm.SelectElements(nodes);
                this.lb_name.Text = this.NodeType.Description;
                this.lb_description.Text = this.NodeType.IDcode;
                this.pb_error.Visible = this.NodeType.Errors.Count > 0;
                this.pb_icon.Visible = !this.pb_error.Visible;
            }

            if (listBox != null)
            {
                listBox.SelectItem(this.NodeType, true);
            }
        }

        private void pb_error_Click(object sender, EventArgs e)
        {
            // Shows this type's current error list in a modal dialog.
            var form = new TypeReferenceErrorForm();
            form.Errors = this.NodeType.Errors;
            form.ShowDialog();
        }
        

        /// <summary>
        /// This handler and the two below swap each button's image for its grayed version when
        /// disabled and back when enabled.
        /// </summary>
        private void bt_edit_EnabledChanged(object sender, EventArgs e)
        {
            if (bt_edit.Enabled)
            {
                bt_edit.Image = Properties.Resources.Edit_File_24;
            }
            else
            {
                bt_edit.Image = Properties.Resources.Edit_File_g_24;
            }
        }

        private void pb_delete_EnabledChanged(object sender, EventArgs e)
        {
            if (pb_delete.Enabled)
            {
                pb_delete.Image = Properties.Resources.Trash_24;
            }
            else
            {
                pb_delete.Image = Properties.Resources.Trash_g_24;
            }
        }

        private void bt_apply_EnabledChanged(object sender, EventArgs e)
        {
            if (bt_apply.Enabled)
            {
                bt_apply.Image = Properties.Resources.Ok_24;
            }
            else
            {
                bt_apply.Image = Properties.Resources.Ok_24_g;
            }
        }

        /// <summary>
        /// Same effect as the BtApplyEnabled setter.
        /// </summary>
        public void SetApply_Enabled(bool value)
        {
            bt_apply.Enabled = value;
        }

        private void p_linked_Click(object sender, EventArgs e)
        {
            // Selects every element currently using this type; the link marker that triggers this
            // is visible only when the type is in use.
            var vertices = this.Framework3D.ListElement(NodeType).ToList().Cast<Welnevan.Wireframe.WireframeElement>().ToList();
            this.MainForm.ClearSelection();
            this.MainForm.SelectElements(vertices);
            this.MainForm.panel_3D1.Invalidate();
        }
    }
}
