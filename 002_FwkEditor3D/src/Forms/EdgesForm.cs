/*
 * Presents a panel for managing edge types: a list of the edge types on top of the main form's
 * stack, plus a parameter area and buttons to delete edges or select every edge of one type. Push
 * and Pop change that stack and then point the list box at its new top, so the panel always shows
 * the current level. Selecting an edge in the wireframe highlights its type in the list and may
 * lock the apply and reverse controls. Cut, copy and paste move type references through the
 * clipboard under the "Boxit" format. After a cut, the paste step removes the originals from the
 * list that was current when the cut was made.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.dotnet.Framework;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Welnevan.Wireframe;
using Framework3D.VirtualDatabase;
using Framework3D.Geometry;
using Framework3D.AmadeusInterface;
using Presentation.Winforms.Translation;
using Presentation.Winforms;


using TechClass = Kernel.dotnet.Framework.EdgeClassEnum;

namespace FwkEditor3D.Forms
{
	public class EdgesForm : UserControl
	{

        /// <summary>
        /// Items taken by the last cut. A non-empty list tells appendAt to keep pasted names
        /// unchanged and tells PasteEvent to remove these originals. Copy and cut both clear it
        /// first.
        /// </summary>
        List<EdgeTypeItem> toCut = new List<EdgeTypeItem>();

		private MainForm m_MainForm;
		private Guid m_PartSelected;

		EdgeParameterControl edgeParameterControl;

		Kernel.dotnet.Framework.EdgeTypeReferenceList refListToCutFrom = null;      // Temp
		List<ListBoxItem> ItemListToCutFrom = null;                                 // Temp

		/// <summary>
		/// Builds the designer controls first, because InitializeParametersArea adds its control to
		/// p_parameters and Translate sets texts on the menu items and buttons.
		/// </summary>
		public EdgesForm(MainForm mainForm)
		{
			InitializeComponent();

			lb_edges.Factory = new ListBoxItemFactory<EdgeTypeItem>();

			m_MainForm = mainForm;

			m_PartSelected = Guid.Empty;
			InitializeParametersArea(ElementTypeEnum.EDGE);

            // The select-all button shows only its image, so its text is blanked; its meaning
            // comes from the tooltip set in Translate.
            bt_SelectAllEdge.Text = "";

            H_Translate formTranslation = new H_Translate("FRMW3D");
            Translate(formTranslation);
            formTranslation.InitControlColor(Controls);

            formTranslation.InitEventOnTranslationControls(Controls);
		}


        public void InvalidateItems()
        {
            lb_edges.InalidateItems();
            lb_edges.Invalidate();
        }

		/// <summary>
		/// Pushes a new level onto the main form's edge type stack and rebinds the list box to it,
		/// so later list edits work on this level.
		/// </summary>
		public void Push(EdgeTypeReferenceList edgetypes)
		{
			m_MainForm.EdgeTypes.Push(edgetypes);

			lb_edges.Objects = m_MainForm.EdgeTypes.Peek();
            InvalidateItems();
		}
		/// <summary>
		/// Drops the top level and rebinds the list box to the level below, which then becomes the
		/// target of paste and add.
		/// </summary>
		public void Pop()
		{
			m_MainForm.EdgeTypes.Pop();

			lb_edges.Objects = m_MainForm.EdgeTypes.Peek();
            InvalidateItems();
		}
		public void InitDialog()
		{
			Push(Framework3D.CFramework.EdgeTypes);

			bt_SelectAllEdge.Visible = true;

			edgeParameterControl.InitDialog();
		}

		public Framework3D.VirtualDatabase.Framework Framework3D
		{
			get { return m_MainForm.Framework3D; }
		}

		private void velranexDataGridViewType_SelectionChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Takes the selected edges before invalidating the wireframe edges, then selects them
		/// again, so the selection survives the redraw for the realistic view.
		/// </summary>
		private void velranexCheckBoxRealisticView_CheckedChanged(object sender, EventArgs e)
		{
			List<WireframeElement> elements = ListSelectedElements(ElementTypeEnum.EDGE);

			Framework3D.Wireframe.EdgesInvalidate();
			m_MainForm.SelectElements(elements);
		}

		public bool CheckBoxRealisticEdgeViewChecked
		{
			get{ return edgeParameterControl.CheckBoxRealisticEdgeViewChecked;}
		}

		/// <summary>
		/// Refreshes the parameters, then finds the first list entry whose Name matches the edge's
		/// EdgeTypeName, and selects it and scrolls to it. When the frame is locked and the edge is
		/// a mullion, transom, joint or corner mullion, every item's apply button and the reverse
		/// control are disabled; in all other cases they are enabled.
		/// </summary>
		public void ElementSelected(WireframeElement pElement)
		{
			edgeParameterControl.UpdateControl();
			HydroWireframeEdge hEdge = pElement as HydroWireframeEdge;
			
				if(hEdge != null)
				{
					EdgeTypeReferencePtr tPtr = null;
					foreach(EdgeTypeReferencePtr item in lb_edges.Objects)
					{
						if(item.Name == hEdge.EdgeTypeName)
						{
							tPtr = item;
							break;
						}
					}
					if(tPtr != null)
					{
						lb_edges.SelectItem(tPtr, true);
						lb_edges.FocusOnItem(tPtr);
					}

                bool tEnabled = true;
                if (Framework3D.FrameLocked)
                {   
                    if (hEdge.EdgeClass == TechClass.MULLION || hEdge.EdgeClass == TechClass.TRANSOM || hEdge.EdgeClass == TechClass.JOINT || hEdge.EdgeClass == TechClass.CORNERMULLION)
                    {
                        tEnabled = false;
                    }
                }
                foreach (ListBoxItem item in this.lb_edges.ListBoxItems)
                {
                    ((EdgeTypeItem)item).SetApply_Enabled(tEnabled);
                }
                this.edgeParameterControl.set_reverse_Enabled(tEnabled);
                    this.Invalidate();
				}	
		}

		public void ElementDeselected(WireframeElement pElement)
		{
			edgeParameterControl.UpdateControl();
		}
		
		internal void InitializeParametersArea(ElementTypeEnum eType)
		{
			edgeParameterControl = new EdgeParameterControl(m_MainForm);
			edgeParameterControl.Dock = DockStyle.Fill;
			p_parameters.Controls.Add(edgeParameterControl);
		}

		void buttonSelectAllType_Click(object sender, EventArgs e)
		{
			SelectAllType();
		}

		/// <summary>
		/// Uses only the first selected list item. OnApplyed on the select tool runs whenever
		/// something is selected, even when that item carries no edge type.
		/// </summary>
		private void SelectAllType()
		{
 			if (lb_edges.SelectedItem.Count > 0)
 			{
 				EdgeTypeItem edgeTypeItem = lb_edges.SelectedItem[0] as EdgeTypeItem;
 				if (edgeTypeItem != null && edgeTypeItem.EdgeType != null)
 				{
 					SelectAll(edgeTypeItem.EdgeType);
 				}
 				m_MainForm.selectTool.OnApplyed();
 			}
		}

		/// <summary>
		/// Goes through all wireframe edges and sets each one's selection from the type name. Edges
		/// with a matching type name are selected and all others are deselected. Edges with no type
		/// at all are selected only when the chosen type's name starts with "---".
		/// </summary>
		internal void SelectAll(EdgeTypeReferencePtr eType)
        {
            foreach (HydroWireframeEdge anEdge in Framework3D.Wireframe.AllEdges)
            {
                if (anEdge.EdgeType == null)
                {
                    if (eType.Name.StartsWith("---"))
                        m_MainForm.selectTool.Select(anEdge.SceneEdge);
                    else
                        m_MainForm.selectTool.Deselect(anEdge.SceneEdge);
                }
                else if (anEdge.EdgeType.Name == eType.Name)
                {
                    m_MainForm.selectTool.Select(anEdge.SceneEdge);
                }
                else
                {
                    m_MainForm.selectTool.Deselect(anEdge.SceneEdge);
                }
            }
		}

        /// <summary>
        /// Copies the select tool's current selection for the given element kind into a new list;
        /// any other enum value gives an empty list.
        /// </summary>
        internal List<WireframeElement> ListSelectedElements(ElementTypeEnum eType)
        {
            List<WireframeElement> list = new List<WireframeElement>();

            switch (eType)
            {
                case ElementTypeEnum.NODE: list.AddRange(m_MainForm.selectTool.SelectedNodes); break;
                case ElementTypeEnum.EDGE: list.AddRange(m_MainForm.selectTool.SelectedEdges); break;
                case ElementTypeEnum.FACE: list.AddRange(m_MainForm.selectTool.SelectedFaces); break;
            }
            return list;
        }

        /// <summary>
        /// Copies the selected types, except those whose names start with "---", to the clipboard.
        /// toCut is cleared first so that the next paste counts as a copy and makes the pasted
        /// names unique.
        /// </summary>
        public void tsmi_copy_Click(object sender, EventArgs e)
        {
            toCut.Clear();
            List<IClippable> refs = new List<IClippable>();
            foreach (ListBoxItem item in lb_edges.ListBoxItems)
            {
                if (item.Selected)
                {
                    if (((EdgeTypeItem)item).EdgeType.Name.StartsWith("---") == false)
                    {
                        refs.Add(((EdgeTypeItem)item).EdgeType);
                    }
                }
            }

            if (refs.Count > 0)
                Clipboard.SetData("Boxit", new ClipboardBuffer(refs));
        }

        /// <summary>
        /// Inserts the clipboard's edge type references into the top list, all at the same index.
        /// Looping from last to first keeps their order: with A, B, C pasted at index 3, C goes to
        /// 3, then B pushes it to 4, then A pushes both down, giving A, B, C. The index is never
        /// below 1; for example, pasting with the first entry selected gives index 0, which becomes
        /// 1, so the paste lands after that entry.
        /// </summary>
        private void appendAt(int index)
        {
            index = Math.Max(1, index);
            ClipboardBuffer buffer = (ClipboardBuffer)Clipboard.GetData("Boxit");
            List<IClippable> refs = (List<IClippable>)buffer;
            for (int i = refs.Count - 1; i >= 0; i--)
            {
                if (refs[i] is EdgeTypeReferencePtr)
                {
                    EdgeTypeReferencePtr ptr = (EdgeTypeReferencePtr)refs[i];        
                    ptr.IsUsed = false;
                    // Only copied items are renamed; a cut keeps its names because PasteEvent then
                    // removes the originals.
                    if (toCut.Count == 0)
                    {
                        MakeTypeNameUnique(ptr);
                    }
                    ptr.UpdateModelObject(Framework3D.CFramework, ptr.Errors);

                    m_MainForm.EdgeTypes.Peek().Insert(index, ptr);

                    lb_edges.SelectItem(ptr, true);
                    lb_edges.FocusOnItem(ptr);
                }
            }
            PasteEvent();
        }


        /// <summary>
        /// Pastes at the highest list position among the selected types, which pushes that type
        /// down below the pasted ones. With no selection, the index stays -1 and the paste goes to
        /// the end of the list.
        /// </summary>
        public void tsmi_appendBuffer_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit"))
            {
                int index = -1;
                foreach (EdgeTypeItem item in lb_edges.SelectedItem)
                {
                    EdgeTypeItem buffer = item;
                    index = Math.Max(m_MainForm.EdgeTypes.Peek().IndexOf(buffer.EdgeType), index);
                }

                if (index < 0)
                {
                    index = m_MainForm.EdgeTypes.Peek().Count;
                }
                appendAt(index);

                InvalidateItems();
            }
        }

        public void tsmi_appendBufferEnd_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit"))
            {
                int index = m_MainForm.EdgeTypes.Peek().Count;
                appendAt(index);
            }
        }

        /// <summary>
        /// Behaves like copy, but also records the items in toCut and remembers the list level and
        /// list items they came from, so a later paste can remove them from that level even after a
        /// Push or Pop.
        /// </summary>
        public void tsmi_Cut_Click(object sender, EventArgs e)
        {
            toCut.Clear();
            List<IClippable> refs = new List<IClippable>();
            foreach (ListBoxItem item in lb_edges.ListBoxItems)
            {
                if (item.Selected)
                {
                    if (((EdgeTypeItem)item).EdgeType.Name.StartsWith("---") == false)
                    {
                        EdgeTypeItem buffer = (EdgeTypeItem)item;
                        toCut.Add(buffer);
                        refs.Add(((EdgeTypeItem)item).EdgeType);
                    }
                }
            }
            
            refListToCutFrom = m_MainForm.EdgeTypes.Peek();
            ItemListToCutFrom = lb_edges.ListBoxItems;

            if (refs.Count > 0)
                Clipboard.SetData("Boxit", new ClipboardBuffer(refs));
        }

        // Remove cutted EdgeTypes after paste has been done
        private void PasteEvent()
        {
            if (toCut.Count > 0)
            {
                foreach (EdgeTypeItem item in toCut)
                {
                    refListToCutFrom.Remove(item.EdgeType);
                }
                toCut.Clear();
                Clipboard.Clear();
            }
        }

		/// <summary>
		/// Replaces the texts of the menu items and the label, and the two tooltips, with
		/// translated strings between Begin and End; the designer texts are only defaults.
		/// </summary>
		private void Translate(H_Translate aTranslation)
		{
			aTranslation.Begin();
            tsmi_cut.Text = aTranslation.TranslateComponent(tsmi_cut, 376);
            tsmi_copy.Text = aTranslation.TranslateComponent(tsmi_copy, 138);
            tsmi_paste.Text = aTranslation.TranslateComponent(tsmi_paste, 255);

			lb_parameters.Text = aTranslation.TranslateComponent(lb_parameters, 4);
			tt_tooltips.SetToolTip(pbtnDelete, aTranslation.TranslateMessage("FRMW3D", 388, "__Delete selected edges"));
			tt_tooltips.SetToolTip(bt_SelectAllEdge, aTranslation.TranslateMessage("FRMW3D", 389, "__Select all edges with this type"));
			aTranslation.End();
		}

		private void TranslateRadioButton(H_Translate aTranslation)
		{
			aTranslation.Begin();
			aTranslation.End();
		}

		/// <summary>
		/// Runs for each list item the list box creates, giving it the main form and the list's
		/// shared item context menu.
		/// </summary>
		void lb_edges_ItemInitialized(object sender, EventArgs e)
		{
			EdgeTypeItem item = sender as EdgeTypeItem;
			if(item != null)
			{
				item.MainForm = m_MainForm;
				item.ContextMenuStrip = lb_edges.ItemContextMenuStrip;
			}
		}

		/// <summary>
		/// Opens the new, empty type in the external editor. If the edit is confirmed, its errors
		/// are cleared and its model object is rebuilt before it is inserted. The insert position
		/// follows the same rule as paste: the highest selected position, or the end when nothing
		/// is selected, and never below 1.
		/// </summary>
		void lb_edges_AddItemClick(object sender, EventArgs e)
		{
			EdgeTypeReferencePtr pEdgeType = new EdgeTypeReferencePtr();
			bool bReturn = global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.Edit(Framework3D.CFramework, pEdgeType);
			if (bReturn == true)
			{
				pEdgeType.Errors.Clear();
				pEdgeType.InvalidateModelObject();
				pEdgeType.UpdateModelObject(Framework3D.CFramework, pEdgeType.Errors);

                int index = -1;
                foreach (EdgeTypeItem item in lb_edges.SelectedItem)
                {
                    EdgeTypeItem buffer = item;
                    index = Math.Max(m_MainForm.EdgeTypes.Peek().IndexOf(buffer.EdgeType), index);
                }
                if (index < 0)
                {
                    index = m_MainForm.EdgeTypes.Peek().Count;
                }

                index = Math.Max(1, index);

                m_MainForm.EdgeTypes.Peek().Insert(index, pEdgeType);
			}
		}



        /// <summary>
        /// Enables Cut and Copy only when at least one list item is selected. Paste is enabled when
        /// the clipboard holds either the "Boxit" or the "ListBoxit" format.
        /// </summary>
        private void cms_menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainForm.CheckContextMenuStrip(this, this.cms_menu, null);

            List<ListBoxItem> itemsSelected = new List<ListBoxItem>();
            foreach (ListBoxItem listboxItem in this.lb_edges.ListBoxItems)
            {
                if (listboxItem.Selected)
                    itemsSelected.Add(listboxItem);
            }

            this.tsmi_copy.Enabled = itemsSelected.Count > 0;
            this.tsmi_cut.Enabled = this.tsmi_copy.Enabled;
            this.tsmi_paste.Enabled = Clipboard.ContainsData("Boxit") || Clipboard.ContainsData("ListBoxit");
        }

		/// <summary>
		/// pbtnDelete is a radio button drawn as a button, so it stays checked after a click;
		/// unchecking it lets it act like a push button.
		/// </summary>
		void pbtnDelete_Click(object sender, EventArgs e)
        {
			m_MainForm.selectTool.DeleteSelected();
			pbtnDelete.Checked = false;
        }

		void lb_edges_MouseDown(object sender, MouseEventArgs e)
		{
		}

		public void setAllButtonApply(bool enabled)
		{
			foreach(EdgeTypeItem lbItem in lb_edges.ListBoxItems)
			{
				lbItem.BtApplyEnabled = enabled;
			}
		}

		public bool ReverseButtonEnabled
		{
			get { return this.edgeParameterControl.ReverseButtonEnabled; }
			set { this.edgeParameterControl.ReverseButtonEnabled = value; }
		}

		protected List<string> GetAllTypesNames()
		{
			List<string> names = new List<string>();
			foreach (ListBoxItem item in lb_edges.ListBoxItems)
			{
				names.Add(((EdgeTypeItem)item).EdgeType.PtrName);
			}
			return names;
		}

		/// <summary>
		/// Leaves the name as it is if no list item has the same PtrName. Otherwise it removes a
		/// trailing "_digits" suffix and adds the first free "_n", counting from 1. For example, if
		/// "Frame_2" is taken, as are "Frame_1" and "Frame_2", the base is "Frame" and the result
		/// is "Frame_3".
		/// </summary>
		protected void MakeTypeNameUnique(EdgeTypeReferencePtr typePtr)
		{
			string original_ptrName = typePtr.PtrName;

			HashSet<string> existingNames = new HashSet<string>(GetAllTypesNames());
			if (existingNames.Contains(original_ptrName) == false)
				return;

			// \d* also matches zero digits, so a name that ends in a bare underscore loses it too.
			string pattern = @"_\d*$";
			Regex regex = new Regex(pattern);
			Match m = regex.Match(original_ptrName);
			if (m.Success)
			{
				original_ptrName = original_ptrName.Substring(0, original_ptrName.Length - m.Length);
			}

			int counter = 1;
			while (existingNames.Contains(original_ptrName + "_" + counter))
			{
				counter++;
			}

			typePtr.PtrName = original_ptrName + "_" + counter;
		}

        /// <summary>
        /// Enables delete unless the first element belongs to a sash group and some selected edge
        /// is one of its sash's contour edges. An empty list or a first element that is not a
        /// wireframe element leaves delete enabled.
        /// </summary>
        public void UpdateDeleteButton(List<Welnevan.AppFwExt.ProjectFramework.ProjectElement> pElements)
        {
            bool bDeleteEnabled = true;
            if (pElements.Count > 0)
            {
                WireframeElement wElement = pElements[0] as WireframeElement;
                if (wElement != null)
                {
                    if ((wElement.Group as HydroWireframeSash) != null)
                    {
                        foreach (Welnevan.AppFwExt.ProjectFramework.ProjectElement pElement in pElements)
                        {
                            WireframeEdge wEdge = pElement as WireframeEdge;
                            HydroWireframeSash wSash = wEdge != null ? wEdge.Group as HydroWireframeSash : null;
                            if (wSash != null && wSash.ContourEdges.Contains(wEdge))
                            {
                                bDeleteEnabled = false;
                                break;
                            }
                        }
                    }
                }
            }
            this.pbtnDelete.Enabled = bDeleteEnabled;
        }

        internal bool CanDeleteButton()
        {
            return this.pbtnDelete.Enabled;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault> listBoxItemFactory1 = new Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault>();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdgesForm));
            this.cms_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.lb_edges = new Presentation.Winforms.ListBox();
            this.p_parameters = new System.Windows.Forms.Panel();
            this.il_icons = new System.Windows.Forms.ImageList(this.components);
            this.lb_parameters = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbtnDelete = new System.Windows.Forms.RadioButton();
            this.bt_SelectAllEdge = new System.Windows.Forms.Button();
            this.tt_tooltips = new System.Windows.Forms.ToolTip(this.components);
            this.cms_menu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cms_menu
            // 
            this.cms_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cms_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_cut,
            this.tsmi_copy,
            this.tsmi_paste});
            this.cms_menu.Name = "cms_menu";
            this.cms_menu.Size = new System.Drawing.Size(103, 70);
            this.cms_menu.Opening += new System.ComponentModel.CancelEventHandler(this.cms_menu_Opening);
            // 
            // tsmi_cut
            // 
            this.tsmi_cut.Name = "tsmi_cut";
            this.tsmi_cut.Size = new System.Drawing.Size(102, 22);
            this.tsmi_cut.Text = "Cut";
            this.tsmi_cut.Click += new System.EventHandler(this.tsmi_Cut_Click);
            // 
            // tsmi_copy
            // 
            this.tsmi_copy.Name = "tsmi_copy";
            this.tsmi_copy.Size = new System.Drawing.Size(102, 22);
            this.tsmi_copy.Text = "Copy";
            this.tsmi_copy.Click += new System.EventHandler(this.tsmi_copy_Click);
            // 
            // tsmi_paste
            // 
            this.tsmi_paste.Name = "tsmi_paste";
            this.tsmi_paste.Size = new System.Drawing.Size(102, 22);
            this.tsmi_paste.Text = "Paste";
            this.tsmi_paste.Click += new System.EventHandler(this.tsmi_appendBuffer_Click);
            // 
            // lb_edges
            // 
            this.lb_edges.AddButtonVisible = true;
            this.lb_edges.AutoSize = true;
            this.lb_edges.BackColor = System.Drawing.SystemColors.Window;
            this.lb_edges.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_edges.CheckBoxVisible = false;
            this.lb_edges.ContextMenuStrip = this.cms_menu;
            this.lb_edges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_edges.Factory = listBoxItemFactory1;
            this.lb_edges.ItemContextMenuStrip = this.cms_menu;
            this.lb_edges.Location = new System.Drawing.Point(0, 44);
            this.lb_edges.Margin = new System.Windows.Forms.Padding(4);
            this.lb_edges.MousedItem = null;
            this.lb_edges.MultiSelection = true;
            this.lb_edges.Name = "lb_edges";
            this.lb_edges.Objects = null;
            this.lb_edges.Size = new System.Drawing.Size(196, 329);
            this.lb_edges.TabIndex = 24;
            this.lb_edges.ItemInitialized += new System.EventHandler(this.lb_edges_ItemInitialized);
            this.lb_edges.AddItemClick += new System.EventHandler(this.lb_edges_AddItemClick);
            // 
            // p_parameters
            // 
            this.p_parameters.AutoSize = true;
            this.p_parameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_parameters.Location = new System.Drawing.Point(0, 373);
            this.p_parameters.MinimumSize = new System.Drawing.Size(0, 226);
            this.p_parameters.Name = "p_parameters";
            this.p_parameters.Size = new System.Drawing.Size(196, 226);
            this.p_parameters.TabIndex = 20;
            // 
            // il_icons
            // 
            this.il_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_icons.ImageStream")));
            this.il_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.il_icons.Images.SetKeyName(0, "SelectAllEdge.png");
            this.il_icons.Images.SetKeyName(1, "SelectAllInfill.png");
            this.il_icons.Images.SetKeyName(2, "SelectAllNode.png");
            // 
            // lb_parameters
            // 
            this.lb_parameters.BackColor = System.Drawing.SystemColors.Control;
            this.lb_parameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_parameters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_parameters.Location = new System.Drawing.Point(3, 3);
            this.lb_parameters.Name = "lb_parameters";
            this.lb_parameters.Size = new System.Drawing.Size(60, 20);
            this.lb_parameters.TabIndex = 29;
            this.lb_parameters.Text = "_Edges";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.pbtnDelete);
            this.panel1.Controls.Add(this.bt_SelectAllEdge);
            this.panel1.Controls.Add(this.lb_parameters);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 44);
            this.panel1.TabIndex = 31;
            // 
            // pbtnDelete
            // 
            this.pbtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnDelete.Appearance = System.Windows.Forms.Appearance.Button;
            this.pbtnDelete.FlatAppearance.BorderSize = 0;
            this.pbtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnDelete.Image = global::FwkEditor3D.Properties.Resources.Delete_32;
            this.pbtnDelete.Location = new System.Drawing.Point(124, 9);
            this.pbtnDelete.Name = "pbtnDelete";
            this.pbtnDelete.Size = new System.Drawing.Size(32, 32);
            this.pbtnDelete.TabIndex = 30;
            this.pbtnDelete.TabStop = true;
            this.tt_tooltips.SetToolTip(this.pbtnDelete, "Delete");
            this.pbtnDelete.UseVisualStyleBackColor = true;
            this.pbtnDelete.Click += new System.EventHandler(this.pbtnDelete_Click);
            // 
            // bt_SelectAllEdge
            // 
            this.bt_SelectAllEdge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_SelectAllEdge.FlatAppearance.BorderSize = 0;
            this.bt_SelectAllEdge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_SelectAllEdge.Image = global::FwkEditor3D.Properties.Resources.Select_All_32_Blue;
            this.bt_SelectAllEdge.Location = new System.Drawing.Point(162, 9);
            this.bt_SelectAllEdge.Name = "bt_SelectAllEdge";
            this.bt_SelectAllEdge.Size = new System.Drawing.Size(32, 32);
            this.bt_SelectAllEdge.TabIndex = 27;
            this.tt_tooltips.SetToolTip(this.bt_SelectAllEdge, "Select all edges with same type");
            this.bt_SelectAllEdge.UseVisualStyleBackColor = true;
            this.bt_SelectAllEdge.Click += new System.EventHandler(this.buttonSelectAllType_Click);
            // 
            // EdgesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lb_edges);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.p_parameters);
            this.Name = "EdgesForm";
            this.Size = new System.Drawing.Size(196, 599);
            this.cms_menu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cms_menu;
        private System.Windows.Forms.ToolStripMenuItem tsmi_copy;
        private System.Windows.Forms.ToolStripMenuItem tsmi_paste;
        private System.Windows.Forms.Panel p_parameters;
        private System.Windows.Forms.ImageList il_icons;
        private Presentation.Winforms.ListBox lb_edges;
        private System.Windows.Forms.Button bt_SelectAllEdge;
        private System.Windows.Forms.Label lb_parameters;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton pbtnDelete;
        private System.Windows.Forms.ToolTip tt_tooltips;
        private System.Windows.Forms.ToolStripMenuItem tsmi_cut;
	}
}
