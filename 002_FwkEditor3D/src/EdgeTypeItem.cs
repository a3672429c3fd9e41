/*
 * Shows one edge type reference as a row in a list: its description and code, a link icon when the
 * type is in use, an error icon, a checkbox and three actions (apply, edit, delete). The
 * containing ListBox is always reached as Parent.Parent and is told about hovering, selection,
 * checkbox changes and initialization. Delete works in two steps: the trash icon slides open a red
 * confirm panel driven by t_animation, and only the red button in that panel removes the type.
 * Apply, edit and delete change the wireframe through MainForm, then rebuild the model, refresh
 * the scene and restore the edge selection.
 */
using Framework3D.VirtualDatabase;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Presentation.Winforms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ListBox = Presentation.Winforms.ListBox;

namespace FwkEditor3D
{
    public partial class EdgeTypeItem : UserControl, ListBoxItem
    {
        /// <summary>
        /// Reads through MainForm, so MainForm must be set before any handler that uses Framework3D
        /// runs, or a NullReferenceException follows.
        /// </summary>
        private Framework Framework3D
        {
            get
            {
                return MainForm.Framework3D;
            }
        }
        public MainForm MainForm { get; set; }

        public EdgeTypeReferencePtr EdgeType { get; set; }
        public bool AllowCheckBoxVisible { get; set; }


        /// <summary>
        /// The setter shows the action buttons only while the delete panel is fully collapsed
        /// (width 0), so the two never show together. The checkbox needs AllowCheckBoxVisible and
        /// either visible actions or a forced CheckBoxVisible.
        /// </summary>
        public bool ShowActions
        {
            get
            {
                return p_functions.Visible;
            }
            set
            {
                p_functions.Visible = value && p_delete.Width == 0;
                cb_check.Visible = AllowCheckBoxVisible && (p_functions.Visible || checkBoxVisible);
            }
        }

