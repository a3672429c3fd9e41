/*
 * A partial WinForms control that edits one order and fits itself into a panel supplied by the
 * manager. It copies text boxes and date pickers into the current order, then has the order write
 * itself back. It also drives price updates through the main article list form, a module-level
 * call and the second-level list, and refreshes the total controls. Height changes wait behind the
 * ArticleListMustBeResized flag, which ActualizeSizes reads and clears. Most list-related
 * interface members are stubs, because the control shows no list of its own.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Printing;
using OldSceneGraph;
using HMerge;
using EvnoroComponents;
using GlmSharp;
using HDialogsControllers;
using HPerm;
using System.Drawing;
using System.Windows.Forms.Integration;

namespace Velranex
{
    public partial class Dlg_WU_Order : UserControl, IDlg_WU_ManagedAncestorEdit, IDlg_WU_ManagedAncestor, HPermissionManagement.HIPermission
    {
        /// <summary>
        /// The order whose fields SaveControlsToObjects writes and whose OrderType picks the extra
        /// height. ActualizeSizes and ActualizePrices read it without a null check, so it must be
        /// set before they run.
        /// </summary>
        public HN_Order CurrentOrderDialog
        {
            get
            {
                return this.m_CurrentOrder;
            }
            set
            {
                this.m_CurrentOrder = value;
            }
        }

        /// <summary>
        /// Held for the second-level article list and disposed by ReleaseMembers.
        /// </summary>
        public HN_Order CurrentSecondLevelOrder
        {
            get
            {
                return this.m_CurrentSecondLevelOrder;
            }
            set
            {
                this.m_CurrentSecondLevelOrder = value;
            }
        }

        /// <summary>
        /// ActualizeSizes acts only while this is true and then clears it, so each setting grows
        /// the panel heights once.
        /// </summary>
        public bool ArticleListMustBeResized
        {
            get
            {
                return this.m_bArticleListMustBeResized;
            }
            set
            {
                this.m_bArticleListMustBeResized = value;
            }
        }

        public bool NoOverrideSplitContainerSize
        {
            get
            {
                return this.m_bNoOverrideSplitContainerSize;
            }
            set
            {
                this.m_bNoOverrideSplitContainerSize = value;
            }
        }

        /// <summary>
        /// InsertFormInPanel replaces this panel with the manager's PanelEditListContainer whenever
        /// the two differ.
        /// </summary>
        public Panel SpliterContainer
        {
            get
            {
            	return m_psplitContainer;
            }
            set
            {
            	m_psplitContainer = value;
            }
        }

        /// <summary>
        /// Disposes each member that is not null. The rich text editors and the three list forms
        /// are also set to null, so a second call skips them. The components container and the
        /// second-level order are disposed but keep their references. The method ends with
        /// InitializeMembers, which is empty here.
        /// </summary>
        private void ReleaseMembers()
        {
            if (m_RichTextEditorComments != null)
            {
                ((IDisposable)m_RichTextEditorComments).Dispose();
                m_RichTextEditorComments = null;
            }
            if (m_RichTextEditorDelivery != null)
            {
                ((IDisposable)m_RichTextEditorDelivery).Dispose();
                m_RichTextEditorDelivery = null;
            }
            if (m_ArticleListForm != null)
            {
                ((IDisposable)m_ArticleListForm).Dispose();
                m_ArticleListForm = null;
            }
            if (m_SecondLevelArticleListForm != null)
            {
                ((IDisposable)m_SecondLevelArticleListForm).Dispose();
                m_SecondLevelArticleListForm = null;
            }
            if (m_SpecificArticleListForm != null)
            {
                ((IDisposable)m_SpecificArticleListForm).Dispose();
                m_SpecificArticleListForm = null;
            }            
            if (components != null)
            {
                ((IDisposable)components).Dispose();
            }
            if (m_CurrentSecondLevelOrder != null)
            {
                ((IDisposable)m_CurrentSecondLevelOrder).Dispose();
            }
            InitializeMembers();
        }

    private void InitializeMembers()
    {
    }

    /// <summary>
    /// Heights add up rather than being set. For OrderType 0, a calculation table of 120 and a
    /// panel of 200 give 120 + 200 + 10 = 330. For other types the extra is label plus text box
    /// plus 30, such as 15 + 20 + 30 = 65.
    /// </summary>
    public void ActualizeSizes()
    {
            if (this.ArticleListMustBeResized)
            {
                // Runs before the height is read, so the sum starts from the refreshed content
                // height.
                expandableAdditionalInformation.ExpandablePanelContentSizeUpdate();
                int extraHeight;
                if (this.CurrentOrderDialog.OrderType == 0)
                {
                    extraHeight = 10;
                }
                else
                {
                    extraHeight = LBL_OrderOrigin.Height + TXT_OrderOrigin.Height + 30;
                }
                expandableAdditionalInformation.Height = GRP_CalculationTable.Height + expandableAdditionalInformation.Height + extraHeight;
                expPanelDeliveryRemarks.ExpandablePanelContentSizeUpdate();
                this.ArticleListMustBeResized = false;
            }
    }

    /// <summary>
    /// Passes the pointer straight to the specific article list form, which must exist;
    /// ReleaseMembers leaves it null.
    /// </summary>
    public unsafe void SetOrderSpecificArticles(H_SpecificArticle* apSpecificArticle)
    {
            this.m_SpecificArticleListForm.CurrentSpecificArticle = apSpecificArticle;
    }

        /// <summary>
        /// Refreshes the total controls first, then the main list's order. It then makes the
        /// module-level call on the underlying order and finally updates the second-level list. The
        /// int flags pass through unchanged.
        /// </summary>
        public unsafe void UpdatePrice(int a_bForce, int bWithErrorMsg, bool bWithRebuildList)
        {
            this.UpdCtrlsTotals();
            Dlg_WU_OrderArticleList formArticleList = this.m_ArticleListForm;
            if (formArticleList != null)
            {
                // Updates the order held by the list form itself, not CurrentOrderDialog.
                formArticleList.CurrentOrderDialog.UpdatePrice(a_bForce, bWithErrorMsg);
                if (bWithRebuildList)
                {
                    // Cleared before RebuildList, so the list is treated as not yet shown and is
                    // rebuilt.
                    this.m_ArticleListForm.ListAlreadyShown = false;
                    this.m_ArticleListForm.RebuildList();
                }
            }
            HN_Order currentOrder1 = this.CurrentOrderDialog;
            // The module call needs both the dialog order and its underlying order; if either is
            // null it is skipped.
            if (currentOrder1 != null && currentOrder1.GetOrder() != null)
            {
                global::Module1.puv(currentOrder1.GetOrder());
            }
            this.UpdatePriceSecondLevelArticleList(a_bForce, bWithErrorMsg, bWithRebuildList);
        }

        public virtual string GetDialogName()
        {
            return "Order control";
        }

        public virtual bool HasVariables()
        {
            return false;
        }

        public virtual void ClearLanguageText()
        {
        }

        /// <summary>
        /// Does nothing when there is no order. DeliveryAddress and SupplierAddress must be
        /// non-null. The property write comes last, so it includes the text and both dates copied
        /// above.
        /// </summary>
        public virtual void SaveControlsToObjects()
        {
            if (this.CurrentOrderDialog != null)
            {
                this.CurrentOrderDialog.CustomNum = TXT_CustomNum.Text;
                this.CurrentOrderDialog.Description = TXT_Description.Text;
                this.CurrentOrderDialog.DeliveryAddress.Description = TXT_DeliveryAddressDesc.Text;
                this.CurrentOrderDialog.SupplierAddress.Description = TXT_SupplierAddressDesc.Text;
                DateTime date = this.dtpLastOrderDate.Value;
                this.CurrentOrderDialog.LastOrderDate = date;
                date = this.dtpExpectedDepartureDate.Value;
                this.CurrentOrderDialog.ExpectedDepartureDate = date;
                // Las fechas seleccionadas se debes guardar cuando se guarda la cabecera de la orden
                CurrentOrderDialog.WritePropertyToVELRANEXObject();
            }
        }

        /// <summary>
        /// The id is disabled before the general controls are filled, and the specific-article
        /// dialog is initialised last.
        /// </summary>
        public virtual void InitControlsFromObject()
        {
            this.EnableId(false);
            this.InitGeneralControlsFromObject();
            this.InitalizeSpecificArticlesDialog();
        }

        /// <summary>
        /// If the manager's panel changed, the old panel is cleared so this control is not left in
        /// it. If the manager's panel is null, the field becomes null and nothing is added.
        /// </summary>
        public virtual void InsertFormInPanel()
        {
            Panel splitContainer = this.m_pManager.PanelEditListContainer;
            if (splitContainer != this.m_psplitContainer)
            {
                if (this.m_psplitContainer != null)
                    this.m_psplitContainer.Controls.Clear();
                this.m_psplitContainer = splitContainer;
            }
            if (this.m_psplitContainer != null)
            {
                this.m_psplitContainer.Controls.Clear();
                this.m_psplitContainer.Controls.Add(this);
                base.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// m_bEvent is false while the body runs, so a nested call, such as one from a resize,
        /// returns at once. Without a manager nothing happens. With the general container's first
        /// panel collapsed, only the size is copied.
        /// </summary>
        public virtual void ResizePanel()
        {
            if (this.m_psplitContainer != null && this.m_bEvent)
            {
                int treePanelWidth;
                HN_Manager pManager = this.m_pManager;
                if (pManager != null)
                {
                    this.m_bEvent = false;
                    if (!pManager.SplitContainerGeneral.Panel1Collapsed)
                    {
                        // Worked example: with a main dialog 1600 wide and a general split
                        // container 800 wide, treePanelWidth = 1600 - 800 - 694 = 106. The tree panel is
                        // clamped to that only when treePanelWidth is positive and the container starts
                        // further right than treePanelWidth.
                        int width = -694 - this.m_pManager.SplitContainerGeneral.Size.Width;
                        treePanelWidth = this.m_pManager.DlgMain.Size.Width + width;
                        if (treePanelWidth > 0)
                        {
                            if (this.m_pManager.SplitContainerGeneral.Location.X > treePanelWidth)
                            {
                                var pLocation = this.m_pManager.SplitContainerGeneral.Location;
                                pLocation.X = treePanelWidth;
                                // The tree panel narrows to the computed width only under the
                                // conditions in the example above.
                                this.m_pManager.PanelTreeView.Width = treePanelWidth;
                                var pMaximumSize = this.m_pManager.PanelTreeView.MaximumSize;
                                pMaximumSize.Width = treePanelWidth;
                            }
                        }
                    }
                    // Makes this control exactly as large as its host panel.
                    this.Size = this.m_psplitContainer.Size;
                    this.m_bEvent = true;
                }
            }
        }

        /// <summary>
        /// This control holds no records, so both searches report no match.
        /// </summary>
        public virtual bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
        {
            return false;
        }
        
        public virtual bool FindRecordForMultiSelection(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
        {
            return false;
        }

        /// <summary>
        /// The list-editing members have nothing to act on here and return at once.
        /// </summary>
        public virtual void RebuildList(HN_List pCurrentList)
        {
            return;
        }

        public virtual void RefreshList(HN_EditedObject SelectedObject)
        {
            return;
        }

        public virtual void InsertObject(HN_EditedObject fCurrentObject)
        {
            return;
        }

        public virtual void CheckFirstRow()
        {
            return;
        }

        public virtual void UnSelectRows()
        {
            return;
        }

        /// <summary>
        /// No rows can be selected, so the count is zero and the collection null.
        /// </summary>
        public virtual int SelectedRowCount()
        {
            return 0;
        }

        public virtual DataGridViewSelectedRowCollection SelectedRow()
        {
            return null;
        }

        /// <summary>
        /// The description box is the first input to receive focus.
        /// </summary>
        public virtual void SetInputFocus()
        {
            TXT_Description.Focus();
        }

        public virtual DataSet GetDataSet()
        {
            return null;
        }

        public virtual void CheckMenuInSelection()
        {
            return;
        }

        public virtual DataGridView GetListView()
        {
            return null;
        }

        /// <summary>
        /// Reports that this dialog is an edit form, not a list.
        /// </summary>
        public virtual Boolean IsList
        {
            get
            {
                return false;
            }
        }

        public virtual Boolean NoEventOnList
        {
            get
            {
                return m_bNoEventOnList;
            }
            set
            {
                m_bNoEventOnList = value;
            }
        }

        /// <summary>
        /// No field is checked, so any input is accepted.
        /// </summary>
        public virtual bool CheckValidityOfDialogInputData()
        {
            return true;
        }

        public virtual void DeleteRow(HN_EditedObject SelectedObject)
        {
            return;
        }

        /// <summary>
        /// Totals are read back from the order object first, so the forced second-level update and
        /// rebuild, with flags 1, 1 and true, use them. Sizes follow only if flagged, and the total
        /// controls come last.
        /// </summary>
        public void ActualizePrices()
        {
            CurrentOrderDialog.ReadTotalValuesFromVELRANEXObject();

            UpdatePriceSecondLevelArticleList(1, 1, true);

            if (this.ArticleListMustBeResized)
            {
                ActualizeSizes();
            }

            UpdCtrlsTotals();
        }

        public virtual void SaveBackupState(PermanentDataTabControl.BackupState state)
        {
            return;
        }

		/// <summary>
		/// Enabled when either editor exists and has at least one line. With both null, as after
		/// ReleaseMembers, or both empty, the button is disabled.
		/// </summary>
		public void UpdateBTN_Remarks()
		{
            if ((m_RichTextEditorComments != null && m_RichTextEditorComments.LinesNumber > 0) ||
                (m_RichTextEditorDelivery != null && m_RichTextEditorDelivery.LinesNumber > 0))
            {
                BTN_Remarks.Enabled = true;
            }
            else
            {
                BTN_Remarks.Enabled = false;
            }
		}
    }
}
