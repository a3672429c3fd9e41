/*
 * Ties one order to its editor. The constructor that takes an order builds the controls, keeps the
 * order and the manager, and puts a rich-text editor into the delivery panel and another into the
 * remarks panel. InitGeneralControlsFromObject copies the header, addresses, dates,
 * calculation-table codes, remarks and totals into the controls. InitalizeSpecificArticlesDialog
 * puts the article list into its panel once and rebuilds it on every call. Handlers write each
 * edit back as it happens, and before a split or an output the controls are saved. Every handler
 * goes through CurrentOrderDialog and does nothing when there is no order.
 */
using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The order editor embedded in the main window (and in Dlg_WF_Order): the order's header,
    /// addresses, dates, calculation table, remarks and its article lists.
    /// </summary>
    public partial class Dlg_WU_Order
    {
        #region Controls
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label LBL_SupplierAddress;
        private System.Windows.Forms.TextBox TXT_SupplierAddressDesc;
        private System.Windows.Forms.Button BTN_SelectSupplierAddress;
        private System.Windows.Forms.Button BTN_EditSupplierAddress;
        private System.Windows.Forms.Label LBL_DeliveryAddress;
        private System.Windows.Forms.TextBox TXT_DeliveryAddressDesc;
        private System.Windows.Forms.Button BTN_SelectDeliveryAddress;
        private System.Windows.Forms.Button BTN_EditObjectInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private EvnoroComponents.VelranexFlowLayoutPanelNoAutoScroll flowLayoutPanelMain;
        private System.Windows.Forms.Panel PNL_OverView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button BTN_DeleteDeliveryAddress;
        private System.Windows.Forms.Button BTN_EditDeliveryAddress;
        private Presentation.Winforms.UserControls.ExpandablePanel expandableAdditionalInformation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TextBox TXT_OrderOrigin;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label LBL_LastOrderDate;
        private System.Windows.Forms.Label LBL_LinesNumberInOrder;
        private System.Windows.Forms.Label LBL_GrossPrice;
        private System.Windows.Forms.Label LBL_TotalKG;
        private System.Windows.Forms.Label LBL_ProfileKG;
        private System.Windows.Forms.Label LBL_NetPrice;
        private EvnoroComponents.VelranexCustomDateTimePicker dtpLastOrderDate;
        private System.Windows.Forms.Label LBL_TotalPriceWithDiscounts;
        private System.Windows.Forms.Label LBL_TotalWeight;
        private System.Windows.Forms.Label LBL_TotalWeightDescr;
        private System.Windows.Forms.Label LBL_TotalBarsQuantityAndWeight;
        private System.Windows.Forms.Label LBL_TotalNbLines;
        private System.Windows.Forms.Label LBL_BarsNumberInOrder;
        private EvnoroComponents.VelranexCustomDateTimePicker dtpExpectedDepartureDate;
        private System.Windows.Forms.Label LBL_TotalPriceWithoutAndWithDiscounts;
        private System.Windows.Forms.Label LBL_ExpectedDepartureDate;
        private System.Windows.Forms.Label LBL_ProfileWeight;
        private System.Windows.Forms.Label LBL_ProfileWeightKg;
        private System.Windows.Forms.Label LBL_CurrencyNetPrice;
        private System.Windows.Forms.Label LBL_CurrencyGrossPrice;
        private System.Windows.Forms.Label LBL_OrderOrigin;
        private System.Windows.Forms.GroupBox GRP_CalculationTable;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rbCalcTableFromDb;
        private System.Windows.Forms.Button BTN_EditCalcTable;
        private System.Windows.Forms.Button BTN_EditCalcTableFromDB;
        private System.Windows.Forms.Button BTN_ListOfExchangeRates;
        private System.Windows.Forms.Button BTN_PriceForWeight;
        private System.Windows.Forms.Label LBL_ExchangeRateList;
        private System.Windows.Forms.RadioButton rbCalcTableSavedInOrder;
        private System.Windows.Forms.Button BTN_DeleteCalcTableInOrder;
        private System.Windows.Forms.Button BTN_PickerCalcTable;
        private System.Windows.Forms.Label LBL_PriceForWeight;
        private EvnoroComponents.VelranexComboBox cbPrefixCalcTableFromDB;
        private System.Windows.Forms.TextBox TXT_CodeCalcTableFromDb;
        private System.Windows.Forms.TextBox TXT_CodeCalcTableSavedInOrder;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label LBL_AdditionanInformation;
        private Presentation.Winforms.UserControls.ExpandablePanel expandablePanel1;
        private System.Windows.Forms.Label LBL_ArticlesList;
        private System.Windows.Forms.PictureBox pictureBox2;
        private Presentation.Winforms.UserControls.ExpandablePanel PNL_ExternalPainting;
        private System.Windows.Forms.Panel pnlArticlesReceptor1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Presentation.Winforms.CustomControls.EditableLabel LBL_Header_SF_Order;
        private EvnoroComponents.VelranexComboBox CBX_Supplier;
        private System.Windows.Forms.Label LBL_SupplierName;
        private Presentation.Winforms.UserControls.ExpandablePanel expPanelDeliveryRemarks;
        private System.Windows.Forms.TabControl velranexTabComments;
        private System.Windows.Forms.TabPage tabItem_delivery;
        private System.Windows.Forms.Panel PNL_delivery;
        private System.Windows.Forms.TabPage tabItem_Remarks;
        private System.Windows.Forms.Panel PNL_Remarks;
        private System.Windows.Forms.PictureBox pB_Comments;
        private System.Windows.Forms.Label LBL_DeliveryRemarks;
        private Presentation.Winforms.UserControls.ExpandablePanel expPanelJobRelatedData;
        private System.Windows.Forms.PictureBox pB_JRD;
        private System.Windows.Forms.Label LBL_JobRelatedData;
        private System.Windows.Forms.TextBox TXT_CustomNum;
        private System.Windows.Forms.Label LBL_Delivery_Modified_Date;
        private Presentation.Winforms.CustomControls.EditableLabel TXT_Description;
        private System.Windows.Forms.Button buttonPrintExternalPainting;
        private System.Windows.Forms.Button BTN_SplitOrder;
        private System.Windows.Forms.Button buttonOutputPrint;
        private System.Windows.Forms.Button buttonOutputSendEMail;
        private System.Windows.Forms.Button buttonOutputSendEMailAlvetec;
        private System.Windows.Forms.Button btnAvailability;
        private System.Windows.Forms.Button BTN_JobRelateddata;
        private System.Windows.Forms.Button BTN_Remarks;
        private System.Windows.Forms.ImageList img24x24;
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        #endregion

        /// <summary>
        /// The order given to the constructor; it stays null when the parameterless constructor is
        /// used.
        /// </summary>
        private HN_Order m_CurrentOrder;
        private HN_Order m_CurrentSecondLevelOrder;
        private HN_Manager m_pManager;
        /// <summary>
        /// Taken from the manager's PanelEditListContainer at construction.
        /// </summary>
        private Panel m_psplitContainer;
        /// <summary>
        /// Both editors are made only by the order constructor and stay null otherwise, which is
        /// why every use of them is null-checked.
        /// </summary>
        private Dlg_WU_RtEditor m_RichTextEditorComments;
        private Dlg_WU_RtEditor m_RichTextEditorDelivery;
        /// <summary>
        /// Created once by InitalizeSpecificArticlesDialog, and m_SpecificArticleListForm then
        /// refers to the same instance.
        /// </summary>
        private Dlg_WU_OrderArticleList m_ArticleListForm;
        /// <summary>
        /// While this is null, UpdatePriceSecondLevelArticleList does nothing.
        /// </summary>
        private Dlg_WU_OrderArticleList m_SecondLevelArticleListForm;
        private Dlg_WU_OrderArticleList m_SpecificArticleListForm;
        private bool m_bArticleListMustBeResized;
        private bool m_bNoOverrideSplitContainerSize;
        private bool m_bNoEventOnList;
        private bool m_bEvent = true;

        /// <summary>The editor as the order window of the permission editor makes it: InitializeEditPermissionMode builds it.</summary>
        public Dlg_WU_Order()
        {
        }

        /// <summary>The editor of the order, with its remarks editors and its article list.</summary>
        public Dlg_WU_Order(HN_Order order, HN_Manager manager)
        {
            // The controls have to exist first, because AddRichTextEditor puts the editors into
            // PNL_delivery and PNL_Remarks.
            InitializeComponent();
            m_CurrentOrder = order;
            m_pManager = manager;
            m_psplitContainer = manager.PanelEditListContainer;
            InitializeMembers();
            m_RichTextEditorDelivery = AddRichTextEditor(PNL_delivery);
            m_RichTextEditorComments = AddRichTextEditor(PNL_Remarks);
        }

        /// <summary>
        /// Only builds the controls: no order or manager is set, so the remarks editors and the
        /// article list stay null.
        /// </summary>
        public virtual void InitializeEditPermissionMode()
        {
            InitializeComponent();
        }

        private Dlg_WU_RtEditor AddRichTextEditor(Panel receptor)
        {
            // The editor gets the manager and fills its panel.
            Dlg_WU_RtEditor editor = new Dlg_WU_RtEditor { Manager = m_pManager, Dock = DockStyle.Fill };
            // The receptor panel is emptied first, so it holds only this editor even if it already
            // held other controls.
            receptor.Controls.Clear();
            receptor.Controls.Add(editor);
            return editor;
        }

        #region The order shown

        /// <summary>The order's header, addresses, dates, calculation table and totals.</summary>
        private unsafe void InitGeneralControlsFromObject()
        {
            HN_Order order = CurrentOrderDialog;
            // Without an order every control keeps whatever it showed before.
            if (order == null)
            {
                return;
            }
            TXT_Description.Text = order.Description;
            TXT_CustomNum.Text = order.CustomNum;
            // A missing address shows as an empty box rather than a null text.
            TXT_SupplierAddressDesc.Text = order.SupplierAddress?.Description ?? "";
            TXT_DeliveryAddressDesc.Text = order.DeliveryAddress?.Description ?? "";
            LBL_SupplierName.Text = order.SupplierAddressName;
            dtpLastOrderDate.Value = order.LastOrderDate;
            dtpExpectedDepartureDate.Value = order.ExpectedDepartureDate;
            // The date is written in the current culture's short date form after the fixed
            // "Created: " prefix.
            LBL_Delivery_Modified_Date.Text = "Created: " + order.CreationDate.ToShortDateString();
            // The parent code is shown only when it differs from the order's own code: for code
            // "A7" with parent "A7" the box is empty, and with parent "A3" it shows "A3".
            TXT_OrderOrigin.Text = order.ParentCode == order.Code ? "" : order.ParentCode;
            // When there is no native order, the calculation-table boxes and the remarks editors
            // keep their earlier contents.
            H_OrderNew* native = order.GetOrder();
            if (native != null)
            {
                TXT_CodeCalcTableFromDb.Text = global::Module1.H_OrderNew_Text(native, "CalcTableFromDb");
                TXT_CodeCalcTableSavedInOrder.Text = global::Module1.H_OrderNew_Text(native, "CalcTableSavedInOrder");
                // Each editor receives the native string of its entry together with that string's
                // current text.
                m_RichTextEditorDelivery?.SetTexts(global::Module1.H_OrderNew_String(native, "Delivery"), global::Module1.H_String_Get(global::Module1.H_OrderNew_String(native, "Delivery")));
                m_RichTextEditorComments?.SetTexts(global::Module1.H_OrderNew_String(native, "Comments"), global::Module1.H_String_Get(global::Module1.H_OrderNew_String(native, "Comments")));
            }
            // The radio choice follows the saved-in-order box: any code there selects the saved
            // table, and an empty box selects the database. Setting both buttons keeps exactly one
            // checked, and a change raises their CheckedChanged handlers, which enable the
            // matching controls.
            rbCalcTableSavedInOrder.Checked = TXT_CodeCalcTableSavedInOrder.Text.Length != 0;
            rbCalcTableFromDb.Checked = !rbCalcTableSavedInOrder.Checked;
            // The totals are read from the kernel object first, so UpdCtrlsTotals formats current
            // values.
            order.ReadTotalValuesFromVELRANEXObject();
            UpdCtrlsTotals();
            UpdateBTN_Remarks();
        }

        /// <summary>The order's articles, listed in the article panel.</summary>
        private void InitalizeSpecificArticlesDialog()
        {
            if (CurrentOrderDialog == null)
            {
                return;
            }
            // The list control is created and put into the panel only on the first call; later
            // calls just rebuild the list.
            if (m_ArticleListForm == null)
            {
                m_ArticleListForm = new Dlg_WU_OrderArticleList(CurrentOrderDialog, m_pManager) { Dock = DockStyle.Fill };
                pnlArticlesReceptor1.Controls.Clear();
                pnlArticlesReceptor1.Controls.Add(m_ArticleListForm);
                m_SpecificArticleListForm = m_ArticleListForm;
            }
            m_ArticleListForm.RebuildList();
            // Flags the list so that it is resized to its new content.
            ArticleListMustBeResized = true;
        }

        /// <summary>The order's code is kept by the kernel: the custom number is what the user may change.</summary>
        private void EnableId(bool enable)
        {
            // The box becomes read-only only when enable is false and there is no order; with an
            // order it stays editable whatever enable is.
            TXT_CustomNum.ReadOnly = !enable && CurrentOrderDialog == null;
        }

        private void UpdCtrlsTotals()
        {
            HN_Order order = CurrentOrderDialog;
            if (order == null)
            {
                return;
            }
            // Prices always show two decimals (12.5 gives "12.50"), while weights drop trailing
            // zeros (12.50 gives "12.5", 12 gives "12"). All of them use the current culture's
            // decimal separator.
            LBL_TotalPriceWithoutAndWithDiscounts.Text = order.TotalPrice.ToString("0.00");
            LBL_TotalPriceWithDiscounts.Text = order.TotalPriceWithDiscounts.ToString("0.00");
            LBL_TotalWeight.Text = order.TotalWeight.ToString("0.##");
            LBL_ProfileWeightKg.Text = order.ProfileWeight.ToString("0.##");
            LBL_TotalNbLines.Text = order.LinesCount.ToString();
            LBL_TotalBarsQuantityAndWeight.Text = order.BarsCount.ToString();
        }

        /// <summary>
        /// The two int flags are passed unchanged to UpdatePrice.
        /// </summary>
        private void UpdatePriceSecondLevelArticleList(int a_bForce, int bWithErrorMsg, bool bWithRebuildList)
        {
            // It does nothing unless both the second-level list and the second-level order exist.
            if (m_SecondLevelArticleListForm == null || CurrentSecondLevelOrder == null)
            {
                return;
            }
            CurrentSecondLevelOrder.UpdatePrice(a_bForce, bWithErrorMsg);
            if (bWithRebuildList)
            {
                // ListAlreadyShown is cleared before RebuildList, so the list is rebuilt as one
                // not yet shown.
                m_SecondLevelArticleListForm.ListAlreadyShown = false;
                m_SecondLevelArticleListForm.RebuildList();
            }
        }

        #endregion

        #region Handlers

        private void Dlg_WU_Order_Load(object sender, EventArgs e)
        {
            // The "WU_ORDER" translation is hooked onto the controls, released, and then the sizes
            // are set.
            HN_Translation translation = new HN_Translation("WU_ORDER");
            translation.InitEventOnTranslationControls(Controls);
            translation.Dispose();
            ActualizeSizes();
        }

        private void Dlg_WU_Order_Resize(object sender, EventArgs e)
        {
            // Every resize of the editor lays the panels out again.
            ResizePanel();
        }

        /// <summary>The order's supplier, chosen in the supplier selection.</summary>
        private void SelectSupplierAddress_Click(object sender, EventArgs e)
        {
            string code = null;
            // The code is read while the selection dialog is still alive, and the using block
            // disposes it whether or not the user confirmed.
            using (Dlg_WF_SupplierSelection selection = new Dlg_WF_SupplierSelection(m_pManager, false))
            {
                if (selection.ShowDialog(this) == DialogResult.OK)
                {
                    code = selection.SupplierAddress.Code;
                }
            }
            // On cancel, or without an order, nothing changes.
            if (code != null && CurrentOrderDialog != null)
            {
                // The supplier's code serves as the address code, the description and the shown
                // name, so all four places show the same code.
                CurrentOrderDialog.SupplierAddress = new HN_Address { Code = code, Description = code };
                CurrentOrderDialog.SupplierAddressName = code;
                TXT_SupplierAddressDesc.Text = code;
                LBL_SupplierName.Text = code;
            }
        }

        private void SelectDeliveryAddress_Click(object sender, EventArgs e)
        {
            // A null code from the picker leaves the delivery address as it was.
            string code = PickAddress();
            if (code != null && CurrentOrderDialog != null)
            {
                CurrentOrderDialog.DeliveryAddress = new HN_Address { Code = code, Description = code };
                TXT_DeliveryAddressDesc.Text = code;
            }
        }

        private string PickAddress()
        {
            // The picker lists the permanent-data codes of type VELRANEX_SUPPLIER_COMPANY under
            // the supplier label's text as its title.
            return HN_CodePicker.Pick(this, LBL_SupplierAddress.Text, global::Module1.PermanentData_Codes((int)VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY));
        }

        /// <summary>The address's description is edited in its box.</summary>
        private void EditSupplierAddress_Click(object sender, EventArgs e)
        {
            // The box only becomes writable and takes focus.
            TXT_SupplierAddressDesc.ReadOnly = false;
            TXT_SupplierAddressDesc.Focus();
        }

        /// <summary>
        /// Makes the delivery description box writable and moves the cursor into it.
        /// </summary>
        private void EditDeliveryAddress_Click(object sender, EventArgs e)
        {
            TXT_DeliveryAddressDesc.ReadOnly = false;
            TXT_DeliveryAddressDesc.Focus();
        }

        /// <summary>
        /// Removing the delivery address replaces it with a new empty HN_Address rather than null.
        /// The box is cleared even when there is no order.
        /// </summary>
        private void DeleteDeliveryAddress_Click(object sender, EventArgs e)
        {
            if (CurrentOrderDialog != null)
            {
                CurrentOrderDialog.DeliveryAddress = new HN_Address();
            }
            TXT_DeliveryAddressDesc.Text = "";
        }

        /// <summary>Shows the order's code, number and creation date.</summary>
        private void BTN_EditObjectInfo_Click(object sender, EventArgs e)
        {
            if (CurrentOrderDialog != null)
            {
                // The message shows the code, the custom number and the "Created" line on three
                // lines, with the description as its title.
                MessageBox.Show(this, CurrentOrderDialog.Code + "\n" + CurrentOrderDialog.CustomNum + "\n" + LBL_Delivery_Modified_Date.Text, TXT_Description.Text);
            }
        }

        /// <summary>
        /// Validated runs only when focus leaves the picker and validation succeeds, so the date
        /// reaches the order then, not at every change.
        /// </summary>
        private void dtpLastOrderDate_Validated(object sender, EventArgs e)
        {
            if (CurrentOrderDialog != null)
            {
                CurrentOrderDialog.LastOrderDate = dtpLastOrderDate.Value;
            }
        }

        private void dtpExpectedDepartureDate_Validated(object sender, EventArgs e)
        {
            if (CurrentOrderDialog != null)
            {
                CurrentOrderDialog.ExpectedDepartureDate = dtpExpectedDepartureDate.Value;
            }
        }

        /// <summary>The calculation table comes either from the database or from the copy saved in the order.</summary>
        private void rbCalcTableFromDb_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio handler switches its own group, and a switch raises both handlers, so the
            // database controls and the saved-in-order controls are always enabled the opposite
            // way to each other.
            cbPrefixCalcTableFromDB.Enabled = rbCalcTableFromDb.Checked;
            TXT_CodeCalcTableFromDb.Enabled = rbCalcTableFromDb.Checked;
            BTN_PickerCalcTable.Enabled = rbCalcTableFromDb.Checked;
            BTN_EditCalcTableFromDB.Enabled = rbCalcTableFromDb.Checked;
        }

        private void rbCalcTableSavedInOrder_CheckedChanged(object sender, EventArgs e)
        {
            TXT_CodeCalcTableSavedInOrder.Enabled = rbCalcTableSavedInOrder.Checked;
            BTN_EditCalcTable.Enabled = rbCalcTableSavedInOrder.Checked;
            BTN_DeleteCalcTableInOrder.Enabled = rbCalcTableSavedInOrder.Checked;
        }

        /// <summary>
        /// Used for both radio buttons: the one under the mouse is checked on mouse-down, before
        /// the click completes.
        /// </summary>
        private void rbCalcTableFromDb_MouseDown(object sender, MouseEventArgs e)
        {
            ((RadioButton)sender).Checked = true;
        }

        /// <summary>The prices of the order follow the calculation table chosen.</summary>
        private void BTN_EditCalcTable_Click(object sender, EventArgs e)
        {
            ActualizePrices();
        }

        private void BTN_PickerCalcTable_Click(object sender, EventArgs e)
        {
            // The first column of each calculation-table row is its code, and only those codes are
            // offered.
            System.Collections.Generic.List<string> codes = new System.Collections.Generic.List<string>();
            foreach (string[] table in global::Module1.CalculationTable_List())
            {
                codes.Add(table[0]);
            }
            string code = HN_CodePicker.Pick(this, GRP_CalculationTable.Text, codes.ToArray());
            // After a pick, the code goes through the same handler as typing, so the prefix is
            // combined with it and stored in the native order. A cancelled pick leaves the box as
            // it was.
            if (code != null)
            {
                TXT_CodeCalcTableFromDb.Text = code;
                TXT_CodeCalcTableFromDb_Validated(sender, e);
            }
        }

        private unsafe void BTN_DeleteCalcTableInOrder_Click(object sender, EventArgs e)
        {
            // Clearing the box and running its handler stores an empty saved-table code in the
            // native order.
            TXT_CodeCalcTableSavedInOrder.Text = "";
            TXT_CodeCalcTableSavedInOrder_Validated(sender, e);
            // Switching to the database choice then disables the saved-in-order controls through
            // their CheckedChanged handler.
            rbCalcTableFromDb.Checked = true;
        }

        /// <summary>
        /// A new prefix stores the combined code again, through the code box's handler.
        /// </summary>
        private void cbPrefixCalcTableFromDB_Validated(object sender, EventArgs e)
        {
            TXT_CodeCalcTableFromDb_Validated(sender, e);
        }

        private unsafe void TXT_CodeCalcTableFromDb_Validated(object sender, EventArgs e)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                string prefix = cbPrefixCalcTableFromDB.Text;
                string code = TXT_CodeCalcTableFromDb.Text;
                // The prefix and code are joined with a slash only when both are present: prefix
                // "P" and code "T1" give "P/T1", an empty prefix gives "T1", and an empty code
                // gives "".
                global::Module1.H_OrderNew_Text_set(CurrentOrderDialog.GetOrder(), "CalcTableFromDb", prefix.Length == 0 || code.Length == 0 ? code : prefix + "/" + code);
            }
        }

        private unsafe void TXT_CodeCalcTableSavedInOrder_Validated(object sender, EventArgs e)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                // The box's text is stored as it is, an empty text included.
                global::Module1.H_OrderNew_Text_set(CurrentOrderDialog.GetOrder(), "CalcTableSavedInOrder", TXT_CodeCalcTableSavedInOrder.Text);
            }
        }

        /// <summary>Shows the exchange rates the order's prices were made with.</summary>
        private unsafe void BTN_ListOfExchangeRates_Click(object sender, EventArgs e)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                // The text of the native order's "ExchangeRates" entry is shown under the
                // exchange-rate label's text as title.
                MessageBox.Show(this, global::Module1.H_OrderNew_Text(CurrentOrderDialog.GetOrder(), "ExchangeRates"), LBL_ExchangeRateList.Text);
            }
        }

        /// <summary>Shows the price the order's articles have per weight.</summary>
        private void BTN_PriceForWeight_Click(object sender, EventArgs e)
        {
            HN_Order order = CurrentOrderDialog;
            if (order != null)
            {
                // Example: 150.00 at 60 kg gives 2.50 / Kg. A weight of zero shows 0.00 instead of
                // the Infinity or NaN a division would give.
                double price = order.TotalWeight == 0 ? 0 : order.TotalPriceWithDiscounts / order.TotalWeight;
                MessageBox.Show(this, price.ToString("0.00") + " / Kg", LBL_PriceForWeight.Text);
            }
        }

        /// <summary>
        /// On leaving, the delivery editor saves its texts and the remarks button is updated to
        /// match.
        /// </summary>
        private void PNL_Delivery_Leave(object sender, EventArgs e)
        {
            m_RichTextEditorDelivery?.SaveTexts();
            UpdateBTN_Remarks();
        }

        /// <summary>
        /// The same save and update as for the delivery panel, for the remarks editor.
        /// </summary>
        private void PNL_Remarks_Leave(object sender, EventArgs e)
        {
            m_RichTextEditorComments?.SaveTexts();
            UpdateBTN_Remarks();
        }

        /// <summary>
        /// Every keystroke is written to the order at once, not only when the box is left.
        /// </summary>
        private void TXT_CustomNum_TextChanged(object sender, EventArgs e)
        {
            if (CurrentOrderDialog != null)
            {
                CurrentOrderDialog.CustomNum = TXT_CustomNum.Text;
            }
        }

        /// <summary>Enter keeps the number and moves on.</summary>
        private void TXT_CustomNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves forward to the next tab stop, looking into nested controls and
                // wrapping at the end. SuppressKeyPress keeps the key from reaching the box.
                SelectNextControl(TXT_CustomNum, true, true, true, true);
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// A click opens the description label for in-place editing.
        /// </summary>
        private void TXT_Description_Click(object sender, EventArgs e)
        {
            TXT_Description.BeginEdit();
        }

        /// <summary>Splits the order by the split criteria of the kernel; the new orders are shown in the tree.</summary>
        private unsafe void BTN_SplitOrder_Click(object sender, EventArgs e)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                // Current edits are saved first so that the kernel splits the order as it is
                // shown.
                SaveControlsToObjects();
                // Afterwards the main window's browser is refreshed, but only when the manager's
                // main dialog is a Dlg_WF_Main.
                global::Module1.H_OrderNew_Split(CurrentOrderDialog.GetOrder());
                (m_pManager?.DlgMain as Dlg_WF_Main)?.RefreshBrowser();
            }
        }

        /// <summary>
        /// Each output button passes its fixed kind code to Output: 0 here, 1 and 2 below.
        /// </summary>
        private unsafe void BTN_OutputSendPrint_Click(object sender, EventArgs e)
        {
            Output(0);
        }

        /// <summary>
        /// Kind 1 goes to Output.
        /// </summary>
        private unsafe void BTN_OutputSendEMail_Click(object sender, EventArgs e)
        {
            Output(1);
        }

        /// <summary>
        /// Kind 2 goes to Output.
        /// </summary>
        private unsafe void BTN_OutputSendEMailAlvetec_Click(object sender, EventArgs e)
        {
            Output(2);
        }

        /// <summary>Prints the order (0), or sends it by e-mail (1) or to the supplier's portal (2), through the kernel's documents.</summary>
        private unsafe void Output(int kind)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                // Edits are saved before the kernel builds the document from the native order.
                SaveControlsToObjects();
                global::Module1.H_OrderNew_Output(CurrentOrderDialog.GetOrder(), kind);
            }
        }

        /// <summary>Asks the supplier's availabilities of the order's articles.</summary>
        private unsafe void evCheckAvailabilities(object sender, EventArgs e)
        {
            if (CurrentOrderDialog?.GetOrder() != null)
            {
                // The article list is rebuilt afterwards so that the availabilities appear; if the
                // list was never created, nothing is rebuilt.
                global::Module1.H_OrderNew_CheckAvailabilities(CurrentOrderDialog.GetOrder());
                m_ArticleListForm?.RebuildList();
            }
        }

        /// <summary>
        /// The job-related data panel opens or closes with each press.
        /// </summary>
        private void BTN_JobRelateddata_Click(object sender, EventArgs e)
        {
            expPanelJobRelatedData.Toggle();
        }

        /// <summary>
        /// The panel is expanded and the remarks tab selected, so the remarks show even if the
        /// panel was open on the delivery tab.
        /// </summary>
        private void BTN_Remarks_Click(object sender, EventArgs e)
        {
            expPanelDeliveryRemarks.Expand();
            velranexTabComments.SelectedTab = tabItem_Remarks;
        }

        #endregion
    }
}
