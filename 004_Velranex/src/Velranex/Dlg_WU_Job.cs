/*
 * Fills a job editing control with translated texts and keeps parts of it in step with the current
 * job object and its native job data. Translate takes every label, tab, menu item and tooltip text
 * from the WU_JOB translation section by number. The other methods pass price and optimisation
 * flags through to CurrentJob, fill and select the calculation table combo box, size the contact
 * text boxes and switch the panel shortcut buttons by whether each panel holds data. The
 * m_bDeactivateCheckChange flag is shared: SelectCalcTableComboBoxItemByCode raises it while it
 * changes the selection, and CalcTableFromDbOrLocal leaves the job alone while it is raised.
 */
using EvnoroComponents;
using HPermissionManagement;
using HPermissionManagement.EditDialogPermissions;
using Microsoft.Win32;
using Presentation.Winforms.CustomControls;
using Presentation.Winforms.UserControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WU_Job : UserControl, IDlg_WU_ManagedAncestorEdit, HIPermission
	{
        /// <summary>
        /// Sets all visible texts from one translation section; each number picks an entry in that
        /// section, so the same number gives controls identical text.
        /// </summary>
        protected void Translate()
		{
			// The using block keeps the translation object alive for every lookup below and
			// disposes it once all texts are set.
			using (HN_Translation tlt = new HN_Translation("WU_JOB"))
			{
				//tabitemGeneral
				tlt.Trans(tabitemGeneral, 0);

				//Dates
				tlt.Trans(lInFabrication, 2);
				tlt.Trans(lJobCreated, 4);
				tlt.Trans(lOffered, 5);

				//Job
				tlt.Trans(lJob, 8);
				tlt.Trans(lResponsible, 9);
				tlt.Trans(lCustomer, 12);
				tlt.Trans(lArchitect, 13);
				tlt.Trans(lBuildingOwner, 14);
				tlt.Trans(lJobAddress, 15);

				//tabItemDefaultSetting
				tlt.Trans(tabItemDefaultSetting, 16);

				//GBX_Parameters
				tlt.Trans(GBX_Parameters, 17);
				//contextMenuStripVariablen
				tlt.Trans(ItemCut, 3);
				tlt.Trans(ItemCopy, 18);
				tlt.Trans(ItemInsertBuffer, 19);
				tlt.Trans(ItemAppendBuffer, 20);
				tlt.Trans(ItemInsert, 21);
				tlt.Trans(ItemAppend, 22);
				tlt.Trans(ItemExpand, 23);
				tlt.Trans(ItemDelete, 24);

				//GBX_AddCost_hours
				tlt.Trans(GBX_AddCost_hours, 25);
				tlt.Trans(lblCurrency, 67);
				tlt.Trans(AdditionalCostsAndHours, 91);
				tlt.Trans(EurosHours, 26);
				tlt.Trans(Remark, 27);

				//GBX_CalculationTable
				tlt.Trans(GBX_CalculationTable, 28);

				//Configuration
				tlt.Trans(gbConfiguration, 56);
				tlt.Trans(chkOutputCurrInHeader, 57);
				tlt.Trans(chkSaveCfgInJob, 58);

				//tabItemProfilOnStock
				tlt.Trans(tabItemProfilOnStock, 59);

				//Rests
				tlt.Trans(LBL_Rests, 60);
				tlt.Trans(RestsArticle, 61);
				tlt.Trans(RestsLength, 62);
				tlt.Trans(RestsSurfaceFinish, 63);
				tlt.Trans(RestsQuantity, 64);
				tlt.Trans(RestsStatus, 65);
				tlt.Trans(RestsOptiNumber, 66);

				//btnSetProfilesToStock
				tlt.Trans(this.btnSetProfilesToStock, 68);

				//Profil from stock
				tlt.Trans(LBL_ProfilFromStock, 69);
				tlt.Trans(Article, 70);
				tlt.Trans(Length, 71);
				tlt.Trans(SurfaceFinish, 72);
				tlt.Trans(Quantity, 73);
				tlt.Trans(Status, 74);
				tlt.Trans(OptiNumber, 75);

				//btnSetProfilesFree
				tlt.Trans(this.btnSetProfilesFree, 77);

				//btnTakeOutProfiles
				tlt.Trans(this.btnTakeOutProfiles, 78);

				//integerToolStripMenuItem
				tlt.Trans(integerToolStripMenuItem, 79);

				//realNumberToolStripMenuItem
				tlt.Trans(realNumberToolStripMenuItem, 80);

				//yesNoToolStripMenuItem
				tlt.Trans(yesNoToolStripMenuItem, 81);

				//choiceVariableToolStripMenuItem
				tlt.Trans(choiceVariableToolStripMenuItem, 82);

				//databaseCodeToolStripMenuItem
				tlt.Trans(databaseCodeToolStripMenuItem, 83);

				//listRealNumbersToolStripMenuItem
				tlt.Trans(listRealNumbersToolStripMenuItem, 84);

				//listOfVariablesToolStripMenuItem
				tlt.Trans(listOfVariablesToolStripMenuItem, 85);

				//articleToolStripMenuItem
				tlt.Trans(articleToolStripMenuItem, 86);

				//fixedGlazingToolStripMenuItem
				tlt.Trans(fixedGlazingToolStripMenuItem, 87);

				//gbPageNumbers
				tlt.Trans(this.gbPageNumbers, 92);

				//cbPNPL
				tlt.Trans(cbPNPL, 93);

				//cbCPN
				tlt.Trans(cbCPN, 94);

				//lbFN
				tlt.Trans(lbFN, 95);

				//lbTBN
				tlt.Trans(lbTBN, 96);

				//LBL_lblLoadConfiguration
				tlt.Trans(LBL_lblLoadConfiguration, 98);

				//contextMenuStripRepeatedLine
				//tsAppendLine
				tlt.Trans(this.tsAppendLine, 102);

				//tsInsertLine
				tlt.Trans(this.tsInsertLine, 103);

				//tsDeleteLine
				tlt.Trans(this.tsDeleteLine, 104);

				//tsRepeatLine
				tlt.Trans(this.tsRepeatLine, 105);

				//lblResultArea
				tlt.Trans(this.lblResultArea, 106);

				//LBL_SalesMan
				tlt.Trans(LBL_SalesMan, 112);

				//Tab_ItemAccLetter
				tlt.Trans(Tab_ItemAccLetter, 113);
				//Tab_ItemBefore
				tlt.Trans(Tab_ItemBefore, 114);
				//Tab_ItemAfter
				tlt.Trans(Tab_ItemAfter, 115);
				//Tab_ItemRemarks
				tlt.Trans(Tab_ItemRemarks, 7);

				//TabItemSpecificArticle
				tlt.Trans(TabItemSpecificArticle, 109);

				//TabItemOrders
				tlt.Trans(TabItemOrders, 116);

				//editRestsToolStripMenuItem
				editRestsToolStripMenuItem.Text = tlt.TransStatic(29, "__Edit");

				//deleteRestsToolStripMenuItem
				deleteRestsToolStripMenuItem.Text = tlt.TransStatic(24, "__Delete");

				//Static
				if (tabItemStatic != null)
				{
					// Only this tab is checked for null; every other control here must exist or
					// the call would get a null reference.
					tlt.Trans(tabItemStatic, 517);
				}
				tlt.Trans(tabItemStaticMain, 518);
				tlt.Trans(tabItemStaticConfig, 519);
				tlt.Trans(tabItemStaticClimatic, 536);

				tlt.Trans(lblBoundaryReal, 500);

				// The absolute-position radio button and its mullion, transom and glass labels all
				// take text 500, the same text as lblBoundaryReal above.
				tlt.Trans(rbStaticConfGlazingPosAbsolute, 500);
				tlt.Trans(lblMullionAbsolute, 500);
				tlt.Trans(lblTransomAbsolute, 500);
				tlt.Trans(lblStaticGlassAbsolute, 500);

				// The relative counterparts all share text 501, so changing that entry renames all
				// five controls together.
				tlt.Trans(lblTransomRelative, 501);
				tlt.Trans(lblGlassRelative, 501);
				tlt.Trans(rbStaticConfGlazingPosRelative, 501);
				tlt.Trans(lblMullionRelative, 501);
				tlt.Trans(lblBoundaryRelative, 501);

				//Boundary Condition
				tlt.Trans(gbStaticConfBoundaryCondition, 502);
				//Mullion
				tlt.Trans(gbStaticConfMullion, 503);
				//Transom
				tlt.Trans(gbStaticConfTransom, 504);
				//Glass
				tlt.Trans(gbStaticConfGlass, 505);
				//Part Factors permanent
				tlt.Trans(this.ColumnPartialFactor, 506);

				//Wind load
				tlt.Trans(lblStaticConfWindLoad, 507);
				//Snow Load
				tlt.Trans(lblStaticConfSnowLoad, 508);
				//Barrier Load
				tlt.Trans(lblStaticConfBarrierLoad, 509);
				//gbStaticConfLoad
				tlt.Trans(gbStaticConfLoad, 510);
				//gbStaticConfCalculation
				tlt.Trans(gbStaticConfCalculation, 511);
				tlt.Trans(rbStaticConfigVertical, 512);
				tlt.Trans(rbStaticConfigNonVertical, 513);
				//gbStaticConfGlazing
				tlt.Trans(gbStaticConfGlazing, 514);
				//gbStaticConfLimitDeflect
				tlt.Trans(gbStaticConfLimitDeflect, 515);

				//Material name
				tlt.Trans(this.ColumnStaticMaterialName, 516);
				// Length configuration
				tlt.Trans(txtStaticLength1, 521);
				// Length fields share one text, as do velranexLabel1 to velranexLabel4 and the unit labels
				// (529).
				tlt.Trans(txtStaticLength2, 521);
				tlt.Trans(txtStaticLength3, 521);
				tlt.Trans(velranexStaticLength5, 521);

				tlt.Trans(velranexLabel1, 522);
				tlt.Trans(velranexLabel2, 522);
				tlt.Trans(velranexLabel3, 522);
				tlt.Trans(velranexLabel4, 522);

				//Default values
				tlt.Trans(lblDefaultValues, 520);
				tlt.Trans(lblStaticUnit1, 529);
				tlt.Trans(lblStaticUnit2, 529);
				tlt.Trans(lblStaticUnit3, 529);
				tlt.Trans(lblStaticGlassAbsoluteUnit, 529);

				tlt.Trans(rbisRigid, 530);
				tlt.Trans(rbisPin, 531);
				tlt.Trans(gpMullionJoint, 532);
				tlt.Trans(gpDefaultValues, 533);

				// Kept in fields rather than shown now; the warning info falls back to an empty
				// string when the section has no entry 535.
				m_sWarningCaption = tlt.GetTransText(534, "_Warning");
				m_sWarningInfo = tlt.GetTransText(535, "");

				//GBX_LocalSourcing
				tlt.Trans(GBX_LocalSourcing, 124);

				//labelExchangeRates
				tlt.Trans(labelExchangeRates, 1049);

				//Status and price
				tlt.Trans(LBL_Status, 135);
				tlt.Trans(LBL_Price, 136);

				//Contact label
				tlt.Trans(lContact, 1056);
				//Date label
				tlt.Trans(lDate, 1057);
				//Comments label
				tlt.Trans(lComments, 1058);
				//Options label
				tlt.Trans(lOptions, 1059);
				//Price label
				tlt.Trans(lPrice, 1060);

				//Price for weight
				tlt.Trans(LBL_PriceForWeight, 137);

				//Panel shortcut tooltips
				toolTip1.SetToolTip(this.btnStaticEnableDisable, tlt.TransStatic(1063, "__Static"));
				// TransStatic returns a fallback text with the double-underscore prefix when the
				// number has no entry, so untranslated tooltips still show something readable.
				toolTip1.SetToolTip(this.btnUValueEnableDisable, tlt.TransStatic(1064, "__U Value"));
				toolTip1.SetToolTip(this.btnEPDDisableEnable, tlt.TransStatic(1065, "__EPD"));
				toolTip1.SetToolTip(this.btnCEEnableDisable, tlt.TransStatic(1066, "__CE"));
				toolTip1.SetToolTip(this.btnTrims, tlt.TransStatic(1062, "__Trims"));
				// Options and Contact reuse numbers 1059 and 1056, which also label lOptions and
				// lContact above.
				toolTip1.SetToolTip(this.btnOptions, tlt.TransStatic(1059, "__Options"));
				toolTip1.SetToolTip(this.btnContact, tlt.TransStatic(1056, "__Contact"));
				toolTip1.SetToolTip(this.btnDates, tlt.TransStatic(1057, "__Date"));
				toolTip1.SetToolTip(this.btnComments, tlt.TransStatic(1058, "__Comments"));
				toolTip1.SetToolTip(this.btnPrice, tlt.TransStatic(1060, "__Price"));
			}
        }

        /// <summary>
        /// Unlocks the code combo box but keeps the description read-only, passes the spread
        /// setting on to the main dialog and checks the currency against the table.
        /// </summary>
        protected void Dis_EnableCalcTableFields()
        {
            this.CBX_CalcTableCode.Enabled = true;
            this.TXT_CalculTableDescription.Enabled = false;
            ((Dlg_WF_Main)Manager.DlgMain).DisableEnableSpreadEnforcement(EnableSpreadEnforcement);
            // Runs before the permission executor, so permissions are applied after the enabled
            // states set here.
            CheckCurrencyFromCalculationTable();
            // Permissions
            new HDialogPermissionExecutor(this, GetDialogName()).ApplyPermissionToForm();
        }

        public string GetEditedJobID()
        {
            // The job ID is read back from the sub-code label, so it is only as current as the
            // last time that label was filled.
            return this.lJobSubCode.Text;
        }

        /// <summary>
        /// Overload for a given node: refreshes it through UpdateGlassNode and does nothing when
        /// the node is null.
        /// </summary>
        public void RefreshVariablesNode(HN_VariableTreeNode itemNode)
        {
            if (itemNode != null)
            {
                UpdateGlassNode(itemNode);
            }
        }

        public void RefreshVariablesNode()
        {
            // Overload for the tree's selected node; the cast throws if the selected node is not
            // an HN_VariableTreeNode.
            HN_VariableTreeNode selectedNode = (HN_VariableTreeNode)tvVariables.SelectedNode;
            if (selectedNode != null)
            {
                IDlg_WU_VariableExpr exprDialog = selectedNode.GetExprDialog();
                if (exprDialog != null)
                {
                    // Saving first and then reloading pushes the edited values into the objects
                    // and shows them again as the objects hold them, before the tree node text is
                    // redrawn.
                    exprDialog.SaveControlsToObjects();
                    exprDialog.InitControlsFromObject();
                    RefreshNode(selectedNode);
                }
            }
        }

        /// <summary>
        /// An empty or null description is shown as the job code in italics, any other value in the
        /// normal style; each call builds a new font from the current family and size.
        /// </summary>
        public void setJobDescription(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Italic code
                using (HN_Translation trans = new HN_Translation("WU_JOBITEM"))
                {
                    Font f = new Font(this.tbDescription.Font.FontFamily, this.tbDescription.Font.Size, FontStyle.Italic);
                    tbDescription.Font = f;
                    tbDescription.Text = CurrentJob.Code;
                }
            }
            else
            {
                // Normal description
                Font f = new Font(this.tbDescription.Font.FontFamily, this.tbDescription.Font.Size);
                tbDescription.Font = f;
                tbDescription.Text = value;
            }
        }

        public HN_Job CurrentJob
		{
			get { return fCurrentJob; }
			set { fCurrentJob = value; }
		}

        /// <summary>
        /// Gives callers the raw native pointer held by the control, so using it needs an unsafe
        /// context.
        /// </summary>
        public unsafe H_JobResultHandler* JobResult
        {
            get { return jobResult; }
        }

        /// <summary>
        /// These three flags are not stored here; they read and write CurrentJob, so CurrentJob
        /// must be set before any of them is used.
        /// </summary>
        public bool JobItemUnitPricesCalculated
        {
            get
            {
                return CurrentJob.JobItemUnitPricesCalculated;
            }
            set
            {
                CurrentJob.JobItemUnitPricesCalculated = value;
            }
        }

        public bool PricesCalculated
        {
            get
            {
                return CurrentJob.PricesCalculated;
            }
            set
            {
                CurrentJob.PricesCalculated = value;
            }
        }

        public bool Optimized
        {
            get { return CurrentJob.Optimized; }
            set { CurrentJob.Optimized = value; }
        }

        public string CalcVarChoiceNameUser
		{
			get { return calcVarChoiceNameUser; }
			set { calcVarChoiceNameUser = value; }
        }

        public string CalcVarChoiceNameSystem
        {
            get { return calcVarChoiceNameSystem; }
            set { calcVarChoiceNameSystem = value; }
        }

        public HN_SelectItemList CurrenciesList
        {
            get { return currenciesList; }
        }

        /// <summary>
        /// Grows or shrinks a contact text box to fit its text and changes the contact panel and
        /// its layout table by the same amount, so all three stay in step.
        /// </summary>
        public void expandCollapseContactElement(TextBox tb)
        {
            int extraHeight = 0;

            if (!string.IsNullOrEmpty(tb.Text))
            {
                // Example: text measured at 52 px in a 30 px box gives 52 - 30 + 10 = 32, so box,
                // panel and table each grow by 32.
                SizeF size = base.CreateGraphics().MeasureString(tb.Text, tb.Font);
                Size originalSize = tb.Size;
                // 10px for leave space on the buttom of the expanded TextBOx
                extraHeight = (int)size.Height - originalSize.Height + 10;
                // If the new height would fall below the minimum, the change is set so the box
                // lands exactly on its minimum height.
                if (tb.Height + extraHeight < tb.MinimumSize.Height)
                {
                    extraHeight = tb.MinimumSize.Height - tb.Height;
                }
            }
            else
            {
                // With no text the box goes back to its minimum: height 60 and minimum 25 give
                // -35. A positive value means the box is already below its minimum, and the method
                // returns with nothing changed.
                extraHeight = tb.MinimumSize.Height - tb.Size.Height;
                if (extraHeight > 0)
                {
                    return;
                }
            }
            // A zero change skips the resize of all three controls.
            if (0 != extraHeight)
            {
                this.epContact.Height += extraHeight;
                this.tlpContact.Height += extraHeight;
                tb.Height += extraHeight;
            }
        }

        /// <summary>
        /// Fills the drop-down list and the auto-complete source from the same array, so typed
        /// suggestions match the listed items; both are cleared first so a repeat call does not
        /// duplicate entries.
        /// </summary>
        public void InitComboBoxCalcTable()
        {
            VelranexAutoCompleteComboboxItem[] calcTableItems = this.GetAllCalcTabePrefixAndCode().ToArray();

            this.CBX_CalcTableCode.Items.Clear();
            this.CBX_CalcTableCode.AutoCompleteListSource.Clear();

            this.CBX_CalcTableCode.Items.AddRange(calcTableItems);
            this.CBX_CalcTableCode.AutoCompleteListSource.AddRange(calcTableItems);

        }

        /// <summary>
        /// Selects the first item whose Id equals the given text and returns whether one was found;
        /// the selection stays unchanged when nothing matches or the box is empty.
        /// </summary>
        public bool SelectCalcTableComboBoxItemByCode(VelranexAutoCompleteCombobox AComboBox, string aDescription)
        {
            // Raised while the selection is changed in code so that CalcTableFromDbOrLocal, which
            // checks this flag, does not change the job during it.
            m_bDeactivateCheckChange = true;
            int i = 0;
            bool b = false;
            if (0 < AComboBox.Items.Count)
            {
                // The loop ends either when a match sets b or when i passes the last index; since
                // b ends the loop, later matches are never looked at.
                while (!b)
                {
                    if (((VelranexAutoCompleteComboboxItem)AComboBox.Items[i]).Id == aDescription)
                    {
                        b = (true);
                        AComboBox.SelectedIndex = i;
                    }
                    i = i + 1;
                    if (i >= AComboBox.Items.Count)
                    {
                        break;
                    }
                }
            }
            m_bDeactivateCheckChange = false;
            return b;
        }

        /// <summary>
        /// Splits a code of the form prefix/subcode: "A/B" sets prefix to "A" and returns "B", and
        /// "/B" sets prefix to an empty string and returns "B".
        /// </summary>
        public string GetPrefixAndSubCode(string str, ref string prefix)
        {
            if (str.Contains("/"))
            {
                string[] splittedString = str.Split('/');
                // Two or more slashes, as in "A/B/C", return null and leave prefix unchanged; so
                // do a missing slash and an empty part after it, as in "A/".
                if (splittedString.Length > 2)
                {
                    return null;
                }
                else
                {
                    if (string.IsNullOrEmpty(splittedString[1]))
                    {
                        return null;
                    }
                }
                prefix = splittedString[0];
                return splittedString[1];
            }
            return null;
        }

        /// <summary>
        /// Switches each panel's shortcut button by whether that panel holds data; passing null
        /// refreshes all four checked panels, passing one panel refreshes only it.
        /// </summary>
        public unsafe void RefreshExpandablePanelShortcuts(ExpandablePanel which)
        {
            if (which == null || which == this.epContact)
            {
                // Contact
                bool contactIsSet = ((!string.IsNullOrEmpty(txtResponsible.Text) || !string.IsNullOrEmpty(lblResponsible.Text))
                    || (!string.IsNullOrEmpty(txtSalesman.Text) || !string.IsNullOrEmpty(lblSalesman.Text))
                    || (!string.IsNullOrEmpty(tbCustomerID.Text)
                    || (!string.IsNullOrEmpty(tbArchitectID.Text)
                    || (!string.IsNullOrEmpty(tbJobID.Text)
                    || !string.IsNullOrEmpty(tbBuildingOwnerID.Text)))));
                // Contact counts as set when any of the responsible, salesman, customer,
                // architect, job or building owner fields has text.
                this.SwitchButtonEnableDisable(this.btnContact, contactIsSet);
            }
            if (which == null || which == this.epDate)
            {
                // Date
                DateTime dt = new DateTime(); 
                // A new DateTime is the default value, so a date counts as set when any of the
                // three pickers holds something else.
                bool dateIsSet = (this.dtpOffered.Value != dt || this.dtpInFabrication.Value != dt || this.dtpCustomDate.Value != dt);
                this.SwitchButtonEnableDisable(this.btnDates, dateIsSet);
            }
            if (which == null || which == this.epComments)
            {
                // Comments
                Control c = null;

                c = this.m_RichTextEditorAccomp;
                // c is reassigned inside the expression; thanks to short-circuit evaluation the
                // check stops at the first editor that exists and has plain text, and editors not
                // yet created are skipped.
                bool commentsIsSet = ((c != null) 
                    &&!string.IsNullOrEmpty(((Dlg_WU_RtEditor) c).GetRemarkWithoutRftFormat())
                    || ((c = this.m_RichTextEditorBefore) != null 
                    && !string.IsNullOrEmpty(((Dlg_WU_RtEditor) c).GetRemarkWithoutRftFormat())
                    || ((c = this.m_RichTextEditorAfter) != null 
                    && !string.IsNullOrEmpty(((Dlg_WU_RtEditor) c).GetRemarkWithoutRftFormat())
                    || ((c = this.m_RichTextEditorRemarks) != null 
                    && !string.IsNullOrEmpty(((Dlg_WU_RtEditor) c).GetRemarkWithoutRftFormat())))));

                this.SwitchButtonEnableDisable(this.btnComments, commentsIsSet);

            }
            if (which == null || which == this.epPrice)
            {
                // Price
                bool priceIsSet = global::Module1.H_JobItem_Price_get(global::Module1.H_Job_JobItem_get(this.CurrentJob.GetJob())) != 0;
                this.SwitchButtonEnableDisable(this.btnPrice, priceIsSet);

            }
            // The options button is switched on every time, whichever panel was passed.
            this.SwitchButtonEnableDisable(this.btnOptions, true);
        }

        /// <summary>
        /// With the per-user settings key present, each of the five panels is handed to
        /// collapseExpandPanels with that key; without it, all five start collapsed.
        /// </summary>
        public void InitExpandablePanels()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Evnoro\Velranex\Settings\Dlg_WU_Job");
            if (key != null)
            {
                this.collapseExpandPanels(key, this.epContact);
                this.collapseExpandPanels(key, this.epDate);
                this.collapseExpandPanels(key, this.epComments);
                this.collapseExpandPanels(key, this.epOptions);
                this.collapseExpandPanels(key, this.epPrice);
            }
            else
            {
                this.epContact.Collapse();
                this.epDate.Collapse();
                this.epComments.Collapse();
                this.epOptions.Collapse();
                this.epPrice.Collapse();
            }

        }

        /// <summary>
        /// Applies a change of the calculation table source to the native job, then always
        /// refreshes the calculation table fields, even when the change itself is skipped.
        /// </summary>
        public unsafe void CalcTableFromDbOrLocal()
        {
            // Skipped while a selection is made in code; raising the flag here also blocks nested
            // calls that the saving below could trigger.
            if (false == m_bDeactivateCheckChange)
            {
                m_bDeactivateCheckChange = true;
                // When the table came from the database, the job item's table code is reset to
                // zero before the table is saved to the objects.
                if (true == m_bCalcTableFromDb)
                {                
                    global::Module1.H_JobItem_CalculationTableCode_set(global::Module1.H_Job_JobItem_get(CurrentJob.GetJob()), 0);
                    this.SaveCalcTableToObjects();
                    global::Module1.H_Job_CalculationTableFromDB_set(CurrentJob.GetJob(), false);
                    // Both branches save the table, clear the job's from-database flag and mark
                    // prices as not calculated, so prices have to be calculated again.
                    this.PricesCalculated = false;
                }
                else
                {
                    // The wait cursor is shown only around this branch, where the job item is
                    // switched to the database table before saving.
                    Manager.CursorWait();
                    global::Module1.H_JobItem_CalculationTableFromDB_set(global::Module1.H_Job_JobItem_get(CurrentJob.GetJob()), true);
                    this.SaveCalcTableToObjects();
                    global::Module1.H_Job_CalculationTableFromDB_set(CurrentJob.GetJob(), false);
                    this.PricesCalculated = false;
                    Manager.CursorDefault();
                }
                m_bDeactivateCheckChange = false;
            }
            this.Dis_EnableCalcTableFields();
        }
    }
}
