/*
 * Keeps the node-type list for the level on top of MainForm.NodeTypes, shows the parameter panel
 * for the picked vertex, and offers cut, copy and paste of types through the clipboard format
 * "Boxit". Push and Pop move through MainForm.NodeTypes as a stack and rebind lb_nodes to its top,
 * so every insert, paste and lookup here works on MainForm.NodeTypes.Peek(). Calls from outside to
 * ElementSelected and ElementDeselected refresh nodeParameterControl and move the list selection
 * to the vertex's type. A cut only records the chosen items and their source list; the next paste
 * through appendAt finishes it in PasteEvent, which removes them from that source list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Framework3D.VirtualDatabase;
using Framework3D.Geometry;
using Framework3D.AmadeusInterface;

using Kernel.dotnet.Framework;
using Presentation.Winforms;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet;
using Presentation.Winforms.Translation;
using Welnevan.AppFwExt.ProjectFramework;

using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using TelterelWireframeSash = Framework3D.Geometry.HydroWireframeSash;
using TelterelWireframeVertex = Framework3D.Geometry.HydroWireframeVertex;

namespace FwkEditor3D.Forms
{
    public partial class NodesForm : UserControl
    {
        /// <summary>
        /// Items chosen by the last cut. While it is non-empty, the next paste is a move: appendAt
        /// keeps the pasted names and PasteEvent removes these types from refListToCutFrom. A copy
        /// clears it, so copying after a cut turns the pending paste into a plain copy.
        /// </summary>
        private List<NodeTypeItem> toCut = new List<NodeTypeItem>();

        private MainForm MainForm = null;
        private Guid m_PartSelected;
        public NodesForm(MainForm mainForm)
        {
            InitializeComponent();
            // Replaces the designer's default factory so that lb_nodes builds NodeTypeItem rows;
            // the handlers below cast every row to NodeTypeItem.
            lb_nodes.Factory = new ListBoxItemFactory<NodeTypeItem>();
            
            // MainForm must be assigned before InitializeParametersArea, which passes it to the
            // NodeParameterControl constructor.
            MainForm = mainForm;
            m_PartSelected = Guid.Empty;
            this.InitializeParametersArea(ElementTypeEnum.NODE);
            bt_SelectAllNode.Text = "";

            H_Translate aTranslation = new H_Translate("FRMW3D");
            this.Translate(aTranslation);

            aTranslation.InitControlColor(this.Controls);
            aTranslation.InitEventOnTranslationControls(this.Controls);
        }

        public void InvalidateItems()
        {
            // Refreshes the row items first, then asks for a repaint so the refreshed rows are
            // drawn.
            lb_nodes.InalidateItems();
            lb_nodes.Invalidate();
        }

        /// <summary>
        /// Pushes a new level onto the shared stack and rebinds the list to it; Pop removes the top
        /// and rebinds to the level below.
        /// </summary>
        public void Push(NodeTypeReferenceList nodetypes)
        {
            MainForm.NodeTypes.Push(nodetypes);
            lb_nodes.Objects = MainForm.NodeTypes.Peek();
            InvalidateItems();
        }

        public void Pop()
        {
            MainForm.NodeTypes.Pop();
            lb_nodes.Objects = MainForm.NodeTypes.Peek();
            InvalidateItems();
        }

        public void InitDialog()
        {
            Push(Framework3D.NodeTypes);
            bt_SelectAllNode.Visible = true;
            nodeParameterControl.InitDialog();
        }

        /// <summary>
        /// Forwards to MainForm, so it always reflects the framework MainForm currently holds.
        /// </summary>
        public Framework3D.VirtualDatabase.Framework Framework3D { get { return MainForm.Framework3D; } }

        /// <summary>
        /// Created by InitializeParametersArea from the constructor; the Element* methods use it
        /// without a null check.
        /// </summary>
        NodeParameterControl nodeParameterControl = null;
        private void velranexDataGridViewType_SelectionChanged(object sender, EventArgs e)
        {

        }

        private void velranexCheckBoxRealisticView_CheckedChanged(object sender, EventArgs e)
        {
            // ListSelectedElements returns the select tool's selected nodes whatever type is
            // passed. After the edges are invalidated, the same selection is applied again through
            // MainForm.
            List<Welnevan.Wireframe.WireframeElement> list = ListSelectedElements(ElementTypeEnum.NODE);
            Framework3D.Wireframe.EdgesInvalidate();
            MainForm.SelectElements(list);
        }

        /// <summary>
        /// User has selected a vertices' Type
        /// </summary>
        public void ElementSelectedInVertexTab(bool bSel, TelterelWireframeVertex Vertex)
        {
            // Only a selection with a vertex changes the label; a deselection leaves the last
            // class name shown.
            if (bSel && Vertex != null) {
                nodeParameterControl.LabelClass = InterfClass.amadeusInterface.GetClassName((int)Vertex.NodeClass, ElementTypeEnum.NODE);
            }
        }

        public void ElementSelected(Welnevan.Wireframe.WireframeElement pElement)
        {
            // The as cast hands null to the parameter control when the element is not a vertex.
            nodeParameterControl.Node = pElement as TelterelWireframeVertex;
            nodeParameterControl.UpdateControl();

            TelterelWireframeVertex vertex = pElement as TelterelWireframeVertex;

            if (vertex != null) {
                      
                // Takes the first type in the current level whose Name equals the vertex's
                // NodeTypeName; with no match the list selection is left as it was.
                NodeTypeReferenceList nodeTypes = lb_nodes.Objects as NodeTypeReferenceList;
                NodeTypeReferencePtr typeToSelect = null;
                foreach (var entry in nodeTypes) {
                    if (entry.Name == vertex.NodeTypeName) {
                        typeToSelect = entry;
                        break;
                    }
                }

                if(typeToSelect != null)
                {
                    lb_nodes.SelectItem(typeToSelect, true);
                    lb_nodes.FocusOnItem(typeToSelect);
                }
                                
            }
            // With the frame locked, the apply buttons on every row are turned off if any edge of
            // the vertex is one of the four auto-infill classes. Example: a vertex with one
            // FE_AUTO_INFILL_TOP edge gives SetApply_Enabled(false) on all rows; with none of
            // those edges, all rows are enabled.
            if (vertex != null && Framework3D.FrameLocked)
            {
                bool allButtonsEnabled = true;
                foreach (TelterelWireframeEdge e in vertex.AllEdges)
                {
                    if (e.EdgeClass == EdgeClassEnum.FE_AUTO_INFILL_HORIZONTAL || e.EdgeClass == EdgeClassEnum.FE_AUTO_INFILL_TOP || e.EdgeClass == EdgeClassEnum.FE_AUTO_INFILL_BOTTOM || e.EdgeClass == EdgeClassEnum.FE_AUTO_INFILL_VERTICAL)
                    {
                        allButtonsEnabled = false;
                    }

                }
                foreach (NodeTypeItem it in lb_nodes.ListBoxItems)
                {
                    it.SetApply_Enabled(allButtonsEnabled);
                }
            }
            Invalidate();
        }

        public void ElementDeselected(Welnevan.Wireframe.WireframeElement pElement)
        {
            nodeParameterControl.UpdateControl();
        }

        internal void InitializeParametersArea(ElementTypeEnum eType)
        {
            nodeParameterControl = new NodeParameterControl(MainForm);
            this.nodeParameterControl.Dock = DockStyle.Fill;
            this.p_parameters.Controls.Add(nodeParameterControl);
        }

        private void buttonSelectAllType_Click(object sender, EventArgs e)
        {
            SelectAllType();
        }

        private void SelectAllType()
        {
            // Only the first selected row counts. OnApplyed runs even when that row has no
            // NodeType.
            if (lb_nodes.SelectedItem.Count > 0)
            {
                NodeTypeItem item = lb_nodes.SelectedItem[0] as NodeTypeItem;
                if (item != null && item.NodeType != null)
                {
                    SelectAll(item.NodeType);
                }
                MainForm.selectTool.OnApplyed();
            }
        }

        /// <summary>
        /// Every vertex is either selected or deselected, so the result replaces the current
        /// selection. Vertices without a type match only a type whose name starts with "---".
        /// Example: for type "A", vertices whose NodeType.Name is "A" are selected, and all others,
        /// untyped ones included, are deselected.
        /// </summary>
        internal void SelectAll(NodeTypeReferencePtr nType)
        {
            foreach (TelterelWireframeVertex vert in Framework3D.Wireframe.Verts)
            {
                if (vert.NodeType == null)
                {
                    if (nType.Name.StartsWith("---"))
                    {
                        MainForm.selectTool.Select(vert.SceneNode);
                    }
                    else
                    {
                        MainForm.selectTool.Deselect(vert.SceneNode);
                    }
                }
                else
                {
                    if (vert.NodeType.Name == nType.Name)
                    {
                        MainForm.selectTool.Select(vert.SceneNode);
                    }
                    else
                    {
                        MainForm.selectTool.Deselect(vert.SceneNode);
                    }
                }
            }
        }

        internal List<Welnevan.Wireframe.WireframeElement> ListSelectedElements(ElementTypeEnum eType)
        {
            var elements = new List<Welnevan.Wireframe.WireframeElement>();
            elements.AddRange(MainForm.selectTool.SelectedNodes);
            return elements;
        }

        #region Copy-Paste routines

        public void tsmi_copy_Click(object sender, EventArgs e)
        {
            // Clearing toCut turns any pending cut into a copy. Rows whose name starts with "---"
            // are never copied, and if nothing qualifies the clipboard keeps its earlier content.
            toCut.Clear();
            List<IClippable> copy = new List<IClippable>();
            foreach (var item in lb_nodes.ListBoxItems)
            {
                if (item.Selected && !(item as NodeTypeItem).NodeType.Name.StartsWith("---"))
                {
                    copy.Add((item as NodeTypeItem).NodeType);
                }
            }
            if (copy.Count > 0)
            {
                Clipboard.SetData("Boxit", new ClipboardBuffer(copy));
            }
        }

        private void appendAt(int index)
        {
            // Inserting is never allowed at position 0, the same rule used when adding a type.
            index = Math.Max(1, index);
            var content = (ClipboardBuffer)Clipboard.GetData("Boxit");
            var copy = ((List<IClippable>)content);
            // Walking the buffer backwards while inserting at one fixed index keeps the copied
            // order: for [A, B] at index 3, B goes to 3, then A goes to 3 and pushes B to 4.
            for (int i = copy.Count - 1; i >= 0; --i)
            {
                if (copy[i] is NodeTypeReferencePtr)
                {
                    var type = ((NodeTypeReferencePtr)copy[i]);
                    // A pasted type starts out marked as not in use.
                    type.IsUsed = false;

                    // A copy is renamed so it does not collide with an existing row; a cut keeps
                    // its name, since PasteEvent removes the original afterwards.
                    if (toCut.Count == 0) {
                        MakeTypeNameUnique(type);
                    }
                                        
                    type.UpdateModelObject(Framework3D.CFramework, type.Errors);
                    MainForm.NodeTypes.Peek().Insert(index, type);
                    lb_nodes.SelectItem(type, true);
                    lb_nodes.FocusOnItem(type);
                }
            }
            // Completes a pending cut; after a copy it does nothing.
            PasteEvent();
        }
        public void tsmi_appendBuffer_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit"))
            {
                // Pastes before the selected row with the highest list index. Example: rows at 2
                // and 5 selected gives index 5, so the pasted types land before the row at 5. With
                // no selection, or no selected type found in the level, index stays -1 and the
                // paste goes to the end.
                int index = -1;
                foreach (NodeTypeItem item in lb_nodes.SelectedItem)
                {
                    index = Math.Max(MainForm.NodeTypes.Peek().IndexOf(item.NodeType), index);
                }
                if (index < 0) index = MainForm.NodeTypes.Peek().Count;
                appendAt(index);
                InvalidateItems();

            }
        }
        public void tsmi_appendBufferEnd_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit")) {
                // Always appends after the last type of the current level.
                int index = MainForm.NodeTypes.Peek().Count;
                appendAt(index);
            }
        }

        public void tsmi_Cut_Click(object sender, EventArgs e)
        {
            // Nothing is removed here. The items, the level they came from and the clipboard
            // buffer are recorded, and the removal happens in PasteEvent on the next paste, even
            // if another level has been pushed by then.
            toCut.Clear();
            List<IClippable> copy = new List<IClippable>();
            foreach (var item in lb_nodes.ListBoxItems)
            {
                if (item.Selected && !(item as NodeTypeItem).NodeType.Name.StartsWith("---"))
                {
                    toCut.Add(item as NodeTypeItem);
                    copy.Add((item as NodeTypeItem).NodeType);
                }
            }

            refListToCutFrom = MainForm.NodeTypes.Peek();
            ItemListToCutFrom = lb_nodes.ListBoxItems;

            if (copy.Count > 0)
            {
                Clipboard.SetData("Boxit", new ClipboardBuffer(copy));
            }
        }

        private NodeTypeReferenceList refListToCutFrom;
        private List<ListBoxItem> ItemListToCutFrom;

        /// <summary>
        /// After a cut-paste, removes the cut types from the level they were cut from and clears
        /// the clipboard so the moved types can't be pasted a second time. After a copy, toCut is
        /// empty and the clipboard is kept, so the same buffer can be pasted again.
        /// </summary>
        private void PasteEvent()
        {
            if (toCut.Count > 0)
            {
                foreach (var item in toCut)
                {
                    refListToCutFrom.Remove(item.NodeType);
                }
                toCut.Clear();
                Clipboard.Clear();
            }
        }

        #endregion Copy-Paste routines

        private void Translate(H_Translate aTranslation)
        {
            // Begin and End bracket all component translations for this control.
            aTranslation.Begin();

            tsmi_cut.Text = aTranslation.TranslateComponent(tsmi_cut, 376);
            tsmi_copy.Text = aTranslation.TranslateComponent(tsmi_copy, 138);
            tsmi_paste.Text = aTranslation.TranslateComponent(tsmi_paste, 255);
            lb_parameters.Text = aTranslation.TranslateComponent(lb_parameters, 5);

            this.tt_tooltip.SetToolTip(this.pbtnDelete, aTranslation.TranslateMessage("FRMW3D", 390, "__Delete selected nodes"));
            this.tt_tooltip.SetToolTip(this.bt_SelectAllNode, aTranslation.TranslateMessage("FRMW3D", 391, "__Select all nodes with this type"));

            aTranslation.End();
        }

        #region NodeTypeItem events

        private void lb_nodes_ItemInitialized(object sender, EventArgs e)
        {
            // Each row built by the factory gets MainForm and the shared context menu, so
            // right-clicking a row opens cms_menu.
            NodeTypeItem nti = (sender as NodeTypeItem);
            if(nti != null)
            {
                nti.MainForm = MainForm;
                nti.ContextMenuStrip = lb_nodes.ItemContextMenuStrip;
            }
        }

        #endregion NodeTypeItem events

        private void lb_nodes_AddItemClick(object sender, EventArgs e)
        {
            var nodeT = new NodeTypeReferencePtr();
            // The new type is inserted only when the edit dialog returns true. Its errors are
            // cleared and its model object is invalidated before UpdateModelObject, so the model
            // is rebuilt from the edited values.
            if (InterfClass.amadeusInterface.Edit(Framework3D.CFramework, nodeT)) {
                nodeT.Errors.Clear();
                nodeT.InvalidateModelObject();
                nodeT.UpdateModelObject(Framework3D.CFramework, nodeT.Errors);
                int index = -1;
                // Same position rule as paste: before the highest selected row, at the end when
                // there is no selection, and never at index 0.
                foreach (NodeTypeItem item in lb_nodes.SelectedItem)
                {
                    index = Math.Max(MainForm.NodeTypes.Peek().IndexOf(item.NodeType), index);
                }
                if (index < 0) index = MainForm.NodeTypes.Peek().Count;
                index = Math.Max(1, index);
                MainForm.NodeTypes.Peek().Insert(index, nodeT);
            }
        }

        #region Menu related functions

        private void cms_menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // MainForm adjusts the menu first, and then cut, copy and paste are set from this
            // list's state. Cut and copy need at least one selected row; paste is enabled by
            // either clipboard format.
            MainForm.CheckContextMenuStrip(this, cms_menu, null);

            List<Presentation.Winforms.ListBoxItem> items = new List<Presentation.Winforms.ListBoxItem>();
            foreach (var item in lb_nodes.ListBoxItems)
            {
                if (item.Selected)
                {
                    items.Add(item);
                }
            }
            tsmi_copy.Enabled = items.Count > 0;
            tsmi_cut.Enabled = tsmi_copy.Enabled;
            tsmi_paste.Enabled = Clipboard.ContainsData("Boxit") || Clipboard.ContainsData("ListBoxit");
        }

        #endregion Menu related functions

        private void pbtnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the select tool's selection, not the list rows. Unchecking afterwards is
            // needed because a radio button in Button appearance otherwise stays pressed after a
            // click.
            MainForm.selectTool.DeleteSelected();
            pbtnDelete.Checked = false;
        }
        public void setAllButtonApply(bool enabled)
        {
            // Sets the apply-button state on every row of the current level.
            foreach (NodeTypeItem it in lb_nodes.ListBoxItems)
            {
                it.BtApplyEnabled = enabled;
            }
        }

        protected List<string> GetAllTypesNames()
        {
            // Collects the PtrName of every row now in the list; duplicates are kept.
            List<string> result = new List<string>();
            foreach (NodeTypeItem item in lb_nodes.ListBoxItems)
            {
                result.Add(item.NodeType.PtrName);
            }
            return result;
        }

        /// <summary>
        /// Leaves the name unchanged if no row already uses it. Otherwise the regex strips a
        /// trailing "_" plus any digits, and the smallest free "_n" suffix is appended. Example:
        /// "Corner_2" with rows "Corner_1" and "Corner_2" becomes base "Corner"; _1 and _2 are
        /// taken, so the result is "Corner_3". A bare trailing "_" is stripped too.
        /// </summary>
        protected void MakeTypeNameUnique(NodeTypeReferencePtr typePtr)
        {
            // Unique node type name
            var name = typePtr.PtrName;
            var otherNames = new HashSet<string>(GetAllTypesNames());

            if (otherNames.Contains(name) == false)
            {
                return;
            }

            // Remove existing enumerator pattern at the end of the name.
            string strRegex = @"_\d*$";

            Regex re = new Regex(strRegex);
            Match m = re.Match(name);
            if (m.Success)
            {
                name = name.Substring(0, name.Length - m.Length);
            }

            // Generate a unique name
            int counter = 1;
            while (otherNames.Contains(name + "_" + counter.ToString()))
            {
                counter = counter + 1;
            };
            typePtr.PtrName = name + "_" + counter.ToString();
        }
        public void UpdateDeleteButton(List<ProjectElement> pElements)
        {
            bool deleteButtonEnabled = true;

            // An empty list leaves the button enabled. Otherwise it is disabled as soon as one
            // element is a corner vertex of its sash; SortVertices runs before CornerVertices is
            // read.
            if (pElements.Count > 0)
            {
                foreach (Welnevan.Wireframe.WireframeElement pElem in pElements)
                {
                    TelterelWireframeSash pSash = pElem.Group as TelterelWireframeSash;
                    if (pSash != null)
                    {
                        pSash.SortVertices();
                        // corner vertices of a sash can't be deleted
                        if (pSash.CornerVertices.Contains(pElem))
                        {
                            deleteButtonEnabled = false;
                            break;
                        }
                    }
                }
            }

            pbtnDelete.Enabled = deleteButtonEnabled;

        }
        /// <summary>
        /// Reports the state last set by UpdateDeleteButton.
        /// </summary>
        public bool CanDeleteButton()
        {
            return pbtnDelete.Enabled;
        }
    }
}
