/*
 * Adds and removes ribbon tabs for the main form and handles many of its menu and tree commands.
 * Adding a tab stores the tab that was selected before in lastSelectedRibonTabItem, and every
 * removal selects that stored tab again. Most command handlers first check SetDatatoExecution or
 * InvokeValidation, then pass the work to the manager or to the embedded job form, and many
 * refresh the browser afterwards. The tree handlers move, select and unlink groups and keep the
 * menu items enabled or disabled to match the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using EvnoroComponents;
using HDialogs.Drawing;
using Kernel.dotnet.Report;
using Kernel.dotnet.SceneGraph;
using VELRANEX_cli.ReportGenerator;
using DevComponents.DotNetBar;
using HDialogs;
using HDialogs.Utils;
using HDialogsControllers;
using HDialogsControllers.Models;
using HDialogsControllers.Models.ApplicationState;
using LicenseTools;
using Microsoft.Win32;
using RenviRen.Structure;

namespace Velranex
{
	public partial class Dlg_WF_Main : RibbonForm
	{
		/// <summary>
		/// The supplied tab's panel is moved into a newly created tab, which is then selected; only
		/// one previous selection is kept, so each add overwrites what the add before it stored.
		/// </summary>
		public void AddRibbonTab(RibbonTabItem ribbonTab)
		{
			RibbonTabItem ribbonTabItem = this._RB_Control.CreateRibbonTab(ribbonTab.Text, ribbonTab.Name);
			this._RB_Control.Refresh();
			ribbonTabItem.Panel = ribbonTab.Panel;
			ribbonTabItem.Panel.Dock = DockStyle.Fill;
			this._RB_Control.Controls.Add(ribbonTabItem.Panel);
			this.lastSelectedRibonTabItem = this._RB_Control.SelectedRibbonTabItem;
			this._RB_Control.SelectedRibbonTabItem = ribbonTabItem;
		}

		public void AddRibbonTab(IRibbonTab ribbonTab)
		{
			RibbonTabItem ribbonTabItem = ribbonTab.GetRibbonTabItem();
			RibbonTabItem createdTab = this._RB_Control.CreateRibbonTab(ribbonTabItem.Text, ribbonTabItem.Name);
			this._RB_Control.Refresh();
			createdTab.Panel = ribbonTabItem.Panel;
			createdTab.Panel.Dock = DockStyle.Fill;
			this._RB_Control.Controls.Add(createdTab.Panel);
			this.lastSelectedRibonTabItem = this._RB_Control.SelectedRibbonTabItem;
			this._RB_Control.SelectedRibbonTabItem = createdTab;
		}

		public void RemoveRibbonTab(RibbonTabItem ribbonTab)
		{
			this._RB_Control.Items.Remove(ribbonTab.Name);
			this._RB_Control.SelectedRibbonTabItem = this.lastSelectedRibonTabItem;
		}

		public void RemoveRibbonTab(IRibbonTab ribbonTab)
		{
			RibbonTabItem ribbonTabItem = ribbonTab.GetRibbonTabItem();
			this._RB_Control.Items.Remove(ribbonTabItem.Name);
			this._RB_Control.SelectedRibbonTabItem = this.lastSelectedRibonTabItem;
		}

		/// <summary>
		/// Shows every object name from the manager on its own line in one message box; an empty
		/// list shows an empty box.
		/// </summary>
		private void evShowHPListObject(object sender, EventArgs e)
		{
			List<string> hpobjectList = Manager.GetHPObjectList();
			string text = "";
			using (List<string>.Enumerator enumerator = hpobjectList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string hpObjectName = enumerator.Current;
					text += hpObjectName + "\n";
				}
			}
			MessageBox.Show(text);
		}

		public void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			UserPreferenceCategory category = e.Category;
		}

		/// <summary>
		/// Returns false and leaves the selection unchanged when no item has that name.
		/// </summary>
		public bool TryRemoveRibbonTab(string ribbonTabName)
		{
			if (!this._RB_Control.Items.Contains(ribbonTabName))
			{
				return false;
			}
			this._RB_Control.Items.Remove(ribbonTabName);
			this._RB_Control.SelectedRibbonTabItem = this.lastSelectedRibonTabItem;
			return true;
		}

		/// <summary>
		/// The four EPD handlers share two methods, passing true for piece articles and false for
		/// length articles.
		/// </summary>
		private void ImportEPDLengthArticle_Click(object sender, EventArgs e)
		{
			this.ImportEpdArticle(false);
		}

		private void ExportEPDLengthArticle_Click(object sender, EventArgs e)
		{
			this.ExportEpdArticle(false);
		}

		private void ImportEPDPieceArticle_Click(object sender, EventArgs e)
		{
			this.ImportEpdArticle(true);
		}

		private void ExportEPDPieceArticle_Click(object sender, EventArgs e)
		{
			this.ExportEpdArticle(true);
		}

		/// <summary>
		/// Does nothing when SetDatatoExecution fails; otherwise the embedded form is cast to
		/// Dlg_WU_Job, which throws if another form type is embedded.
		/// </summary>
		private void MI_JobPriceDetails_Click(object sender, EventArgs e)
		{
			if (!this.SetDatatoExecution())
			{
				return;
			}
			((Dlg_WU_Job)Manager.EmbededForm).MI_JobPriceDetails_Click(sender, e);
		}

		private void MI_IFC_Export_Click(object sender, EventArgs e)
		{
			if (!this.SetDatatoExecution())
			{
				return;
			}
			m_pManager.IfcExportJob(Manager.CurrentEditedJob, false);
		}

		private void BT_RefreshTreeView_Click(object sender, EventArgs e)
		{
			this.RefreshBrowser();
		}

		/// <summary>
		/// Rows selected in the embedded list take priority over the tree selection, and rows whose
		/// first cell holds no group are skipped; the copy/cut state is reset and the browser
		/// refreshed in both cases.
		/// </summary>
		private void MI_RemoveExistingLinks_Click(object sender, EventArgs e)
		{
			if (Manager.EmbededForm != null && Manager.EmbededForm.GetListView() != null && Manager.EmbededForm.GetListView().SelectedRows.Count != 0)
			{
				foreach (DataGridViewRow row in Manager.EmbededForm.GetListView().SelectedRows)
				{
					HN_Group hn_Group = row.Cells[0].Value as HN_Group;
					if (hn_Group != null)
					{
						Manager.DeleteExistingLinks(hn_Group);
					}
				}
			}
			else
			{
				HN_Group selectedGroup = ((HN_TreeNode)this.TreeViewGroup.SelectedNode).ItemData as HN_Group;
				if (selectedGroup != null)
				{
					Manager.DeleteExistingLinks(selectedGroup);
				}
			}
			Manager.CopyCut.Reset();
			this.RefreshBrowser();
		}

		/// <summary>
		/// Edits the current object when the permanent data container is clicked, except in
		/// simulation mode.
		/// </summary>
		private void Tab_Click(object sender, EventArgs e)
		{
			if (Manager.ShowModeType != E_SHOW_MODE_TYPE.SHOW_MODE_SIMULATION)
			{
				this.EditCurrentObjectDelegate_DoClick();
			}
		}

		private void MI_MenuEditRestoreAllFromBin_Click(object sender, EventArgs e)
		{
			if (!this.InvokeValidation())
			{
				return;
			}
			// The wait cursor stays up while everything is restored from the bin; the browser is
			// then refreshed through its menu handler with null arguments.
			m_pManager.CursorWait();
			Manager.RestoreAllFromBin();
			m_pManager.CursorDefault();
			this.MI_RefreshBrowser_Click(null, null);
		}

		/// <summary>
		/// Each call adds another subscription, so calling it twice runs Tab_Click twice per click.
		/// </summary>
		public void SetTabControlClickEvent()
		{
			this.pdTabControl.GetPermanentDataContainer().Click += this.Tab_Click;
		}

		/// <summary>
		/// Moves the selected node down by cutting the node below and pasting it at the selected
		/// one; a recycle bin group below is never swapped. Current-object events are off while the
		/// cut and paste run, then the node is reselected and the dialogs synchronized.
		/// </summary>
		private void MI_MenuEditDown_Click(object sender, EventArgs e)
		{
			HN_TreeNode hn_TreeNode = (HN_TreeNode)Manager.TreeViewGroup.SelectedNode;
			if (hn_TreeNode == null)
			{
				return;
			}
			HN_TreeNode nextNode = (HN_TreeNode)hn_TreeNode.NextNode;
			if (nextNode == null)
			{
				return;
			}
			if (nextNode.TypeObject != VELRANEX_pt_type.VELRANEX_pt_group || !((HN_Group)nextNode.ItemData).Equals(Manager.RecycleBinGroup))
			{
				Manager.EventOnCurrentObject = false;
				this.CutObject_UpDown(nextNode, false);
				this.PasteObject(hn_TreeNode, false);
				Manager.EventOnCurrentObject = true;
				Manager.TreeViewGroup.SelectedNode = hn_TreeNode;
				Manager.SynchronizeDialogs(hn_TreeNode);
			}
		}

		/// <summary>
		/// Mirrors the down move by cutting the selected node and pasting it at the previous node
		/// with the flag set; no recycle bin check is made here.
		/// </summary>
		private void MI_MenuEditUp_Click(object sender, EventArgs e)
		{
			HN_TreeNode hn_TreeNode = (HN_TreeNode)Manager.TreeViewGroup.SelectedNode;
			if (hn_TreeNode == null)
			{
				return;
			}
			HN_TreeNode previousNode = (HN_TreeNode)hn_TreeNode.PrevNode;
			if (previousNode == null)
			{
				return;
			}
			Manager.EventOnCurrentObject = false;
			this.CutObject_UpDown(hn_TreeNode, false);
			this.PasteObject(previousNode, true);
			Manager.EventOnCurrentObject = true;
			Manager.TreeViewGroup.SelectedNode = hn_TreeNode;
			Manager.SynchronizeDialogs(hn_TreeNode);
		}

		private void MI_MenuEditDeletePD_Click(object sender, EventArgs e)
		{
			if (!this.InvokeValidation())
			{
				return;
			}
			Manager.DeleteSelectedPD();
		}

		/// <summary>
		/// A click on empty space clears the tree selection and enables only the commands that need
		/// no node. In client mode with at least one root node, insert is enabled only when the
		/// clipboard holds "Boxit" data. A right click on an unselected node selects it first, so
		/// the context commands act on that node.
		/// </summary>
		private void TrwGroup_MouseDown(object sender, MouseEventArgs e)
		{
			HN_TreeNode hn_TreeNode = (HN_TreeNode)this.TrwGroup.GetNodeAt(e.X, e.Y);
			if (hn_TreeNode == null)
			{
				this.m_IsBlanckSelection = true;
				Manager.UnselectNodesSelection(this.TreeViewGroup.Nodes);
				this.MI_InsertJobItem.Enabled = false;
				this.MI_InsertPhase.Enabled = false;
				this.MI_AppendPhase.Enabled = true;
				this.MI_AppendJobItem.Enabled = true;
				this.MI_MenuItemNew.Enabled = true;
				this.MI_MenuEditCut.Enabled = false;
				this.MI_MenuEditCopy.Enabled = false;
				this.MI_RemoveExistingLinks.Visible = false;
				HN_TreeNode firstRootNode;
				if (this.TreeViewGroup.GetNodeCount(false) == 0)
				{
					firstRootNode = null;
				}
				else
				{
					firstRootNode = (HN_TreeNode)this.TreeViewGroup.Nodes[0];
				}
				if (Manager.TreeViewMode == E_TREE_VIEW_MODE.TVM_CLIENT && firstRootNode != null)
				{
					if (Clipboard.ContainsData("Boxit"))
					{
						this.MI_MenuEditInsert.Enabled = true;
						this.MI_MenuEditInsert_RB.Enabled = true;
						return;
					}
					this.MI_MenuEditInsert.Enabled = false;
					this.MI_MenuEditInsert_RB.Enabled = false;
					return;
				}
			}
			else if (e.Button == MouseButtons.Right && !hn_TreeNode.Selected)
			{
				this.TreeViewGroup.SelectedNode = hn_TreeNode;
			}
		}

		private void MI_JobCarbonFootprint_Click(object sender, EventArgs e)
		{
			if (!this.SetDatatoExecution())
			{
				return;
			}
			((Dlg_WU_Job)Manager.EmbededForm).MI_JobCarbonFootprint_Click(sender, e);
		}

		/// <summary>
		/// Joins the sorted lines with "\n" and writes them, replacing any existing file, to a name
		/// built from Designations, the type name and the date and time, relative to the current
		/// directory. The parts come from a single DateTime.Now read and are not zero padded, so
		/// minute 5 gives 5 rather than 05.
		/// </summary>
		private string CreateTypeReferenceDesignationFile(string typeName, SortedSet<string> contentSet)
		{
			string text = "";
			using (SortedSet<string>.Enumerator enumerator = contentSet.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string contentLine = enumerator.Current;
					text += contentLine + "\n";
				}
			}
			DateTime now = DateTime.Now;
			TimeSpan timeOfDay = now.TimeOfDay;
			TimeSpan timeOfDay2 = now.TimeOfDay;
			TimeSpan timeOfDay3 = now.TimeOfDay;
			string designationFileName = string.Concat(new object[] { "Designations" + typeName + now.Year, "_", now.Month, "_", now.Day, "-", timeOfDay3.Hours, "_", timeOfDay2.Minutes, "_", timeOfDay.Seconds, ".txt" });
			File.WriteAllText(designationFileName, text);
			return designationFileName;
		}

		private void MI_DisplayAllDataInRoot_Click(object sender, EventArgs e)
		{
			// Toggles the flag, shows it in the menu check mark, then rebuilds the embedded root
			// list for the selected node.
			bool rootDisplayAllData = !Manager.RootDisplayAllData;
			Manager.RootDisplayAllData = rootDisplayAllData;
			this.MI_DisplayAllDataInRoot.Checked = Manager.RootDisplayAllData;
			Manager.UpdateEmbededListRoot((HN_TreeNode)this.TreeViewGroup.SelectedNode, true);
		}

		/// <summary>
		/// Managed resources are released first, and the base Dispose runs in a finally so it still
		/// runs if that release throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		/// <summary>
		/// Static, so every instance of the form shares it; it starts as null.
		/// </summary>
		private static HN_Manager m_pManager = null;
	}
}
