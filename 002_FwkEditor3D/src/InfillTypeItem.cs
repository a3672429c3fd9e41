/*
 * Shows one infill type reference as a row in a list, with its name, code, error or warning status
 * and buttons to apply it to the selected wireframe faces, edit it or delete it. The hosting list,
 * reached as Parent.Parent, calls OnInitItem, InvalidateItem and ValidateItem, and this row
 * reports selection, hover and check changes back to it. Deleting takes two steps: the trash icon
 * slides open a confirm and cancel panel driven by a timer, and confirming unassigns the type from
 * its faces and removes it. Apply, edit and delete each invalidate the affected faces, edges,
 * vertices and pillar edges, rebuild the wireframe model through the shared Framework, and then
 * restore the 3D selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Framework3D.AmadeusInterface;
using Framework3D;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Welnevan.Wireframe;
using Presentation.Winforms;

using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using TelterelWireframeFace = Framework3D.Geometry.HydroWireframeFace;
using TelterelWireframeVertex = Framework3D.Geometry.HydroWireframeVertex;

namespace FwkEditor3D
{
    public class InfillTypeItem : UserControl, ListBoxItem
    {
        /// <summary>
        /// Elapsed milliseconds of the current slide animation, from 0 up to openingSpeed.
        /// </summary>
        int animationState = 0;
        /// <summary>
        /// Duration of the slide in milliseconds. With the 10 ms timer interval, a full open or
        /// close takes 20 ticks.
        /// </summary>
        const int openingSpeed = 200;
        bool selected = false;
        /// <summary>
        /// When true, the check box stays visible even while the mouse is not over the row.
        /// </summary>
        bool checkBoxVisible = false;
        /// <summary>
        /// Direction of the next slide: true widens p_delete toward 112 pixels, false shrinks it to
        /// 0.
        /// </summary>
        bool opening = true;
        private Framework _framework3D => MainForm.Framework3D;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pb_icon;
        private System.Windows.Forms.Label lb_name;
        private System.Windows.Forms.Label lb_description;
        private System.Windows.Forms.Panel p_delete;
        private System.Windows.Forms.PictureBox pb_redDelete;
        private System.Windows.Forms.PictureBox pb_cancel;
        private System.Windows.Forms.Panel p_main2;
        private System.Windows.Forms.Panel p_functions;
        private System.Windows.Forms.PictureBox pb_delete;
        private System.Windows.Forms.PictureBox bt_edit;
        private System.Windows.Forms.PictureBox bt_apply;
        private System.Windows.Forms.CheckBox cb_check;
        private System.Windows.Forms.Timer t_animation;
        private System.Windows.Forms.PictureBox pb_error;
        private System.Windows.Forms.Label lb_selected;
        private System.Windows.Forms.PictureBox pb_warning;
        private System.Windows.Forms.Panel p_linked;
        private System.Windows.Forms.TableLayoutPanel p_main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;

        public MainForm MainForm { get; set; }
        public InfillTypeReferencePtr InfillType { get; set; }
        public bool AllowCheckBoxVisible { get; set; }
        /// <summary>
        /// The action buttons are only offered while the delete panel is fully collapsed, so the
        /// two never show together.
        /// </summary>
        public bool ShowActions
        {
            get { return p_functions.Visible; }
            set
            {
                p_functions.Visible = value && (p_delete.Width == 0);
                // The check box follows the action buttons on hover, unless it is pinned by
                // CheckBoxVisible, and only if the list allows check boxes at all.
                cb_check.Visible = AllowCheckBoxVisible && (p_functions.Visible || checkBoxVisible);
            }
        }
        public bool Selected
        {
            get { return selected; }
            set
            {
                this.selected = value;
                // A selected row colours the narrow lb_selected strip with the brand colour and
                // greys the body. Deselecting resets both to the window colour.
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
        /// <summary>
        /// Forwards to cb_check. A change there raises cb_check_CheckedChanged, which asks the list
        /// to update check visibility.
        /// </summary>
        public bool Checked
        {
            get { return cb_check.Checked; }
            set
            {
                if (cb_check.Checked != value)
                {
                    cb_check.Checked = value;
                }
            }
        }
        public bool CheckBoxVisible
        {
            get { return checkBoxVisible; }
            set
            {
                checkBoxVisible = value;
                // Reads the current cursor position in this control's coordinates, so that
                // unpinning the check box keeps it visible while the pointer is still over the
                // row.
                Point mPos = PointToClient(MousePosition);
                cb_check.Visible = AllowCheckBoxVisible && (checkBoxVisible || (mPos.X >= 0 && mPos.X < Width && mPos.Y >= 0 && mPos.Y < Height));
            }
        }
        public bool Error
        {
            get { return pb_error.Visible; }
            set { pb_error.Visible = value; }
        }
        public bool Warning
        {
            get { return pb_warning.Visible; }
            set { pb_warning.Visible = value; }
        }
        /// <summary>
        /// False after InvalidateItem. ValidateItem uses it to rebuild the model object only once
        /// per invalidation.
        /// </summary>
        private bool IsItemValid { get; set; }

        public InfillTypeItem()
        {
            InitializeComponent();
            // Hides the error icon until ValidateItem has computed the real status.
            Error = false;
        }

        public void OnInitItem(object Item)
        {
            // Any item that is not an InfillTypeReferencePtr leaves InfillType null, and
            // ValidateItem then changes nothing.
            this.InfillType = Item as InfillTypeReferencePtr;
            InvalidateItem();
        }

        /// <summary>
        /// Marks the row stale without touching the UI. The next ValidateItem refreshes it and may
        /// rebuild the model object.
        /// </summary>
        public void InvalidateItem()
        {
            IsItemValid = false;
        }

        /// <summary>
        /// Copies the type's description, code and in-use flag into the labels and link icon, then
        /// refreshes the status icons from InfillType.Errors.
        /// </summary>
        public void ValidateItem()
        {
            if (InfillType != null)
            {
                lb_name.Text = InfillType.Description;
                lb_description.Text = InfillType.IDcode;
                p_linked.Visible = InfillType.IsUsed;

                // disable editing of certain infill types
                if (InfillType.Name.StartsWith("---") || (!InfillType.Editable && HN_UserConfiguration.GetInstance().IsClient()))
                {
                    bt_edit.Enabled = false;
                    pb_delete.Enabled = false;
                }

                // Notify parent that item has been validated (used for first time initialization)
                var parentList = Parent.Parent as Presentation.Winforms.ListBox;
                if (parentList != null) parentList.OnItemInitialized(this);

                // The model object is rebuilt only on the first validation after an invalidation,
                // only when it is invalid, and only for a type that is actually in use. Errors are
                // cleared first so the rebuild starts from an empty list.
                if (!IsItemValid && MainForm != null && !InfillType.IsModelObjectValid && InfillType.IsUsed)
                {
                    InfillType.Errors.Clear();
                    InfillType.UpdateModelObject(MainForm.Framework3D.CFramework, InfillType.Errors);
                }

                // Types whose name starts with "---" keep their current icon.
                if (!(InfillType.Name.StartsWith("---")) && MainForm != null && MainForm.TPFormInfill != null)
                {
                    pb_icon.Image = FwkEditor3D.Properties.Resources.defaultInfill;
                }      

                IsItemValid = true;
            }

            if (InfillType != null)
            {
                // Error, warning and plain icon share panel2, so at most one is shown. Errors take
                // precedence, and a warning only shows when there are no errors, for example 0
                // errors and 2 warnings.
                pb_error.Visible = InfillType.Errors.Count > 0;
                pb_warning.Visible = InfillType.Errors.Count == 0 && InfillType.Errors.WarningCount > 0;
                pb_icon.Visible = !(pb_error.Visible || pb_warning.Visible);
            }
        }

        /// <summary>
        /// On first load the delete panel is collapsed from its designer width of 112 to 0 and the
        /// row starts unselected with its actions hidden.
        /// </summary>
        private void GenericListBox_Load(object sender, EventArgs e)
        {
            Selected = false;
            ShowActions = false;
            p_delete.Width = 0;
        }

        /// <summary>
        /// Shared MouseMove handler for most child controls. The coordinates are relative to
        /// whichever control raised the event, and the strict comparisons ignore a pointer exactly
        /// on the zero edge.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            bool isInsideMouse = e.X > 0 && e.X < Width && e.Y > 0 && e.Y < Height;
            if (isInsideMouse)
            {
                // Notify parent that item is being pointed at.
                var parentList = Parent.Parent as Presentation.Winforms.ListBox;
                if (parentList != null) parentList.MousedItem = this;
            }
        }

        private void pb_delete_Click(object sender, EventArgs e)
        {
            // Asks every sibling row to close its delete panel, so only one confirmation panel is
            // open in the list. CloseDelete ignores rows that are not fully open.
            foreach (Control c in Parent.Controls)
            {
                var listitem = c as ListBoxItem;
                if (listitem != null)
                {
                    listitem.CloseDelete();
                }
            }

            ShowActions = false;
            // Starts the opening slide from width 0 and hides the action buttons while the
            // confirmation is shown.
            opening = true;
            p_functions.Visible = false;
            animationState = 0;
            t_animation.Enabled = true;
        }

        private void t_animation_Tick(object sender, EventArgs e)
        {
            // Advances by the timer interval and clamps at openingSpeed, stopping the timer on the
            // final tick.
            animationState += t_animation.Interval;
            if (animationState >= openingSpeed)
            {
                animationState = openingSpeed;
                t_animation.Enabled = false;
            }

            if (opening)
            {
                // Width grows linearly with elapsed time. For example, at 100 ms it is 112 × 100 /
                // 200 = 56 pixels.
                p_delete.Width = p_delete.Width = (112 * animationState) / openingSpeed;
            }
            else
            {
                // Mirror of the opening formula. At 150 ms the width is 112 − 84 = 28, and it
                // reaches 0 at 200 ms.
                p_delete.Width = (112 - ((112 * animationState) / openingSpeed));
            }

            // Once fully closed, the action buttons come back only if the list still reports this
            // row as the one under the mouse.
            if (p_delete.Width == 0)
            {
                // Notify parent that delete menu item has been closed
                var parentList = Parent.Parent as Presentation.Winforms.ListBox;
                if (parentList != null)
                {
                    ShowActions = (parentList.MousedItem == this);
                }
            }

            Invalidate();
        }

        private void p_delete_Resize(object sender, EventArgs e)
        {
            // Splits the delete panel evenly between confirm and cancel, using integer division,
            // so a width of 57 gives 28 each.
            pb_redDelete.Width = pb_cancel.Width = p_delete.Width / 2;
        }

        private void pb_cancel_Click(object sender, EventArgs e)
        {
            CloseDelete();
        }

        public void CloseDelete()
        {
            // Closing only starts from the fully open state with no animation running, so a call
            // during a slide is ignored.
            if (p_delete.Width == 112 && !t_animation.Enabled)
            {
                opening = false;
                p_functions.Visible = false;
                animationState = 0;
                t_animation.Enabled = true;
            }
        }

        /// <summary>
        /// Confirms deletion: unassigns this type from every face that uses it, removes it from the
        /// editor's collection and rebuilds the wireframe model.
        /// </summary>
        private void pb_redDelete_Click(object sender, EventArgs e)
        {
            // Types named with the "---" prefix are never deleted.
            if (InfillType.Name.StartsWith("---")) return;

            // update selection in the 3D view
            var selectedFaces = new List<WireframeElement>();
            // The selection is copied before the faces are changed so it can be reapplied at the
            // end.
            selectedFaces.AddRange(MainForm.selectTool.SelectedFaces);

            var faces = _framework3D.ListElement(InfillType);
            // Passing null as the new type clears the infill from all faces that use it.
            _framework3D.ReassignInfillType(null, faces);

            foreach (TelterelWireframeFace f in faces)
            {
                f.InvalidateModelObject(false);
                f.InvalidateGeometry(false);
                f.InvalidateGraphElement();

                foreach (TelterelWireframeEdge face_edge in f.AllEdges)
                {
                    face_edge.InvalidateModelObject();
                    face_edge.InvalidateGraphElement();
                }
                foreach (TelterelWireframeVertex face_vert in f.Verts)
                {
                    face_vert.InvalidateModelObject();
                    face_vert.InvalidateGraphElement();

                    // edges to pillars
                    if (_framework3D.BuildingType == BuildingTypeEnum.BuildingType_Volume)
                    {
                        foreach (TelterelWireframeEdge edge_pillar in face_vert.AllEdges)
                        {
                            if (edge_pillar.IsVertical)
                            {
                                edge_pillar.InvalidateModelObject();
                                edge_pillar.InvalidateGraphElement();
                            }
                        }
                    }
                }
            }
            // Removes the type from the collection on top of MainForm.InfillTypes.
            MainForm.InfillTypes.Peek().Remove(InfillType);      
            MainForm.clearErrors();            
            // The rebuild runs with an M_NoError sink. The list's errors were cleared just before
            // it.
            _framework3D.UpdateWireframeModelObject(new M_NoError());

            // if needed, update the sash symbols
            MainForm.Scene.Update();
            MainForm.SelectElements(selectedFaces);
            MainForm.updateInfillSymbolDisplay();
            MainForm.panel_3D1.Invalidate();
        }

        private void p_main_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button selects. The second argument is true when the list is
            // single-selection or this row is not yet selected, and holding Ctrl is passed as the
            // third.
            if (e.Button == MouseButtons.Left)
            {
                var parentList = Parent.Parent as Presentation.Winforms.ListBox;
                if (parentList != null)
                {
                    parentList.SelectItem(this, !parentList.MultiSelection || !selected || e.Button == MouseButtons.Right, (ModifierKeys).HasFlag(Keys.Control));
                }
            }
        }

        /// <summary>
        /// Click handler for the layout table, using the same selection rule as MouseDown but
        /// without the button test.
        /// </summary>
        private void mouse_Click(object sender, EventArgs e)
        {
            var parentList = Parent.Parent as Presentation.Winforms.ListBox;
            if (parentList != null)
            {
                parentList.SelectItem(this, !parentList.MultiSelection || !selected, (ModifierKeys).HasFlag(Keys.Control));
            }
        }

        private void cb_check_CheckedChanged(object sender, EventArgs e)
        {
            var parentList = Parent.Parent as Presentation.Winforms.ListBox;
            if (parentList != null) parentList.UpdateCheckVisibility(false);
        }

        /// <summary>
        /// Applies this infill type to the faces currently selected in the 3D view. Nothing happens
        /// when no face is selected.
        /// </summary>
        private void bt_apply_Click(object sender, EventArgs e)
        {
            List<WireframeFace> wireframesSelected = MainForm.selectTool.SelectedFaces;
            if (wireframesSelected.Count() > 0)
            {
                // A type not yet used by any face may have no built model object, so it is built
                // here first and its Errors are filled before the type is applied.
                if (!InfillType.IsUsed)
                    InfillType.UpdateModelObject(_framework3D.CFramework, InfillType.Errors);
                _framework3D.ApplyInfillType(InfillType, wireframesSelected);

                foreach (TelterelWireframeFace wface in wireframesSelected)
                {
                    // Each face receives equal sashes, and its edges are set to the waiting status
                    // so they are recomputed in the rebuild below.
                    wface.ForceEqualSash = true;
                    wface.InvalidateModelObject(false);
                    wface.InvalidateGeometry(false);
                    wface.InvalidateGraphElement();
                    if (wface != null)
                    {
                        foreach (TelterelWireframeEdge edge in wface.AllEdges)
                        {
                            edge.ModelStatus = ModelExecutionStatusEnum.StatusWaiting;
                            edge.InvalidateModelObject();
                            edge.InvalidateGraphElement();
                        }
                        foreach (TelterelWireframeVertex vert in wface.Verts)
                        {
                            vert.InvalidateModelObject();
                            vert.InvalidateGraphElement();

                            // edges to pillars
                            if (_framework3D.BuildingType == BuildingTypeEnum.BuildingType_Volume)
                            {
                                foreach (TelterelWireframeEdge edge_pillar in vert.AllEdges)
                                {
                                    if (edge_pillar.IsVertical)
                                    {
                                        edge_pillar.InvalidateModelObject();
                                        edge_pillar.InvalidateGraphElement();
                                    }
                                }
                            }
                        }
                    }
                }
                var selectedFacesWr = new List<WireframeElement>();
                // The selection is copied after the apply step so that the same faces can be
                // reselected once the rebuild is done.
                selectedFacesWr.AddRange(MainForm.selectTool.SelectedFaces);

                MainForm.selectTool.DeselectAll();
                MainForm.clearErrors();
                // Infill grids covering the faces are invalidated before the rebuild so they take
                // in the new type.
                _framework3D.Wireframe.InvalidateInfillGridsCoveringFaces();                
                _framework3D.UpdateWireframeModelObject(new M_NoError());
                // Other rows may now show a changed in-use state, so the whole infill list is
                // marked stale.
                MainForm.TPFormInfill.InvalidateItems();

                MainForm.Scene.Update();

                // select back the faces and update the symbols
                MainForm.SelectElements(selectedFacesWr);
                MainForm.updateInfillSymbolDisplay();
                MainForm.panel_3D1.Invalidate();
                // Refreshes this row's status icons from the errors gathered by the rebuild.
                pb_error.Visible = InfillType.Errors.Count > 0;
                pb_warning.Visible = InfillType.Errors.Count == 0 && InfillType.Errors.WarningCount > 0;
                pb_icon.Visible = !(pb_error.Visible || pb_warning.Visible);
            }
        }

        private void bt_edit_Click(object sender, EventArgs e)
        {
            // Defers the edit until after the current click event has finished, by queueing it on
            // the UI thread's message loop.
            BeginInvoke(new ClickDelegate(safe_bt_edit_Click), new object[] { sender, e });
        }

        public delegate void ClickDelegate(Object sender, EventArgs e);
        /// <summary>
        /// Opens the external editor for this type, then reassigns or relinks the faces that used
        /// it and rebuilds the model, keeping the selection.
        /// </summary>
        private void safe_bt_edit_Click(object sender, EventArgs e)
        {
            M_Error modelError = new M_Error();

            if (InfillType.Name.StartsWith("---")) return;

            // Select the item in the list box first
            var parentList = Parent.Parent as Presentation.Winforms.ListBox;
            if (parentList != null) parentList.SelectItem(InfillType, true);

            // memorize selection
            var selectedFaces = new List<WireframeElement>();
            selectedFaces.AddRange(MainForm.selectTool.SelectedFaces);

            List<TelterelWireframeFace> faces = _framework3D.ListElement(InfillType);
            // The code and subtype are captured before editing so the code can tell whether the
            // faces need a full reassignment afterwards.
            string IDCode = InfillType.IDcode;
            int IDSubType = InfillType.SubType;

            bool deleted = false;
            string oldName = InfillType.Name;
            
            // Edit returns true when the edit was accepted. The deleted flag is set through the
            // ref argument.
            if (InterfClass.amadeusInterface.Edit(_framework3D.CFramework, InfillType, ref deleted))
            {
                InfillType.Errors.Clear();
                InfillType.InvalidateModelObject();
                InfillType.UpdateModelObject(_framework3D.CFramework, InfillType.Errors);
                InvalidateItem();

                // A changed code or subtype, or a deletion, requires a full reassignment.
                // Otherwise each face is pointed at the same reference again and relinks its
                // element type.
                if (IDCode != InfillType.IDcode || IDSubType != InfillType.SubType || deleted)
                {
                    _framework3D.ReassignInfillType(InfillType, faces);
                }
                else
                {
                    foreach (TelterelWireframeFace f in faces)
                    {
                        f.InfillType = InfillType;
                        f.LinkElementType();
                    }
                }

                foreach (TelterelWireframeFace f in faces)
                {
                    f.InvalidateModelObject(true);
                    f.InvalidateGeometry(false);
                    f.InvalidateGraphElement();

                    if (f != null)
                    {
                        foreach (TelterelWireframeEdge edge in f.AllEdges)
                        {
                            edge.InvalidateModelObject();
                            edge.InvalidateGraphElement();
                        }
                        foreach (TelterelWireframeVertex vert in f.Verts)
                        {
                            vert.InvalidateModelObject();
                            vert.InvalidateGraphElement();

                            // edges to pillars
                            if (_framework3D.BuildingType == BuildingTypeEnum.BuildingType_Volume)
                            {
                                foreach (TelterelWireframeEdge edge_pillar in vert.AllEdges)
                                {
                                    if (edge_pillar.IsVertical)
                                    {
                                        edge_pillar.InvalidateModelObject();
                                        edge_pillar.InvalidateGraphElement();
                                    }
                                }
                            }
                        }
                    }
                }

                // Rebuild problems are gathered into modelError rather than into the type's own
                // Errors.
                _framework3D.UpdateWireframeModelObject(modelError);
                
                MainForm.Scene.Update();
                MainForm.GridDimensionTool.InvalidateViews();
                MainForm.selectTool.DeselectAll();
                MainForm.GridDimensionTool.UpdateViews(true);

                // select back the faces
                MainForm.updateInfillSymbolDisplay();
                MainForm.panel_3D1.Invalidate();
                MainForm.SelectElements(selectedFaces);

                lb_name.Text = InfillType.Description;
                lb_description.Text = InfillType.IDcode;

                if (MainForm != null && MainForm.TPFormInfill != null)
                {
                    pb_icon.Image = FwkEditor3D.Properties.Resources.defaultInfill;
                }

                pb_error.Visible = InfillType.Errors.Count > 0;
                pb_warning.Visible = InfillType.Errors.Count == 0 && InfillType.Errors.WarningCount > 0;
                pb_icon.Visible = !(pb_error.Visible || pb_warning.Visible);
            }

            // Select the item in the list box again
            if (parentList != null) parentList.SelectItem(InfillType, true);
        }

        /// <summary>
        /// Also wired to the warning icon's Click. It shows the type's errors and warnings in a
        /// modal dialog.
        /// </summary>
        private void pb_error_Click(object sender, EventArgs e)
        {
            var modelForm = new TypeReferenceErrorForm();
            modelForm.Errors = InfillType.Errors;
            modelForm.ShowDialog();
        }

        /// <summary>
        /// Swaps between the normal and the greyed trash image whenever ValidateItem enables or
        /// disables the button.
        /// </summary>
        private void pb_delete_EnabledChanged(object sender, EventArgs e)
        {
            if (pb_delete.Enabled)
                pb_delete.Image = FwkEditor3D.Properties.Resources.Trash_24;
            else
                pb_delete.Image = FwkEditor3D.Properties.Resources.Trash_g_24;
        }

        private void bt_edit_EnabledChanged(object sender, EventArgs e)
        {
            if (bt_edit.Enabled)
                bt_edit.Image = FwkEditor3D.Properties.Resources.Edit_File_24;
            else
                bt_edit.Image = FwkEditor3D.Properties.Resources.Edit_File_g_24;
        }

        /// <summary>
        /// Clicking the link icon replaces the 3D selection with every face that uses this type.
        /// </summary>
        private void p_linked_Click(object sender, EventArgs e)
        {
            var faces = _framework3D.ListElement(InfillType);
            MainForm.ClearSelection();
            MainForm.SelectElements(faces.Cast<WireframeElement>().ToList());
            MainForm.panel_3D1.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. p_main has five columns: selection strip, check box and link icon,
        /// status icon, name and code (which stretches), and action buttons. The p_delete panel
        /// docked on the right is set to 112 pixels wide here, and Load collapses it to 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lb_name = new System.Windows.Forms.Label();
            this.lb_description = new System.Windows.Forms.Label();
            this.p_delete = new System.Windows.Forms.Panel();
            this.pb_cancel = new System.Windows.Forms.PictureBox();
            this.pb_redDelete = new System.Windows.Forms.PictureBox();
            this.p_main2 = new System.Windows.Forms.Panel();
            this.p_main = new System.Windows.Forms.TableLayoutPanel();
            this.lb_selected = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pb_warning = new System.Windows.Forms.PictureBox();
            this.pb_icon = new System.Windows.Forms.PictureBox();
            this.pb_error = new System.Windows.Forms.PictureBox();
            this.p_functions = new System.Windows.Forms.Panel();
            this.bt_apply = new System.Windows.Forms.PictureBox();
            this.bt_edit = new System.Windows.Forms.PictureBox();
            this.pb_delete = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cb_check = new System.Windows.Forms.CheckBox();
            this.p_linked = new System.Windows.Forms.Panel();
            this.t_animation = new System.Windows.Forms.Timer(this.components);
            this.p_delete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_redDelete)).BeginInit();
            this.p_main2.SuspendLayout();
            this.p_main.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_warning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_error)).BeginInit();
            this.p_functions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bt_apply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bt_edit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_name
            // 
            this.lb_name.AutoSize = true;
            this.lb_name.Enabled = false;
            this.lb_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_name.Location = new System.Drawing.Point(3, 0);
            this.lb_name.Name = "lb_name";
            this.lb_name.Size = new System.Drawing.Size(45, 15);
            this.lb_name.TabIndex = 1;
            this.lb_name.Text = "Name";
            this.lb_name.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // lb_description
            // 
            this.lb_description.AutoSize = true;
            this.lb_description.Enabled = false;
            this.lb_description.Location = new System.Drawing.Point(3, 18);
            this.lb_description.Name = "lb_description";
            this.lb_description.Size = new System.Drawing.Size(61, 13);
            this.lb_description.TabIndex = 2;
            this.lb_description.Text = "Main profile";
            this.lb_description.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // p_delete
            // 
            this.p_delete.BackColor = System.Drawing.SystemColors.ControlDark;
            this.p_delete.Controls.Add(this.pb_cancel);
            this.p_delete.Controls.Add(this.pb_redDelete);
            this.p_delete.Dock = System.Windows.Forms.DockStyle.Right;
            this.p_delete.Location = new System.Drawing.Point(380, 0);
            this.p_delete.Name = "p_delete";
            this.p_delete.Size = new System.Drawing.Size(112, 44);
            this.p_delete.TabIndex = 3;
            this.p_delete.Resize += new System.EventHandler(this.p_delete_Resize);
            // 
            // pb_cancel
            // 
            this.pb_cancel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pb_cancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.pb_cancel.Image = FwkEditor3D.Properties.Resources.Redo_32;
            this.pb_cancel.Location = new System.Drawing.Point(0, 0);
            this.pb_cancel.Name = "pb_cancel";
            this.pb_cancel.Size = new System.Drawing.Size(56, 44);
            this.pb_cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_cancel.TabIndex = 1;
            this.pb_cancel.TabStop = false;
            this.pb_cancel.Click += new System.EventHandler(this.pb_cancel_Click);
            this.pb_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // pb_redDelete
            // 
            this.pb_redDelete.BackColor = System.Drawing.Color.Red;
            this.pb_redDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.pb_redDelete.Image = FwkEditor3D.Properties.Resources.Trash_32;
            this.pb_redDelete.Location = new System.Drawing.Point(56, 0);
            this.pb_redDelete.Name = "pb_redDelete";
            this.pb_redDelete.Size = new System.Drawing.Size(56, 44);
            this.pb_redDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_redDelete.TabIndex = 0;
            this.pb_redDelete.TabStop = false;
            this.pb_redDelete.Click += new System.EventHandler(this.pb_redDelete_Click);
            this.pb_redDelete.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // p_main2
            // 
            this.p_main2.BackColor = System.Drawing.Color.White;
            this.p_main2.Controls.Add(this.p_main);
            this.p_main2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_main2.Location = new System.Drawing.Point(0, 0);
            this.p_main2.Name = "p_main2";
            this.p_main2.Size = new System.Drawing.Size(380, 44);
            this.p_main2.TabIndex = 4;
            this.p_main2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.p_main_MouseDown);
            this.p_main2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // p_main
            // 
            this.p_main.AutoSize = true;
            this.p_main.ColumnCount = 5;
            this.p_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.p_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.p_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.p_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.p_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.p_main.Controls.Add(this.lb_selected, 0, 0);
            this.p_main.Controls.Add(this.panel1, 3, 0);
            this.p_main.Controls.Add(this.panel2, 2, 0);
            this.p_main.Controls.Add(this.p_functions, 4, 0);
            this.p_main.Controls.Add(this.panel3, 1, 0);
            this.p_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_main.Location = new System.Drawing.Point(0, 0);
            this.p_main.Name = "p_main";
            this.p_main.RowCount = 1;
            this.p_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.p_main.Size = new System.Drawing.Size(380, 44);
            this.p_main.TabIndex = 13;
            this.p_main.Click += new System.EventHandler(this.mouse_Click);
            this.p_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.p_main_MouseDown);
            this.p_main.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // lb_selected
            // 
            this.lb_selected.AutoSize = true;
            this.lb_selected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_selected.Location = new System.Drawing.Point(3, 0);
            this.lb_selected.MaximumSize = new System.Drawing.Size(12, 48);
            this.lb_selected.MinimumSize = new System.Drawing.Size(12, 32);
            this.lb_selected.Name = "lb_selected";
            this.lb_selected.Size = new System.Drawing.Size(12, 44);
            this.lb_selected.TabIndex = 6;
            this.lb_selected.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lb_name);
            this.panel1.Controls.Add(this.lb_description);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(85, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 38);
            this.panel1.TabIndex = 9;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.p_main_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.pb_warning);
            this.panel2.Controls.Add(this.pb_icon);
            this.panel2.Controls.Add(this.pb_error);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(47, 3);
            this.panel2.MaximumSize = new System.Drawing.Size(21, 0);
            this.panel2.MinimumSize = new System.Drawing.Size(32, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(32, 38);
            this.panel2.TabIndex = 12;
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.p_main_MouseDown);
            this.panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // pb_warning
            // 
            this.pb_warning.BackColor = System.Drawing.Color.Transparent;
            this.pb_warning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_warning.Image = FwkEditor3D.Properties.Resources.Exclamation_Mark_24;
            this.pb_warning.Location = new System.Drawing.Point(0, 0);
            this.pb_warning.MaximumSize = new System.Drawing.Size(32, 32);
            this.pb_warning.MinimumSize = new System.Drawing.Size(32, 32);
            this.pb_warning.Name = "pb_warning";
            this.pb_warning.Size = new System.Drawing.Size(32, 32);
            this.pb_warning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_warning.TabIndex = 7;
            this.pb_warning.TabStop = false;
            this.pb_warning.Click += new System.EventHandler(this.pb_error_Click);
            // 
            // pb_icon
            // 
            this.pb_icon.BackColor = System.Drawing.Color.Transparent;
            this.pb_icon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_icon.Enabled = false;
            this.pb_icon.Location = new System.Drawing.Point(0, 0);
            this.pb_icon.Margin = new System.Windows.Forms.Padding(0);
            this.pb_icon.MaximumSize = new System.Drawing.Size(32, 32);
            this.pb_icon.MinimumSize = new System.Drawing.Size(32, 32);
            this.pb_icon.Name = "pb_icon";
            this.pb_icon.Size = new System.Drawing.Size(32, 32);
            this.pb_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_icon.TabIndex = 0;
            this.pb_icon.TabStop = false;
            this.pb_icon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // pb_error
            // 
            this.pb_error.BackColor = System.Drawing.Color.Transparent;
            this.pb_error.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_error.Image = FwkEditor3D.Properties.Resources.Error_32;
            this.pb_error.Location = new System.Drawing.Point(0, 0);
            this.pb_error.MaximumSize = new System.Drawing.Size(32, 32);
            this.pb_error.MinimumSize = new System.Drawing.Size(32, 32);
            this.pb_error.Name = "pb_error";
            this.pb_error.Size = new System.Drawing.Size(32, 32);
            this.pb_error.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_error.TabIndex = 5;
            this.pb_error.TabStop = false;
            this.pb_error.Click += new System.EventHandler(this.pb_error_Click);
            // 
            // p_functions
            // 
            this.p_functions.AutoSize = true;
            this.p_functions.Controls.Add(this.bt_apply);
            this.p_functions.Controls.Add(this.bt_edit);
            this.p_functions.Controls.Add(this.pb_delete);
            this.p_functions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_functions.Location = new System.Drawing.Point(287, 3);
            this.p_functions.MinimumSize = new System.Drawing.Size(90, 0);
            this.p_functions.Name = "p_functions";
            this.p_functions.Size = new System.Drawing.Size(90, 38);
            this.p_functions.TabIndex = 3;
            this.p_functions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // bt_apply
            // 
            this.bt_apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_apply.BackColor = System.Drawing.Color.Transparent;
            this.bt_apply.Image = FwkEditor3D.Properties.Resources.Ok_24;
            this.bt_apply.Location = new System.Drawing.Point(6, 0);
            this.bt_apply.Name = "bt_apply";
            this.bt_apply.Size = new System.Drawing.Size(24, 24);
            this.bt_apply.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.bt_apply.TabIndex = 4;
            this.bt_apply.TabStop = false;
            this.bt_apply.Click += new System.EventHandler(this.bt_apply_Click);
            this.bt_apply.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // bt_edit
            // 
            this.bt_edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_edit.BackColor = System.Drawing.Color.Transparent;
            this.bt_edit.Image = FwkEditor3D.Properties.Resources.Edit_File_24;
            this.bt_edit.Location = new System.Drawing.Point(36, 0);
            this.bt_edit.Name = "bt_edit";
            this.bt_edit.Size = new System.Drawing.Size(24, 24);
            this.bt_edit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.bt_edit.TabIndex = 3;
            this.bt_edit.TabStop = false;
            this.bt_edit.EnabledChanged += new System.EventHandler(this.bt_edit_EnabledChanged);
            this.bt_edit.Click += new System.EventHandler(this.bt_edit_Click);
            this.bt_edit.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // pb_delete
            // 
            this.pb_delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_delete.BackColor = System.Drawing.Color.Transparent;
            this.pb_delete.Image = FwkEditor3D.Properties.Resources.Trash_24;
            this.pb_delete.Location = new System.Drawing.Point(66, 0);
            this.pb_delete.Name = "pb_delete";
            this.pb_delete.Size = new System.Drawing.Size(24, 24);
            this.pb_delete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb_delete.TabIndex = 2;
            this.pb_delete.TabStop = false;
            this.pb_delete.EnabledChanged += new System.EventHandler(this.pb_delete_EnabledChanged);
            this.pb_delete.Click += new System.EventHandler(this.pb_delete_Click);
            this.pb_delete.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.cb_check);
            this.panel3.Controls.Add(this.p_linked);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(21, 3);
            this.panel3.MaximumSize = new System.Drawing.Size(20, 16);
            this.panel3.MinimumSize = new System.Drawing.Size(16, 32);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(20, 32);
            this.panel3.TabIndex = 11;
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.p_main_MouseDown);
            this.panel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // cb_check
            // 
            this.cb_check.AutoSize = true;
            this.cb_check.Location = new System.Drawing.Point(3, 0);
            this.cb_check.Name = "cb_check";
            this.cb_check.Size = new System.Drawing.Size(15, 14);
            this.cb_check.TabIndex = 4;
            this.cb_check.UseVisualStyleBackColor = true;
            this.cb_check.CheckedChanged += new System.EventHandler(this.cb_check_CheckedChanged);
            this.cb_check.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // p_linked
            // 
            this.p_linked.BackColor = System.Drawing.Color.Transparent;
            this.p_linked.BackgroundImage = FwkEditor3D.Properties.Resources.icons8_link_16;
            this.p_linked.Location = new System.Drawing.Point(3, 16);
            this.p_linked.MaximumSize = new System.Drawing.Size(16, 16);
            this.p_linked.MinimumSize = new System.Drawing.Size(16, 16);
            this.p_linked.Name = "p_linked";
            this.p_linked.Size = new System.Drawing.Size(16, 16);
            this.p_linked.TabIndex = 8;
            this.p_linked.Click += new System.EventHandler(this.p_linked_Click);
            // 
            // t_animation
            // 
            this.t_animation.Interval = 10;
            this.t_animation.Tick += new System.EventHandler(this.t_animation_Tick);
            // 
            // InfillTypeItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.p_main2);
            this.Controls.Add(this.p_delete);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "InfillTypeItem";
            this.Size = new System.Drawing.Size(492, 44);
            this.Load += new System.EventHandler(this.GenericListBox_Load);
            this.p_delete.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_redDelete)).EndInit();
            this.p_main2.ResumeLayout(false);
            this.p_main2.PerformLayout();
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_warning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_error)).EndInit();
            this.p_functions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bt_apply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bt_edit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_delete)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
