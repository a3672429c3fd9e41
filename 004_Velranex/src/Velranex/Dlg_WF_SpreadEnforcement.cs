/*
 * Shows and edits spreading and enforcement values for the current job and for every phase and job
 * item found in the manager's group tree view. Each tree walk visits nodes from last to first:
 * items and phases are handed to their own SpreadEnforcementDlg sub-control, and other nodes with
 * children are descended into. Ok saves every control into its object, writes the enforcement
 * properties of the job and each tree object, and then checks the job total unless m_bReset is
 * set. Cancel rereads the stored properties for all jobs instead. The two reset buttons change the
 * job, reload every control from the objects, and recheck the footer job control.
 */
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Presentation.Winforms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
// The WinForms label; the scene graph (028) has a Label of its own.
using Label = System.Windows.Forms.Label;

namespace Velranex
{
	public partial class Dlg_WF_SpreadEnforcement : Form
	{
		private HN_Job m_CurrentJob;

		private HN_Manager m_Manager;

		/// <summary>
		/// Passed unchanged into every phase and job item sub-control this dialog creates.
		/// </summary>
		private int m_iNbDec;

		private unsafe CDlgWait* m_DlgWait;

		/// <summary>
		/// False at start, which matches the phases being collapsed as they are built. Only Expand
		/// and Collapse change it.
		/// </summary>
		private bool m_JobItemExpanded;

		private TableLayoutPanel tableLayoutPanel1;

		/// <summary>
		/// When true, Ok skips CheckJobTotalPriceOnEnforcement.
		/// </summary>
		private bool m_bReset;

		private ToolTip toolTip1;

		private Button BTN_ExpandCollapse;

		private Button BTN_InitEnforcement;

		private Button BT_InitSpreading;

		private ImageList imageList1;

		private Button BT_Cancel;

		private Button BT_Ok;

		private Panel PNL_Buttons;

		private Panel PNL_EstimatePhaseItem;

		private Panel PNL_JobFooterReceptor;

		private Panel PNL_JobItemPhaseList;

		private Panel PNL_JobItemPhaseReceptor;

		private Label LBL_FinalTotalPrice;

		private Label LBL_FinalUnitPrice;

		private Label LBL_TotalEnforced;

		private Label LBL_UnitEnforced;

		private Label LBL_Spreading;

		private Label LBL_TotalPrice;

		private Label LBL_Qty;

		private Label LBL_UnitPrice;

		private Label LBL_Description;

		private IContainer components;

		private void BT_Ok_Click(object sender, EventArgs e)
		{
			// Controls are saved before anything is written, so the written properties carry the
			// user's edits.
			SaveControlsToObjects();
			m_CurrentJob.WriteEnforcementPropertyToVELRANEXObject();
			// The job itself is written on the line above, and this walk writes each item and
			// phase in the tree.
			WriteEnforcementPropertyToVELRANEXObjectSub(m_Manager.TreeViewGroup.Nodes);
			if (!m_bReset)
			{
				m_CurrentJob.CheckJobTotalPriceOnEnforcement();
			}
		}

		private void BT_Cancel_Click(object sender, EventArgs e)
		{
			// Edits are dropped by rereading the stored properties. BT_Cancel has DialogResult
			// Cancel, so the form then closes.
			m_CurrentJob.ReadEnforcementPropertyFromVELRANEXObjectForAllJob();
		}

		private void BT_InitSpreading_Click(object sender, EventArgs e)
		{
			m_Manager.CursorWait();
			// Spreading and enforcement are both reset. The reload that follows refreshes the job
			// control and every tree sub-control so they show the reset values.
			m_CurrentJob.ResetSpreading();
			m_CurrentJob.ResetEnforcement();
			InitControlsFromObject();
			m_Manager.CursorDefault();
			// This runs after the cursor is restored, so the footer check happens with the normal
			// cursor.
			CheckSpreadingIfDiscountAndMultiVat();
		}

		/// <summary>
		/// Every row is 34 pixels high and docked to the top. Phase panels reuse this unit to size
		/// themselves.
		/// </summary>
		private Panel CreateNewPanel()
		{
			Panel panel = new Panel();
			panel.Location = new Point(0, 0);
			panel.Name = "panel2";
			panel.Size = new Size(1019, 34);
			panel.TabIndex = 0;
			panel.Dock = DockStyle.Top;
			return panel;
		}

