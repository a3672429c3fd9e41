/*
 * Shows the infill type references on top of MainForm.InfillTypes in a list, with a parameter
 * panel for the selected wireframe face below it. Push and Pop change which list is shown, and
 * InitDialog pushes the framework's infill types first. Copy and cut put the selected types,
 * except those named with a leading "---", on the clipboard under the "Boxit" format. Cut also
 * remembers the items and their source list, so the next paste moves them: appendAt inserts the
 * clipboard types, then PasteEvent removes the originals. When nothing was cut, pasted types get a
 * unique name and are registered in the framework model first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FwkEditor3D.Properties;
using Framework3D;
using Framework3D.AmadeusInterface;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;
using Presentation.Winforms;
using Presentation.Winforms.Translation;
using WireframeModel = Welnevan.Wireframe.WireframeModel;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// Implements the infills tab, handles the already defined infills.
    /// </summary>
    public partial class InfillsForm : UserControl
    {
        /// <summary>
        /// Reference to the mainform
        /// </summary>
        private MainForm MainForm;


        /// <summary>
        /// id of the currently selected element
        /// </summary>
        private System.Guid m_PartSelected;

        /// <summary>
        /// UI Control containing parameters
        /// </summary>
		private InfillParameterControl infillParameterControl;

        /// <summary>
        /// List that cut types are removed from on the next paste; set by tsmi_Cut_Click and read
        /// by PasteEvent.
        /// </summary>
        private InfillTypeReferenceList refListToCutFrom;
		List<Presentation.Winforms.ListBoxItem> ItemListToCutFrom;

        public InfillsForm(MainForm mainForm)
        {
            // Must run first, because the factory swap, parameter panel and translation below all
            // work on designer-built controls. The factory is replaced so the list builds
            // InfillTypeItem entries, which every handler here casts to.
            InitializeComponent();

            //Handle initialization and controls
            this.lb_Infills.Factory = new ListBoxItemFactory<InfillTypeItem>();


            // Assigned before InitializeParametersArea, since the parameter control is built with
            // this MainForm.
            MainForm = mainForm;
            m_PartSelected = System.Guid.Empty;

            //Init parameter panel
            InitializeParametersArea(ElementTypeEnum.INFILL);

            bt_SelectAllInfill.Text = "";

            // Translate sets the texts first; then colours and translation events are set up on
            // all child controls.
            H_Translate lTranslator = new H_Translate("FRMW3D");

            Translate(lTranslator);
            lTranslator.InitControlColor(Controls);
            lTranslator.InitEventOnTranslationControls(Controls);
		}

		/// <summary>
		/// Items from the last cut. When it is not empty, the next paste moves types instead of
		/// duplicating them. Copy, cut and PasteEvent clear it.
		/// </summary>
		private List<InfillTypeItem> toCut = new List<InfillTypeItem>();

		public void InvalidateItems()
		{
			lb_Infills.InalidateItems();
			this.lb_Infills.Invalidate();
        }

		/// <summary>
		/// Pushes the list onto the shared stack and shows the new top, so the list box always
		/// shows MainForm.InfillTypes.Peek().
		/// </summary>
		public void Push(InfillTypeReferenceList infilltypes)
		{
			MainForm.InfillTypes.Push(infilltypes);
			
			lb_Infills.Objects = MainForm.InfillTypes.Peek();
			InvalidateItems();
		}

		/// <summary>
		/// After popping, the list box shows whatever list is now on top.
		/// </summary>
		public void Pop()
		{
			MainForm.InfillTypes.Pop();
			lb_Infills.Objects = MainForm.InfillTypes.Peek();
			InvalidateItems();
		}

		/// <summary>
		/// The parameter control was created in the constructor, so its InitDialog can run here
		/// after the framework list is pushed.
		/// </summary>
		public void InitDialog()
        {
            //Initially always push the lower part collection
			Push(Framework3D.InfillTypes);

			bt_SelectAllInfill.Visible = true;

            infillParameterControl.InitDialog();
        }

        /// <summary>
        /// Provides access to the frmaeworks
        /// </summary>
        public Framework3D.VirtualDatabase.Framework Framework3D
        {
            get { return MainForm.Framework3D; }
        }

        private void velranexDataGridViewType_SelectionChanged(object sender, EventArgs e)
        {
            
        }


        //handles application selecting of an element, let panel know element was selected
        public void ElementSelected(WireframeElement pElement)
        {
            // A face that is not a HydroWireframeFace clears the panel's infill (null), but
            // UpdateControl still runs.
            infillParameterControl.Infill = pElement as HydroWireframeFace;
            infillParameterControl.UpdateControl();
			HydroWireframeFace infill = pElement as HydroWireframeFace;
			if (infill != null)
			{
				// Objects holds the list set by Push. The first type whose Name equals the face's
				// InfillTypeName is selected and focused. With no match, the list selection stays
				// as it was.
				InfillTypeReferenceList types = lb_Infills.Objects as InfillTypeReferenceList;
				InfillTypeReferencePtr foundItem = null;
				foreach (var item in types)
				{
					if (item.Name == infill.InfillTypeName)
					{
						foundItem = item;
						break;
					}
				}
				if (foundItem != null)
				{
					lb_Infills.SelectItem(foundItem, true);
					lb_Infills.FocusOnItem(foundItem);
				}
			}
		}

        //callback for deselect
        public void ElementDeselected(WireframeElement pElement)
        {
            infillParameterControl.UpdateControl();
        }
        
        /// <summary>
        /// Helper function for picto images
        /// </summary>
        /// <param name="pictoNumber"></param>
        /// <returns></returns>
        public Image getInfillPictoFromImageList(int pictoNumber)
        {
            // An index in range returns that picto and -1 returns the first one; any other value
            // gives null. With the 30 pictos from the designer, 29 returns the last image and 30
            // returns null.
            if ((pictoNumber >= 0) && (pictoNumber < il_pictosInfill.Images.Count))
            {
                return il_pictosInfill.Images[pictoNumber];
            }
            else if (pictoNumber == -1)
            {
                return il_pictosInfill.Images[0];
            }
            else
            {
                return null;
            }
        }
        
        internal void InitializeParametersArea(ElementTypeEnum eType)
        {
			// A new InfillParameterControl is built each call and added to p_parameters, filling
			// it.
			infillParameterControl = new InfillParameterControl(MainForm);
			infillParameterControl.Dock = DockStyle.Fill;
			p_parameters.Controls.Add(infillParameterControl);
        }


        /// <summary>
        /// Adds all infills with the same type than the type selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSelectAllType_Click(object sender, EventArgs e)
        {
            SelectAllType();
        }

        /// <summary>
        /// helper function to select all infills of a given type
        /// </summary>
        private void SelectAllType()
        {
			// Only the first selected list item sets the type. OnApplyed runs whenever anything is
			// selected, even if that item has no infill type.
			if (lb_Infills.SelectedItem.Count > 0)
			{
				InfillTypeItem item = lb_Infills.SelectedItem[0] as InfillTypeItem;
				if (item != null && item.InfillType != null)
				{
					SelectAll(item.InfillType);
				}

				//Update selectTool
				MainForm.selectTool.OnApplyed();
			}
		}

        /// <summary>
        /// select all infills with iType
        /// </summary>
        /// <param name="iType"></param>
        internal void SelectAll(InfillTypeReferencePtr iType)
        {
            // Replaces the scene selection: faces whose type Name matches iType are selected and
            // every other face is deselected. A face with no infill type counts as matching only
            // when iType's name starts with "---".
            foreach (HydroWireframeFace face in Framework3D.Wireframe.AllFaces)
            {
                if (face.InfillType == null)
                {
                    if (iType.Name.StartsWith("---"))
                    {
                        MainForm.selectTool.Select(face.SceneInfill);
                    }
                    else
                    {
                        MainForm.selectTool.Deselect(face.SceneInfill);
                    }
                    continue;
                }
                if (face.InfillType.Name == iType.Name)
                {
                    MainForm.selectTool.Select(face.SceneInfill);
                }
                else
                {
                    MainForm.selectTool.Deselect(face.SceneInfill);
                }
            }
        }

        /// <summary>
        /// Copies all selected items into cut/copy & paste memory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmi_copy_Click(object sender, EventArgs e)
        {
			// Clearing toCut turns a pending cut into a plain copy, so the next paste duplicates.
			// The clipboard is only overwritten when at least one type qualifies.
			toCut.Clear();
            List<IClippable> copiedStuff = new List<IClippable>();
            foreach (Presentation.Winforms.ListBoxItem listItem in lb_Infills.ListBoxItems)
            {
                if (listItem.Selected && !((InfillTypeItem) listItem).InfillType.Name.StartsWith("---"))
                {
                    copiedStuff.Add(((InfillTypeItem) listItem).InfillType);
                }
            }
            if (copiedStuff.Count > 0)
            {
                Clipboard.SetData("Boxit", new ClipboardBuffer(copiedStuff));
            }
        }

        /// <summary>
        /// Inserts copied items at index
        /// </summary>
        /// <param name="index"></param>
        private void appendAt(int index)
        {
            // Nothing is inserted before position 1. Items are inserted from last to first at the
            // same index, which keeps the clipboard order. For example, [A, B] pasted at 3: B goes
            // in at 3, then A at 3 pushes B to 4.
            index = Math.Max(1, index);
            ClipboardBuffer buffer = (ClipboardBuffer)Clipboard.GetData("Boxit");
            List<IClippable> pastedList = (List<IClippable>)buffer;
            for (int i = pastedList.Count - 1; i >= 0; i--)
            {
                if (pastedList[i] is InfillTypeReferencePtr)
                {
                    InfillTypeReferencePtr pas = ((InfillTypeReferencePtr) pastedList[i]);
                    // The pasted type is marked not used.
                    pas.IsUsed = false;
                    //Make type name unique
                    if (toCut.Count == 0)
                    {
                        // Only a copy gets a new name and model registration; a cut keeps its name
                        // because PasteEvent then removes the original.
                        MakeTypeNameUnique(pas);
						//make sure it has been inserted into framework model object
						pas.UpdateModelObject(Framework3D.CFramework, pas.Errors);
					}

					//Insert it into list
					MainForm.InfillTypes.Peek().Insert(index, pas);
                    lb_Infills.SelectItem(pas, true);
					lb_Infills.FocusOnItem(pas);
                }
            }
            // Must follow the inserts, so cut originals are removed only once their pasted types
            // are in the list.
            PasteEvent();
        }

        /// <summary>
        /// inserts copied items, appends infills to index 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmi_appendBuffer_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit"))
            {
                // The paste position is the largest list index among the selected items, so pasted
                // types land just before the lowest selected item in the list. For example, with
                // items 2 and 5 selected, they are inserted at 5 and the old item 5 moves after
                // them. With nothing selected, the position is Count, which means the end.
                int index = -1;
                foreach (InfillTypeItem listItem in lb_Infills.SelectedItem)
                {
                    InfillTypeItem lItem = listItem;
                    index = Math.Max(MainForm.InfillTypes.Peek().IndexOf(lItem.InfillType),
                                     index);
                }
                if (index < 0)
                    index = MainForm.InfillTypes.Peek().Count;
                appendAt(index);
                InvalidateItems();
            }
        }

        /// <summary>
        /// appends copied items to end of items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmi_appendBufferEnd_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsData("Boxit"))
            {
                // Using Count as the index appends after the last entry; appendAt still raises it
                // to at least 1.
                int index = MainForm.InfillTypes.Peek().Count;
                appendAt(index);
            }
        }

        /// <summary>
        /// Cuts slected items into copy & paste memory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void tsmi_Cut_Click(object sender, EventArgs e)
        {
			// Cut leaves the list as it is; the selected types are only removed from
			// refListToCutFrom after a paste.
			toCut.Clear();
            List<IClippable> copiedStuff = new List<IClippable>();
            foreach (Presentation.Winforms.ListBoxItem listItem in lb_Infills.ListBoxItems)
            {
                if (listItem.Selected && !((InfillTypeItem) listItem).InfillType.Name.StartsWith("---"))
                {
                    toCut.Add(((InfillTypeItem) listItem));
                    copiedStuff.Add(((InfillTypeItem) listItem).InfillType);
                }
            }
			refListToCutFrom = MainForm.InfillTypes.Peek();
			ItemListToCutFrom = lb_Infills.ListBoxItems;

			if (copiedStuff.Count > 0)
            {
                Clipboard.SetData("Boxit", new ClipboardBuffer(copiedStuff));
            }
        }

        private void PasteEvent()
        {
            // The cut types are removed from the list they were cut from, even if another list is
            // now on top. Clearing toCut and the clipboard stops the same buffer from being pasted
            // again as a move.
            if (toCut.Count > 0)
            {
                foreach (InfillTypeItem item in toCut)
                {
					refListToCutFrom.Remove(item.InfillType);
				}
                toCut.Clear();
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Translate texts
        /// </summary>
        void Translate(H_Translate aTranslation)
        {
            // Begin and End enclose all lookups; each menu item, label and tooltip text comes from
            // the translator.
            aTranslation.Begin();

            tsmi_cut.Text = aTranslation.TranslateComponent(tsmi_cut, 376);
            tsmi_copy.Text = aTranslation.TranslateComponent(tsmi_copy, 138);
            tsmi_paste.Text = aTranslation.TranslateComponent(tsmi_paste, 255);
            lb_parameters.Text = aTranslation.TranslateComponent(lb_parameters, 6);
            tt_tooltip.SetToolTip(this.pbtnDelete, aTranslation.TranslateMessage("FRMW3D", 392, "__Delete selected infills"));
            tt_tooltip.SetToolTip(this.bt_SelectAllInfill, aTranslation.TranslateMessage("FRMW3D", 393, "__Select all infills with this type"));


            aTranslation.End();
        }

        private void TranslateRadioButton(Presentation.Winforms.Translation.H_Translate aTranslation)
        {
            aTranslation.Begin();


            aTranslation.End();
        }

        private void lb_Infills_ItemInitialized(object sender, EventArgs e)
        {
            // Each new list entry gets the main form and the list's shared context menu.
            InfillTypeItem item = sender as InfillTypeItem;
            if (item != null)
            {
                //init contextmenustrip
                item.MainForm = MainForm;
                item.ContextMenuStrip = lb_Infills.ItemContextMenuStrip;
            }
        }

        private void lb_Infills_AddItemClick(object sender, EventArgs e)
        {
            // The new type is registered and inserted only when the edit dialog returns true. Its
            // errors are cleared and its model object invalidated before it is updated in the
            // framework.
            InfillTypeReferencePtr newType = new InfillTypeReferencePtr();

            bool makeChanges = false;
            if (InterfClass.amadeusInterface.Edit(Framework3D.CFramework, newType, ref makeChanges) == true)
            {
                //Register object
                newType.Errors.Clear();
                newType.InvalidateModelObject();
                newType.UpdateModelObject(Framework3D.CFramework, newType.Errors);

                // The insert position follows the same rule as paste: before the highest-indexed
                // selected type, otherwise at the end, and never before position 1.
                int index = -1;

                foreach (InfillTypeItem listItem in lb_Infills.SelectedItem)
                {
                    InfillTypeItem lItem = listItem;
                    index = Math.Max(MainForm.InfillTypes.Peek().IndexOf(lItem.InfillType),
                                     index);
                }
                if (index < 0)
                    index = MainForm.InfillTypes.Peek().Count;

                index = Math.Max(1, index); // add at least at first position

                MainForm.InfillTypes.Peek().Insert(index, newType);
            }
        }

        private void cms_menu_Opening(object sender, CancelEventArgs e)
        {
            // MainForm adjusts the menu first. Then cut and copy are enabled only when some item
            // is selected, and paste only when the clipboard holds "Boxit" or "ListBoxit" data.
            MainForm.CheckContextMenuStrip(this, cms_menu, null);

            List<Presentation.Winforms.ListBoxItem> lSelectedItems = new List<Presentation.Winforms.ListBoxItem>();
            foreach (Presentation.Winforms.ListBoxItem item in lb_Infills.ListBoxItems)
            {
                if (item.Selected)
                {
                    lSelectedItems.Add(item);
                }
            }
            tsmi_copy.Enabled = lSelectedItems.Count > 0;
            tsmi_cut.Enabled = tsmi_copy.Enabled;
            tsmi_paste.Enabled = Clipboard.ContainsData("Boxit") || Clipboard.ContainsData("ListBoxit");
        }

        private void pbtnDelete_Click(object sender, EventArgs e)
        {
            // Deletes whatever selectTool has selected in the scene, not the selected list types.
            // The radio button looks like a push button, so it is unchecked to stop it staying
            // pressed.
            MainForm.selectTool.DeleteSelected();
            pbtnDelete.Checked = false;
        }

        /// <summary>
        /// Gathers the PtrName of every list entry, the name set that MakeTypeNameUnique checks
        /// against.
        /// </summary>
        protected List<string> GetAllTypesNames()
        {
            List<string> typesNames = new List<string>();
            foreach (InfillTypeItem typeItem in this.lb_Infills.ListBoxItems)
            {
                typesNames.Add(typeItem.InfillType.PtrName);
            }
            return typesNames;
        }

        /// <summary>
        /// Change PtrName of type to a unique string
        /// </summary>
        /// <param name="typePtr"></param>
        protected void MakeTypeNameUnique(InfillTypeReferencePtr typePtr)
        {
            var curName = typePtr.PtrName;
            HashSet<string> allNames = new HashSet<string>(GetAllTypesNames());
            // A name not yet in the list is kept unchanged.
            if (!allNames.Contains(curName))
            {
                return;
            }
            // delete existing discriminator
            string sPattern = "_\\d*$";
            Regex regex = new Regex(sPattern);
            Match match = regex.Match(curName);
            if (match.Success)
            {
                curName = curName.Substring(0, curName.Length - match.Length);
            }
            // Counts up from 1 until the name is free. For example, with "Fix_1" and "Fix_2"
            // taken, "Fix_2" becomes "Fix_3".
            int discr = 1;
            while (allNames.Contains(curName + "_" + discr))
            {
                discr++;
            }
            typePtr.PtrName = curName + "_" + discr;
        }
    }
}