        /// <summary>
        /// Milliseconds elapsed in the current slide. openingSpeed is the total slide time in ms
        /// and opening picks the direction. With the 10 ms timer interval a full slide takes 20
        /// ticks.
        /// </summary>
        private int animationState = 0;
        private const int openingSpeed = 200;
        private bool opening = true;
        private bool selected = false;
        /// <summary>
        /// Selection is shown only through colours: the narrow strip docked left gets the brand
        /// colour and the row turns grey. Unselected, both use the window colour.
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
                    p_main.BackColor = SystemColors.Control;
                }
                else
                {
                    lb_selected.BackColor = SystemColors.Window;
                    p_main.BackColor = SystemColors.Window;
                }
            }
        }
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
        private bool checkBoxVisible = false;
        /// <summary>
        /// The bounds test is half-open in client coordinates. For the 444x40 row, X must be 0..443
        /// and Y 0..39 for the cursor to count as over the item.
        /// </summary>
        public bool CheckBoxVisible
        {
            get
            {
                return checkBoxVisible;
            }
            set
            {
                checkBoxVisible = value;
                // Keep Checkbox visible if item still under Mouse
                var cursorCoord = PointToClient(Control.MousePosition);
                cb_check.Visible = AllowCheckBoxVisible && (checkBoxVisible ||
                    (cursorCoord.X >= 0 && cursorCoord.X < Width && cursorCoord.Y >= 0 && cursorCoord.Y < Height));
            }
        }

        public bool BtApplyEnabled
        {
            get
            {
                return bt_apply.Enabled;
            }
            set
            {
                bt_apply.Enabled = value;
            }
        }

        public bool Error
        {
            get
            {
                return pb_error.Visible;
            }
            set
            {
                pb_error.Visible = value;
            }
        }
        /// <summary>
        /// Cleared by InvalidateItem and set by ValidateItem. It limits the model object rebuild to
        /// the first validation after an invalidation.
        /// </summary>
        private bool IsItemValid { get; set; }
        public EdgeTypeItem()
        {
            InitializeComponent();
            this.Error = false;
        }

        /// <summary>
        /// The cast uses as, so an item of any other type leaves EdgeType null. ValidateItem then
        /// only hides the error icon and shows the normal icon.
        /// </summary>
        public void OnInitItem(object Item)
        {
            EdgeType = Item as EdgeTypeReferencePtr;
            InvalidateItem();
        }
        public void InvalidateItem()
        {
            IsItemValid = false;
        }

        /// <summary>
        /// Refreshes labels and the link icon from EdgeType. Edit and delete are disabled for names
        /// starting with "---" and for non-editable types in client configuration. Parent.Parent
        /// must exist here. Errors are cleared before UpdateModelObject so the list holds only that
        /// run's results. The rebuild happens only when the item was invalidated, MainForm is set
        /// and the model object is not already valid.
        /// </summary>
        public void ValidateItem()
        {
            if (EdgeType != null)
            {
                lb_name.Text = EdgeType.Description;
                lb_description.Text = EdgeType.IDcode;
                p_linked.Visible = EdgeType.IsUsed;
                if (EdgeType.Name.StartsWith("---") || (!EdgeType.Editable && HN_UserConfiguration.GetInstance().IsClient()))
                {
                    bt_edit.Enabled = false;
                    pb_delete.Enabled = false;
                }
                var itemBox = Parent.Parent as ListBox;
                if (itemBox != null)
                {
                    itemBox.OnItemInitialized(this);
                }
                if (!IsItemValid &&
                    MainForm != null &&
                    !EdgeType.IsModelObjectValid)
                {
                    EdgeType.Errors.Clear();
                    EdgeType.UpdateModelObject(MainForm.Framework3D.CFramework, EdgeType.Errors);
                }
                IsItemValid = true;
            }

            // pb_error and pb_icon sit at the same 32x32 spot, so exactly one of them is shown.
            pb_error.Visible = EdgeType != null && EdgeType.Errors.Count > 0;

            pb_icon.Visible = !pb_error.Visible;
        }

        /// <summary>
        /// Starts unselected with actions hidden and the confirm panel collapsed to width 0. From
        /// then on ShowActions can show actions again.
        /// </summary>
        private void GenericListBox_Load(object sender, System.EventArgs e)
        {
            Selected = false;
            ShowActions = false;
            p_delete.Width = 0;
        }

        /// <summary>
        /// Mouse moves from the row and most of its children share this handler and report this
        /// item as the hovered one to the ListBox.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.X > 0 && e.X < Width && e.Y > 0 && e.Y < Height)
            {
                ListBox t = Parent.Parent as ListBox;
                if (t != null)
                {
                    t.MousedItem = this;
                }
            }
        }

        /// <summary>
        /// First asks every sibling item to close its open confirm panel, so at most one stays
        /// open. Then hides the actions and starts an opening slide from 0.
        /// </summary>
        private void pb_delete_Click(object sender, System.EventArgs e)
        {
            foreach (Control c in Parent.Controls)
            {
                ListBoxItem item = c as ListBoxItem;
                if (item != null)
                {
                    item.CloseDelete();
                }
            }
            ShowActions = false;
            opening = true;
            p_functions.Visible = false;
            animationState = 0;
            t_animation.Enabled = true;
        }

        /// <summary>
        /// Each tick adds the interval and clamps at openingSpeed, stopping the timer there.
        /// Example: after 5 ticks the state is 50, so an opening panel is 112*50/200 = 28 px wide
        /// and a closing one 112-28 = 84 px. Integer division keeps widths whole. When a close
        /// reaches 0, the actions come back only if the ListBox still sees this item as hovered.
        /// </summary>
        private void t_animation_Tick(object sender, System.EventArgs e)
        {
            animationState += t_animation.Interval;
            if (animationState >= openingSpeed)
            {
                animationState = openingSpeed;
                t_animation.Enabled = false;
            }
            if (opening)
            {
                p_delete.Width = (112 * animationState) / openingSpeed;
            }
            else
            {
                p_delete.Width = 112 - ((112 * animationState) / openingSpeed);
            }
            if (p_delete.Width == 0)
            {
                ListBox t = Parent.Parent as ListBox;
                if (t != null)
                {
                    this.ShowActions = (t.MousedItem == this);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Splits the panel evenly between cancel and confirm. At the full 112 px each half is 56
        /// px, matching the designer sizes.
        /// </summary>
        private void p_delete_Resize(object sender, System.EventArgs e)
        {
            pb_redDelete.Width = pb_cancel.Width = p_delete.Width / 2;
        }

        private void pb_cancel_Click(object sender, System.EventArgs e)
        {
            CloseDelete();
        }
        /// <summary>
        /// Acts only when the panel is fully open and not mid-slide. Calls on closed or animating
        /// items, such as those from a sibling's delete click, are ignored.
        /// </summary>
        public void CloseDelete()
        {
            if (p_delete.Width == 112 && !t_animation.Enabled)
            {
                opening = false;
                p_functions.Visible = false;
                animationState = 0;
                t_animation.Enabled = true;
            }
        }

        /// <summary>
        /// The selection is snapshotted first and restored at the end via SelectElements. Every
        /// edge using this type loses it (reassigned to null). Those edges, their faces and all
        /// edges of those faces are invalidated so neighbouring geometry rebuilds too.
        /// </summary>
        private void pb_redDelete_Click(object sender, System.EventArgs e)
        {
            if (EdgeType.Name.StartsWith("---"))             // Don't remove Null-Type
            {
                return;
            }
            List<Welnevan.Wireframe.WireframeElement> currentlySelected = new List<Welnevan.Wireframe.WireframeElement>();
            currentlySelected.AddRange(MainForm.selectTool.SelectedEdges.Cast<Welnevan.Wireframe.WireframeElement>());
            var edgesToRemove = Framework3D.ListElement(EdgeType);
            Framework3D.ReassignEdgeType(null, edgesToRemove);
            foreach (var edge in edgesToRemove)
            {
                edge.InvalidateModelObject();
                edge.InvalidateGraphElement();
                foreach (global::Framework3D.Geometry.HydroWireframeFace face in edge.AllFaces)
                {
                    face.InvalidateModelObject();
                    face.InvalidateGraphElement();
                    foreach (global::Framework3D.Geometry.HydroWireframeEdge faceEdge in face.AllEdges)
                    {
                        faceEdge.InvalidateModelObject();
                        faceEdge.InvalidateGraphElement();
                    }
                }
            }
            // Peek removes the type only from the collection on top of MainForm.EdgeTypes.
            MainForm.EdgeTypes.Peek().Remove(EdgeType);
            MainForm.clearErrors();
            Framework3D.UpdateWireframeModelObject(new M_NoError());
            MainForm.Scene.Update();
            MainForm.SelectElements(currentlySelected);
            MainForm.updateInfillSymbolDisplay();
            MainForm.panel_3D1.Invalidate();
        }

        /// <summary>
        /// Only left clicks reach the call, so the second argument reduces to: not multi-selection,
        /// or this item not yet selected. A held Ctrl key is passed as the third argument.
        /// </summary>
        private void p_main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListBox t = Parent.Parent as ListBox;
                if (t != null)
                {
                    t.SelectItem(this, !t.MultiSelection || !Selected || e.Button == MouseButtons.Right, ModifierKeys.HasFlag(Keys.Control));
                }
            }
        }

        /// <summary>
        /// The ListBox recomputes checkbox visibility for all items after any check change.
        /// </summary>
        private void cb_check_CheckedChanged(object sender, System.EventArgs e)
        {
            ListBox t = Parent.Parent as ListBox;
            if (t != null)
            {
                t.UpdateCheckVisibility(false);
            }
        }

        /// <summary>
        /// Does nothing without selected edges. The type is applied, then each edge, its faces and
        /// the faces' edges are invalidated before one model rebuild. The selection is snapshotted,
        /// cleared and reselected after the scene update. The first element is then passed to the
        /// edge panel so it shows current data.
        /// </summary>
        private void bt_apply_Click(object sender, System.EventArgs e)
        {
            // Select all selected Edges
            List<WireframeEdge> edges = MainForm.selectTool.SelectedEdges;
            if (edges.Count() > 0)          // If no edge is selected nothing will happen
            {
                Framework3D.ApplyEdgeType(EdgeType, edges);
                foreach (global::Framework3D.Geometry.HydroWireframeEdge edge in edges)
                {
                    edge.InvalidateModelObject();
                    edge.InvalidateGraphElement();
                    foreach (global::Framework3D.Geometry.HydroWireframeFace face in edge.AllFaces)
                    {
                        face.InvalidateModelObject(false);
                        face.InvalidateGraphElement();
                        foreach (global::Framework3D.Geometry.HydroWireframeEdge faceEdge in face.AllEdges)
                        {
                            faceEdge.InvalidateModelObject();
                            faceEdge.InvalidateGraphElement();
                        }
                    }
                }
                List<Welnevan.Wireframe.WireframeElement> currentlySelected = new List<Welnevan.Wireframe.WireframeElement>();
                currentlySelected.AddRange(MainForm.selectTool.SelectedEdges.Cast<Welnevan.Wireframe.WireframeElement>());
                // Deselect old selected too
                MainForm.selectTool.DeselectAll();
                MainForm.clearErrors();
                Framework3D.UpdateWireframeModelObject(new M_NoError());
                MainForm.TPFormEdge.InvalidateItems();
                MainForm.Scene.Update();
                MainForm.SelectElements(currentlySelected);
                MainForm.updateInfillSymbolDisplay();
                MainForm.panel_3D1.Invalidate();
                if (currentlySelected.Count != 0)
                {
                    MainForm.TPFormEdge.ElementSelected(currentlySelected[0]);
                }

            }
        }

        /// <summary>
        /// BeginInvoke posts the edit to the message queue, so the modal editor opens only after
        /// this click handler returns.
        /// </summary>
        private void bt_edit_Click(object sender, System.EventArgs e)
        {
            BeginInvoke(new ClickDelegate(safe_bt_edit_Click), sender, e);
        }
        /// <summary>
        /// Edges using the type are listed before the external editor runs and are reassigned to
        /// the edited type afterwards. All rebuild work runs only when Edit returns true. The
        /// ListBox selects this type both before and after, whatever the editor's result.
        /// </summary>
        private void safe_bt_edit_Click(object sender, System.EventArgs e)
        {
            if (EdgeType.Name.StartsWith("---"))             // Don't edit Null-Type
            {
                return;
            }
            ListBox t = Parent.Parent as ListBox;
            if (t != null)
            {
                t.SelectItem(EdgeType, true);
            }
            List<Welnevan.Wireframe.WireframeElement> currentlySelected = new List<Welnevan.Wireframe.WireframeElement>();
            currentlySelected.AddRange(MainForm.selectTool.SelectedEdges.Cast<Welnevan.Wireframe.WireframeElement>());
            var listedEdges = Framework3D.ListElement(EdgeType);
            if (global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.Edit(Framework3D.CFramework, EdgeType))
            {
                EdgeType.Errors.Clear();
                EdgeType.InvalidateModelObject();
                EdgeType.UpdateModelObject(Framework3D.CFramework, EdgeType.Errors);
                Framework3D.ReassignEdgeType(EdgeType, listedEdges);
                foreach (var edge in listedEdges)
                {
                    edge.InvalidateModelObject();
                    foreach (global::Framework3D.Geometry.HydroWireframeFace face in edge.AllFaces)
                    {
                        face.InvalidateModelObject(false);
                        foreach (global::Framework3D.Geometry.HydroWireframeEdge faceEdge in face.AllEdges)
                        {
                            faceEdge.InvalidateModelObject();
                        }
                    }
                }
                // Unlike apply and delete, this rebuild collects errors in an M_Error instance.
                // The labels and error icon are then refreshed from the edited type.
                M_Error err = new M_Error();
                MainForm.clearErrors();
                Framework3D.UpdateWireframeModelObject(err);
                MainForm.Scene.Update();
                MainForm.GridDimensionTool.InvalidateViews();
                // Deselect old selected too
                MainForm.selectTool.DeselectAll();
                MainForm.GridDimensionTool.UpdateViews(true);
                MainForm.updateInfillSymbolDisplay();
                MainForm.panel_3D1.Invalidate();
                MainForm.SelectElements(currentlySelected);
                lb_name.Text = EdgeType.Description;
                lb_description.Text = EdgeType.IDcode;

                pb_error.Visible = EdgeType.Errors.Count > 0;

                pb_icon.Visible = !pb_error.Visible;
            }
            if (t != null)
            {
                t.SelectItem(EdgeType, true);
            }
        }

        /// <summary>
        /// Shows this type's current error list in a modal dialog.
        /// </summary>
        private void pb_error_Click(object sender, System.EventArgs e)
        {
            TypeReferenceErrorForm form = new TypeReferenceErrorForm();
            form.Errors = EdgeType.Errors;
            form.ShowDialog();
        }

        /// <summary>
        /// Each EnabledChanged handler swaps in a grey icon when disabled, so anything that enables
        /// or disables these buttons updates the image too.
        /// </summary>
        private void bt_edit_EnabledChanged(object sender, System.EventArgs e)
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

        private void pb_delete_EnabledChanged(object sender, System.EventArgs e)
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

        private void bt_apply_EnabledChanged(object sender, System.EventArgs e)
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
        /// Same effect as the BtApplyEnabled setter, including the icon swap.
        /// </summary>
        public void SetApply_Enabled(bool value)
        {
            bt_apply.Enabled = value;
        }

        /// <summary>
        /// Replaces the current selection with every edge that uses this type and redraws the 3D
        /// panel.
        /// </summary>
        private void p_linked_Click(object sender, System.EventArgs e)
        {
            var edges = Framework3D.ListElement(EdgeType);
            MainForm.ClearSelection();
            MainForm.SelectElements(edges.Cast<WireframeElement>().ToList());
            MainForm.panel_3D1.Invalidate();
        }
    }
}