		private void BTN_InitEnforcement_Click(object sender, EventArgs e)
		{
			m_Manager.CursorWait();
			// Only enforcement is reset here, and spreading values stay as they are.
			m_CurrentJob.ResetEnforcement();
			InitControlsFromObject();
			m_Manager.CursorDefault();
			CheckSpreadingIfDiscountAndMultiVat();
		}

		private void BTN_ExpandCollapse_Click(object sender, EventArgs e)
		{
			if (m_JobItemExpanded)
			{
				Collapse();
			}
			else
			{
				Expand();
			}
		}

		private void Translate()
		{
			using (HN_Translation hN_Translation = new HN_Translation("SPREADENFO"))
			{
				BT_Cancel.Text = hN_Translation.TransDefButton(2, BT_Cancel.Text);
				BT_Ok.Text = hN_Translation.TransDefButton(1, BT_Ok.Text);
				LBL_FinalTotalPrice.Text = hN_Translation.InitTranslateTransStatic(LBL_FinalTotalPrice, 1, LBL_FinalTotalPrice.Text);
				LBL_FinalUnitPrice.Text = hN_Translation.InitTranslateTransStatic(LBL_FinalUnitPrice, 2, LBL_FinalUnitPrice.Text);
				LBL_TotalEnforced.Text = hN_Translation.InitTranslateTransStatic(LBL_TotalEnforced, 3, LBL_TotalEnforced.Text);
				LBL_UnitEnforced.Text = hN_Translation.InitTranslateTransStatic(LBL_UnitEnforced, 4, LBL_UnitEnforced.Text);
				LBL_Spreading.Text = hN_Translation.InitTranslateTransStatic(LBL_Spreading, 5, LBL_Spreading.Text);
				LBL_TotalPrice.Text = hN_Translation.InitTranslateTransStatic(LBL_TotalPrice, 6, LBL_TotalPrice.Text);
				LBL_Qty.Text = hN_Translation.InitTranslateTransStatic(LBL_Qty, 7, LBL_Qty.Text);
				LBL_UnitPrice.Text = hN_Translation.InitTranslateTransStatic(LBL_UnitPrice, 8, LBL_UnitPrice.Text);
				LBL_Description.Text = hN_Translation.InitTranslateTransStatic(LBL_Description, 9, LBL_Description.Text);
				PNL_EstimatePhaseItem.Text = hN_Translation.TransPanel(PNL_EstimatePhaseItem, 20, PNL_EstimatePhaseItem.Text);
				// Image 0 is the expand image, which matches the collapsed starting state.
				toolTip1.SetToolTip(BTN_ExpandCollapse, hN_Translation.TransStatic(1003, "Expand / collapse job items for all phases"));
				BTN_ExpandCollapse.Image = imageList1.Images[0];
				Text = hN_Translation.TransStatic(24, Text);
				BT_InitSpreading.Image = m_Manager.IconList22x20[73];
				BTN_InitEnforcement.Image = m_Manager.IconList22x20[74];
				hN_Translation.InitEventOnTranslationControls(base.Controls);
			}
			using (HN_Translation tooltipTranslation = new HN_Translation("TOOLTIP"))
			{
				toolTip1.SetToolTip(BT_InitSpreading, tooltipTranslation.TransMess(150, "__Reset spreading"));
				toolTip1.SetToolTip(BTN_InitEnforcement, tooltipTranslation.TransMess(151, "__Reset enforcement"));
			}
		}

		/// <summary>
		/// Nodes are visited from last to first. In WinForms, top-docked controls added later sit
		/// above earlier ones, so the screen keeps the tree order. Items become one-row panels, and
		/// phases become a panel holding their children.
		/// </summary>
		private void BuildJobItemStructure(TreeNodeCollection aCurrentCollection, [MarshalAs(UnmanagedType.U1)] bool bFromPhase, Panel aJobItemReceptor)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex >= 0)
			{
				do
				{
					// Called once for every node visited, whatever its type.
					IncrementProgressBar();
					HN_TreeNode hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
					if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_ITEM)
					{
						Panel panel = CreateNewPanel();
						// Items under a phase go into that phase's receptor. All other items go
						// into the main list.
						if (bFromPhase && aJobItemReceptor != null)
						{
							aJobItemReceptor.Controls.Add(panel);
						}
						else
						{
							PNL_JobItemPhaseList.Controls.Add(panel);
						}
						HN_Item aCurrentObject = (HN_Item)hN_TreeNode.ItemData;
						HN_Phase aCurrentPhase = null;
						// A phase is passed only when the parent node's data is a phase. Otherwise
						// the item control gets null.
						if (bFromPhase && hN_TreeNode.Parent != null && hN_TreeNode.Parent.ItemData != null && hN_TreeNode.Parent.ItemData.TypeObject == VELRANEX_pt_type.PT_PHASE)
						{
							aCurrentPhase = (HN_Phase)hN_TreeNode.Parent.ItemData;
						}
						Dlg_WU_SpreadEnforcementJobItem dlg_WU_SpreadEnforcementJobItem = new Dlg_WU_SpreadEnforcementJobItem(m_Manager, aCurrentPhase, aCurrentObject, bFromPhase, m_iNbDec, this);
						panel.Controls.Add(dlg_WU_SpreadEnforcementJobItem);
						dlg_WU_SpreadEnforcementJobItem.Invalidate();
					}
					else if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
					{
						Panel phasePanel = CreateNewPanel();
						// The height covers one header row plus one 34-pixel row per child node.
						// For example, 3 children give (3 + 1) * 34 = 136.
						phasePanel.Size = new Size(1019, (hN_TreeNode.Nodes.Count + 1) * 34);
						PNL_JobItemPhaseList.Controls.Add(phasePanel);
						HN_Phase phaseObject = (HN_Phase)hN_TreeNode.ItemData;
						Dlg_WU_SpreadEnforcementPhase dlg_WU_SpreadEnforcementPhase = new Dlg_WU_SpreadEnforcementPhase(m_Manager, phaseObject, hN_TreeNode.Nodes.Count, m_iNbDec, this);
						dlg_WU_SpreadEnforcementPhase.Size = new Size(1019, (hN_TreeNode.Nodes.Count + 1) * 34);
						phasePanel.Controls.Add(dlg_WU_SpreadEnforcementPhase);
						dlg_WU_SpreadEnforcementPhase.Invalidate();
						// The children are built into this phase's JobItemReceptor, with
						// bFromPhase set to true.
						BuildJobItemStructure(hN_TreeNode.Nodes, bFromPhase: true, dlg_WU_SpreadEnforcementPhase.JobItemReceptor);
						// The phase is collapsed only after its children are added, so every phase
						// starts collapsed.
						dlg_WU_SpreadEnforcementPhase.Collapse();
					}
					else if (hN_TreeNode.Nodes.Count > 0)
					{
						// Nodes that are neither items nor phases only group their children. Items
						// below them go into the main list, with no phase.
						BuildJobItemStructure(hN_TreeNode.Nodes, bFromPhase: false, null);
					}
					nodeIndex--;
				}
				while (nodeIndex >= 0);
			}
		}

		/// <summary>
		/// Each phase is saved before its children. An empty collection returns at once.
		/// </summary>
		private void SaveControlsToObjectsSub(TreeNodeCollection aCurrentCollection)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex < 0)
			{
				return;
			}
			HN_TreeNode hN_TreeNode;
			do
			{
				hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_ITEM)
				{
					((HN_Item)hN_TreeNode.ItemData).SpreadEnforcementDlg.SaveControlsToObjects();
				}
				else if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
				{
					((HN_Phase)hN_TreeNode.ItemData).SpreadEnforcementDlg.SaveControlsToObjects();
					SaveControlsToObjectsSub(hN_TreeNode.Nodes);
				}
				else if (hN_TreeNode.Nodes.Count > 0)
				{
					SaveControlsToObjectsSub(hN_TreeNode.Nodes);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}

		/// <summary>
		/// This uses the same walk as the save, but loads each sub-control from its object.
		/// </summary>
		private void InitControlsFromObjectSub(TreeNodeCollection aCurrentCollection)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex < 0)
			{
				return;
			}
			HN_TreeNode hN_TreeNode;
			do
			{
				hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_ITEM)
				{
					((HN_Item)hN_TreeNode.ItemData).SpreadEnforcementDlg.InitControlsFromObject();
				}
				else if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
				{
					((HN_Phase)hN_TreeNode.ItemData).SpreadEnforcementDlg.InitControlsFromObject();
					InitControlsFromObjectSub(hN_TreeNode.Nodes);
				}
				else if (hN_TreeNode.Nodes.Count > 0)
				{
					InitControlsFromObjectSub(hN_TreeNode.Nodes);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}

		/// <summary>
		/// Writes the objects' properties directly rather than going through their sub-controls.
		/// </summary>
		private void WriteEnforcementPropertyToVELRANEXObjectSub(TreeNodeCollection aCurrentCollection)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex < 0)
			{
				return;
			}
			HN_TreeNode hN_TreeNode;
			do
			{
				hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_ITEM)
				{
					((HN_Item)hN_TreeNode.ItemData).WriteEnforcementPropertyToVELRANEXObject();
				}
				else if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
				{
					((HN_Phase)hN_TreeNode.ItemData).WriteEnforcementPropertyToVELRANEXObject();
					WriteEnforcementPropertyToVELRANEXObjectSub(hN_TreeNode.Nodes);
				}
				else if (hN_TreeNode.Nodes.Count > 0)
				{
					WriteEnforcementPropertyToVELRANEXObjectSub(hN_TreeNode.Nodes);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}

		/// <summary>
		/// Applies the enable rules to each item and phase sub-control in the tree.
		/// </summary>
		private void SetEnableControlOnEnforcementLevelSub(TreeNodeCollection aCurrentCollection)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex < 0)
			{
				return;
			}
			HN_TreeNode hN_TreeNode;
			do
			{
				hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_ITEM)
				{
					((HN_Item)hN_TreeNode.ItemData).SpreadEnforcementDlg.SetEnableControlOnEnforcementLevel();
				}
				else if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
				{
					((HN_Phase)hN_TreeNode.ItemData).SpreadEnforcementDlg.SetEnableControlOnEnforcementLevel();
					SetEnableControlOnEnforcementLevelSub(hN_TreeNode.Nodes);
				}
				else if (hN_TreeNode.Nodes.Count > 0)
				{
					SetEnableControlOnEnforcementLevelSub(hN_TreeNode.Nodes);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}

		/// <summary>
		/// The button then shows image 1, the collapse image, so the next click collapses.
		/// </summary>
		private void Expand()
		{
			BTN_ExpandCollapse.Image = imageList1.Images[1];
			m_JobItemExpanded = true;
			ExpandCollapse(aExpanded: true);
		}

		private void Collapse()
		{
			BTN_ExpandCollapse.Image = imageList1.Images[0];
			m_JobItemExpanded = false;
			ExpandCollapse(aExpanded: false);
		}

		private void ExpandCollapse([MarshalAs(UnmanagedType.U1)] bool aExpanded)
		{
			ExpandCollapseSub(m_Manager.TreeViewGroup.Nodes, aExpanded);
		}

		/// <summary>
		/// Phase nodes are expanded or collapsed, but the walk does not descend below a phase. Only
		/// non-phase nodes with children are searched further.
		/// </summary>
		private void ExpandCollapseSub(TreeNodeCollection aCurrentCollection, [MarshalAs(UnmanagedType.U1)] bool aExpanded)
		{
			int nodeIndex = aCurrentCollection.Count - 1;
			if (nodeIndex < 0)
			{
				return;
			}
			do
			{
				HN_TreeNode hN_TreeNode = (HN_TreeNode)aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.PT_PHASE)
				{
					HN_Phase hN_Phase = (HN_Phase)hN_TreeNode.ItemData;
					if (aExpanded)
					{
						((Dlg_WU_SpreadEnforcementPhase)hN_Phase.SpreadEnforcementDlg).Expand();
					}
					else
					{
						((Dlg_WU_SpreadEnforcementPhase)hN_Phase.SpreadEnforcementDlg).Collapse();
					}
				}
				else if (hN_TreeNode.Nodes.Count > 0)
				{
					ExpandCollapseSub(hN_TreeNode.Nodes, aExpanded);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}

		/// <summary>
		/// Only footer controls of type Dlg_WU_SpreadEnforcementJob are checked, and each is
		/// invalidated first so it repaints.
		/// </summary>
		private void CheckSpreadingIfDiscountAndMultiVat()
		{
			for (int i = 0; i < PNL_JobFooterReceptor.Controls.Count; i++)
			{
				if (PNL_JobFooterReceptor.Controls[i] is Dlg_WU_SpreadEnforcementJob dlg_WU_SpreadEnforcementJob)
				{
					dlg_WU_SpreadEnforcementJob.Invalidate();
					dlg_WU_SpreadEnforcementJob.CheckSpreadingIfDiscountAndMultiVat();
				}
			}
		}

		/// <summary>
		/// The finally block makes sure base.Dispose(true) runs even if disposing components
		/// throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// The job's own sub-control is saved first, then every item and phase in the tree.
		/// </summary>
		public virtual void SaveControlsToObjects()
		{
			m_CurrentJob.SpreadEnforcementDlg.SaveControlsToObjects();
			SaveControlsToObjectsSub(m_Manager.TreeViewGroup.Nodes);
		}

		/// <summary>
		/// Used by both reset buttons to refresh the job control and all tree sub-controls after
		/// the objects change.
		/// </summary>
		public virtual void InitControlsFromObject()
		{
			m_CurrentJob.SpreadEnforcementDlg.InitControlsFromObject();
			InitControlsFromObjectSub(m_Manager.TreeViewGroup.Nodes);
		}

		/// <summary>
		/// The job control is updated first, then each tree sub-control, in the same order as the
		/// save and load.
		/// </summary>
		public void SetEnableControlOnEnforcementLevel()
		{
			m_CurrentJob.SpreadEnforcementDlg.SetEnableControlOnEnforcementLevel();
			SetEnableControlOnEnforcementLevelSub(m_Manager.TreeViewGroup.Nodes);
		}

		/// <summary>
		/// Lays out a single-column, four-row table: title panel, column headings, the phase and
		/// item list (the only row sized at 100 percent, so it takes the spare height), and the job
		/// footer. The button bar is docked below the table. Ok returns DialogResult Yes, and
		/// Cancel is also the form's CancelButton.
		/// </summary>
		public void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Dlg_WF_SpreadEnforcement));
			PNL_Buttons = new Panel();
			BTN_InitEnforcement = new Button();
			BT_InitSpreading = new Button();
			BT_Cancel = new Button();
			BT_Ok = new Button();
			PNL_JobFooterReceptor = new Panel();
			PNL_JobItemPhaseList = new Panel();
			PNL_JobItemPhaseReceptor = new Panel();
			BTN_ExpandCollapse = new Button();
			LBL_FinalTotalPrice = new Label();
			LBL_FinalUnitPrice = new Label();
			LBL_TotalEnforced = new Label();
			LBL_UnitEnforced = new Label();
			LBL_Spreading = new Label();
			LBL_TotalPrice = new Label();
			LBL_Qty = new Label();
			LBL_UnitPrice = new Label();
			LBL_Description = new Label();
			PNL_EstimatePhaseItem = new Panel();
			imageList1 = new ImageList(components);
			toolTip1 = new ToolTip(components);
			tableLayoutPanel1 = new TableLayoutPanel();
			PNL_Buttons.SuspendLayout();
			PNL_JobItemPhaseReceptor.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			PNL_Buttons.BackColor = SystemColors.Control;
			PNL_Buttons.BorderStyle = BorderStyle.FixedSingle;
			PNL_Buttons.Controls.Add(BTN_InitEnforcement);
			PNL_Buttons.Controls.Add(BT_InitSpreading);
			PNL_Buttons.Controls.Add(BT_Cancel);
			PNL_Buttons.Controls.Add(BT_Ok);
			PNL_Buttons.Dock = DockStyle.Bottom;
			PNL_Buttons.Location = new Point(0, 504);
			PNL_Buttons.Name = "PNL_Buttons";
			PNL_Buttons.Size = new Size(1098, 35);
			PNL_Buttons.TabIndex = 1;
			BTN_InitEnforcement.AccessibleRole = AccessibleRole.PushButton;
			BTN_InitEnforcement.BackColor = Color.Transparent;
			BTN_InitEnforcement.Location = new Point(36, 6);
			BTN_InitEnforcement.MaximumSize = new Size(20, 20);
			BTN_InitEnforcement.MinimumSize = new Size(20, 20);
			BTN_InitEnforcement.Name = "BTN_InitEnforcement";
			BTN_InitEnforcement.Size = new Size(20, 20);
			BTN_InitEnforcement.TabIndex = 35;
			BTN_InitEnforcement.UseVisualStyleBackColor = false;
			BTN_InitEnforcement.Click += new EventHandler(BTN_InitEnforcement_Click);
			BT_InitSpreading.AccessibleRole = AccessibleRole.PushButton;
			BT_InitSpreading.BackColor = Color.Transparent;
			BT_InitSpreading.Location = new Point(10, 6);
			BT_InitSpreading.MaximumSize = new Size(20, 20);
			BT_InitSpreading.MinimumSize = new Size(20, 20);
			BT_InitSpreading.Name = "BT_InitSpreading";
			BT_InitSpreading.Size = new Size(20, 20);
			BT_InitSpreading.TabIndex = 34;
			BT_InitSpreading.UseVisualStyleBackColor = false;
			BT_InitSpreading.Click += new EventHandler(BT_InitSpreading_Click);
			BT_Cancel.AccessibleRole = AccessibleRole.PushButton;
			BT_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			BT_Cancel.BackColor = Color.Transparent;
			BT_Cancel.DialogResult = DialogResult.Cancel;
			BT_Cancel.Location = new Point(1015, 5);
			BT_Cancel.MinimumSize = new Size(0, 20);
			BT_Cancel.Name = "BT_Cancel";
			BT_Cancel.Size = new Size(75, 23);
			BT_Cancel.TabIndex = 1;
			BT_Cancel.Text = "Cancel";
			BT_Cancel.UseVisualStyleBackColor = false;
			BT_Cancel.Click += new EventHandler(BT_Cancel_Click);
			BT_Ok.AccessibleRole = AccessibleRole.PushButton;
			BT_Ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			BT_Ok.BackColor = Color.Transparent;
			BT_Ok.DialogResult = DialogResult.Yes;
			BT_Ok.Location = new Point(934, 5);
			BT_Ok.MinimumSize = new Size(0, 20);
			BT_Ok.Name = "BT_Ok";
			BT_Ok.Size = new Size(75, 23);
			BT_Ok.TabIndex = 0;
			BT_Ok.Text = "Ok";
			BT_Ok.UseVisualStyleBackColor = false;
			BT_Ok.Click += new EventHandler(BT_Ok_Click);
			PNL_JobFooterReceptor.AutoSize = true;
			PNL_JobFooterReceptor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			PNL_JobFooterReceptor.Dock = DockStyle.Fill;
			PNL_JobFooterReceptor.Location = new Point(3, 271);
			PNL_JobFooterReceptor.MinimumSize = new Size(1019, 230);
			PNL_JobFooterReceptor.Name = "PNL_JobFooterReceptor";
			PNL_JobFooterReceptor.Size = new Size(1092, 230);
			PNL_JobFooterReceptor.TabIndex = 2;
			PNL_JobItemPhaseList.AutoScroll = true;
			PNL_JobItemPhaseList.AutoSize = true;
			PNL_JobItemPhaseList.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			PNL_JobItemPhaseList.Dock = DockStyle.Fill;
			PNL_JobItemPhaseList.Location = new Point(3, 63);
			PNL_JobItemPhaseList.MinimumSize = new Size(1019, 120);
			PNL_JobItemPhaseList.Name = "PNL_JobItemPhaseList";
			PNL_JobItemPhaseList.Size = new Size(1092, 202);
			PNL_JobItemPhaseList.TabIndex = 3;
			PNL_JobItemPhaseReceptor.AutoSize = true;
			PNL_JobItemPhaseReceptor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			PNL_JobItemPhaseReceptor.BackColor = SystemColors.Control;
			PNL_JobItemPhaseReceptor.Controls.Add(BTN_ExpandCollapse);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_FinalTotalPrice);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_FinalUnitPrice);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_TotalEnforced);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_UnitEnforced);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_Spreading);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_TotalPrice);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_Qty);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_UnitPrice);
			PNL_JobItemPhaseReceptor.Controls.Add(LBL_Description);
			PNL_JobItemPhaseReceptor.Dock = DockStyle.Fill;
			PNL_JobItemPhaseReceptor.Location = new Point(0, 26);
			PNL_JobItemPhaseReceptor.Margin = new Padding(0);
			PNL_JobItemPhaseReceptor.MinimumSize = new Size(1044, 23);
			PNL_JobItemPhaseReceptor.Name = "PNL_JobItemPhaseReceptor";
			PNL_JobItemPhaseReceptor.Size = new Size(1098, 34);
			PNL_JobItemPhaseReceptor.TabIndex = 1;
			BTN_ExpandCollapse.AccessibleRole = AccessibleRole.PushButton;
			BTN_ExpandCollapse.BackColor = Color.Transparent;
			BTN_ExpandCollapse.ForeColor = SystemColors.WindowText;
			BTN_ExpandCollapse.Location = new Point(238, 9);
			BTN_ExpandCollapse.MaximumSize = new Size(20, 20);
			BTN_ExpandCollapse.MinimumSize = new Size(20, 20);
			BTN_ExpandCollapse.Name = "BTN_ExpandCollapse";
			BTN_ExpandCollapse.Size = new Size(20, 20);
			BTN_ExpandCollapse.TabIndex = 33;
			BTN_ExpandCollapse.UseVisualStyleBackColor = false;
			BTN_ExpandCollapse.Click += new EventHandler(BTN_ExpandCollapse_Click);
			LBL_FinalTotalPrice.BackColor = Color.Transparent;
			LBL_FinalTotalPrice.ForeColor = SystemColors.WindowText;
			LBL_FinalTotalPrice.Location = new Point(925, 4);
			LBL_FinalTotalPrice.MinimumSize = new Size(0, 5);
			LBL_FinalTotalPrice.Name = "LBL_FinalTotalPrice";
			LBL_FinalTotalPrice.Size = new Size(86, 30);
			LBL_FinalTotalPrice.TabIndex = 32;
			LBL_FinalTotalPrice.Text = "Offer price / Job Item";
			LBL_FinalTotalPrice.TextAlign = ContentAlignment.MiddleLeft;
			LBL_FinalUnitPrice.BackColor = Color.Transparent;
			LBL_FinalUnitPrice.ForeColor = SystemColors.WindowText;
			LBL_FinalUnitPrice.Location = new Point(830, 4);
			LBL_FinalUnitPrice.MinimumSize = new Size(0, 5);
			LBL_FinalUnitPrice.Name = "LBL_FinalUnitPrice";
			LBL_FinalUnitPrice.Size = new Size(85, 30);
			LBL_FinalUnitPrice.TabIndex = 31;
			LBL_FinalUnitPrice.Text = "Final unit price";
			LBL_FinalUnitPrice.TextAlign = ContentAlignment.MiddleLeft;
			LBL_TotalEnforced.BackColor = Color.Transparent;
			LBL_TotalEnforced.ForeColor = SystemColors.WindowText;
			LBL_TotalEnforced.Location = new Point(735, 4);
			LBL_TotalEnforced.MinimumSize = new Size(0, 5);
			LBL_TotalEnforced.Name = "LBL_TotalEnforced";
			LBL_TotalEnforced.Size = new Size(86, 30);
			LBL_TotalEnforced.TabIndex = 30;
			LBL_TotalEnforced.Text = "Total enforced";
			LBL_TotalEnforced.TextAlign = ContentAlignment.MiddleLeft;
			LBL_UnitEnforced.BackColor = Color.Transparent;
			LBL_UnitEnforced.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			LBL_UnitEnforced.ForeColor = SystemColors.WindowText;
			LBL_UnitEnforced.Location = new Point(622, 4);
			LBL_UnitEnforced.MinimumSize = new Size(0, 5);
			LBL_UnitEnforced.Name = "LBL_UnitEnforced";
			LBL_UnitEnforced.Size = new Size(102, 30);
			LBL_UnitEnforced.TabIndex = 29;
			LBL_UnitEnforced.Text = "Unit enforced";
			LBL_UnitEnforced.TextAlign = ContentAlignment.MiddleLeft;
			LBL_Spreading.BackColor = Color.Transparent;
			LBL_Spreading.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			LBL_Spreading.ForeColor = SystemColors.WindowText;
			LBL_Spreading.Location = new Point(503, 4);
			LBL_Spreading.MinimumSize = new Size(0, 5);
			LBL_Spreading.Name = "LBL_Spreading";
			LBL_Spreading.Size = new Size(106, 30);
			LBL_Spreading.TabIndex = 28;
			LBL_Spreading.Text = "Spreading";
			LBL_Spreading.TextAlign = ContentAlignment.MiddleLeft;
			LBL_TotalPrice.BackColor = Color.Transparent;
			LBL_TotalPrice.ForeColor = SystemColors.WindowText;
			LBL_TotalPrice.Location = new Point(399, 4);
			LBL_TotalPrice.MinimumSize = new Size(0, 5);
			LBL_TotalPrice.Name = "LBL_TotalPrice";
			LBL_TotalPrice.Size = new Size(93, 30);
			LBL_TotalPrice.TabIndex = 27;
			LBL_TotalPrice.Text = "Total price";
			LBL_TotalPrice.TextAlign = ContentAlignment.MiddleLeft;
			LBL_Qty.BackColor = Color.Transparent;
			LBL_Qty.ForeColor = SystemColors.WindowText;
			LBL_Qty.Location = new Point(361, 4);
			LBL_Qty.MinimumSize = new Size(0, 5);
			LBL_Qty.Name = "LBL_Qty";
			LBL_Qty.Size = new Size(32, 30);
			LBL_Qty.TabIndex = 26;
			LBL_Qty.Text = "Qty";
			LBL_Qty.TextAlign = ContentAlignment.MiddleLeft;
			LBL_UnitPrice.BackColor = Color.Transparent;
			LBL_UnitPrice.ForeColor = SystemColors.WindowText;
			LBL_UnitPrice.Location = new Point(266, 4);
			LBL_UnitPrice.MinimumSize = new Size(0, 5);
			LBL_UnitPrice.Name = "LBL_UnitPrice";
			LBL_UnitPrice.Size = new Size(86, 30);
			LBL_UnitPrice.TabIndex = 25;
			LBL_UnitPrice.Text = "Unit price";
			LBL_UnitPrice.TextAlign = ContentAlignment.MiddleLeft;
			LBL_Description.BackColor = Color.Transparent;
			LBL_Description.ForeColor = SystemColors.WindowText;
			LBL_Description.Location = new Point(9, 4);
			LBL_Description.MinimumSize = new Size(0, 5);
			LBL_Description.Name = "LBL_Description";
			LBL_Description.Size = new Size(214, 30);
			LBL_Description.TabIndex = 24;
			LBL_Description.Text = "Description";
			LBL_Description.TextAlign = ContentAlignment.MiddleLeft;
			PNL_EstimatePhaseItem.AutoSize = true;
			PNL_EstimatePhaseItem.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			PNL_EstimatePhaseItem.Dock = DockStyle.Fill;
			PNL_EstimatePhaseItem.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			PNL_EstimatePhaseItem.Location = new Point(3, 3);
			PNL_EstimatePhaseItem.MinimumSize = new Size(1019, 20);
			PNL_EstimatePhaseItem.Name = "PNL_EstimatePhaseItem";
			PNL_EstimatePhaseItem.Size = new Size(1092, 20);
			PNL_EstimatePhaseItem.TabIndex = 32;
			PNL_EstimatePhaseItem.Text = "Phases and job items";
			imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = Color.Transparent;
			imageList1.Images.SetKeyName(0, "ExpandPhase.PNG");
			imageList1.Images.SetKeyName(1, "CollapsePhase.PNG");
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(PNL_JobItemPhaseList, 0, 2);
			tableLayoutPanel1.Controls.Add(PNL_JobItemPhaseReceptor, 0, 1);
			tableLayoutPanel1.Controls.Add(PNL_EstimatePhaseItem, 0, 0);
			tableLayoutPanel1.Controls.Add(PNL_JobFooterReceptor, 0, 3);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 4;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(1098, 504);
			tableLayoutPanel1.TabIndex = 34;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			base.CancelButton = BT_Cancel;
			base.ClientSize = new Size(1098, 539);
			base.Controls.Add(tableLayoutPanel1);
			base.Controls.Add(PNL_Buttons);
			ForeColor = SystemColors.WindowText;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			MinimumSize = new Size(1080, 558);
			base.Name = "Dlg_WF_SpreadEnforcement";
			base.ShowInTaskbar = false;
			Text = "Spreadind and Enforcement";
			base.Load += new EventHandler(Dlg_WF_SpreadEnforcement_Load);
			PNL_Buttons.ResumeLayout(false);
			PNL_JobItemPhaseReceptor.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
