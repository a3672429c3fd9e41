using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvnoroComponents;

namespace Velranex
{
	/// <summary>
	/// The ribbon's, the tree buttons' and the tree popup's commands on the permanent data: the
	/// permanent data buttons, New, the job mode and the list mode, copy, cut and paste, the
	/// recycle bin's links.
	/// </summary>
	public partial class Dlg_WF_Main
	{
		/// <summary>Ctrl+C, Ctrl+X and Ctrl+V in the tree.</summary>
		private readonly HN_MainCopyPasteManager m_CopyPasteManager = new HN_MainCopyPasteManager();

		#region Permanent data

		/// <summary>The tree's root entry of the kind of permanent data; null when the tree shows none.</summary>
		public HN_TreeNode FindRootNode(VELRANEX_pt_type type)
		{
			foreach (TreeNode node in TrwGroup.Nodes)
			{
				if (node.Tag is VELRANEX_pt_type kind && kind == type)
				{
					return (HN_TreeNode)node;
				}
			}
			return null;
		}

		/// <summary>
		/// A permanent data button: the kind's entry in the tree with its groups and objects below
		/// it, and the kind's tab, which lists what the entry holds.
		/// </summary>
		public void ShowPermanentData(VELRANEX_pt_type type)
		{
			if (!InvokeValidation())
			{
				return;
			}
			Manager.SwitchTo_TVMClient_Mode();
			HN_TreeNode root = FindRootNode(type);
			if (root == null)
			{
				return;
			}
			Manager.OpenPermanentDataKind(type, root);
			ShowPermanentDataTab(root);
			Manager.SelectNodeFromObject(root.ItemData, false);
			Manager.SynchronizeDialogs(root);
		}

		/// <summary>Selects the tab of the kind, added the first time; the selected tab shows the edit panel.</summary>
		private void ShowPermanentDataTab(HN_TreeNode root)
		{
			ShowPermanentDataTab(root.ItemData.Code, root.ItemData.Description);
		}

		private void ShowPermanentDataTab(string code, string text)
		{
			m_bIgnoreTabChangeEvent = true;
			TabPage page = null;
			foreach (TabPage tab in pdTabControl.TabPages)
			{
				if (((PermanentDataTabControl.PermanentDataInfo)tab.Tag).ID == code)
				{
					page = tab;
				}
			}
			if (page == null)
			{
				page = new TabPage(text) { Tag = new PermanentDataTabControl.PermanentDataInfo(code) };
				pdTabControl.TabPages.Add(page);
			}
			pdTabControl.SelectedTab = page;
			m_bIgnoreTabChangeEvent = false;
		}

		/// <summary>Another tab chosen: its kind of permanent data is shown.</summary>
		private void PdTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bIgnoreTabChangeEvent || pdTabControl.SelectedTab == null)
			{
				return;
			}
			string code = ((PermanentDataTabControl.PermanentDataInfo)pdTabControl.SelectedTab.Tag).ID;
			foreach (TreeNode node in TrwGroup.Nodes)
			{
				if (((HN_TreeNode)node).ItemData.Code == code && node.Tag is VELRANEX_pt_type kind)
				{
					ShowPermanentData(kind);
					return;
				}
			}
		}

		#endregion

		#region New

		/// <summary>New: a new object of the kind shown, placed by the entry chosen in the tree, in its editor.</summary>
		private void MI_New_Click(object sender, EventArgs e)
		{
			NewPermanentData(Manager.DataTypeObjectComboIndex);
		}

		/// <summary>New job: a new job among the jobs, in its editor.</summary>
		private void MI_NewJob_Click(object sender, EventArgs e)
		{
			NewPermanentData(VELRANEX_pt_type.E_PT_JOB);
		}

		/// <summary>New group: a new group of the kind shown, placed by the entry chosen in the tree.</summary>
		private void MI_NewGroup_Click(object sender, EventArgs e)
		{
			if (Manager.DataTypeObjectComboIndex != VELRANEX_pt_type.NONE && Manager.TreeViewMode != E_TREE_VIEW_MODE.TVM_JOB)
			{
				Manager.CreateAndEditData(VELRANEX_pt_type.E_PT_GROUP);
			}
		}

		/// <summary>New, Permanent data, OCM ASCII text or WYSIWYG report: a new text of that kind among the texts, in its editor.</summary>
		private void NewText(bool report)
		{
			Manager.NewTextIsWYSIWYGReport = report;
			NewPermanentData((VELRANEX_pt_type)31);
			Manager.NewTextIsWYSIWYGReport = false;
		}

		private void NewPermanentData(VELRANEX_pt_type type)
		{
			if (type == VELRANEX_pt_type.NONE)
			{
				return;
			}
			if (type != Manager.DataTypeObjectComboIndex || Manager.TreeViewMode == E_TREE_VIEW_MODE.TVM_JOB)
			{
				ShowPermanentData(type);
			}
			Manager.CreateAndEditData(type);
		}

		#endregion

		#region Tree view modes

		/// <summary>Job: the tree shows the current job, its phases and items (the job mode).</summary>
		private void MI_EditJob_Click(object sender, EventArgs e)
		{
			HN_Job job = Manager.CurrentEditedObject as HN_Job;
			if (job != null && InvokeValidation() && Manager.SwitchTo_TVMJob_Mode(job))
			{
				Manager.CurrentEditedJob = job;
				Manager.SynchronizeDialogs((HN_TreeNode)TrwGroup.SelectedNode);
			}
		}

		/// <summary>List: the tree leaves the job mode and shows the permanent data again.</summary>
		private void BT_ListView_Click(object sender, EventArgs e)
		{
			if (InvokeValidation())
			{
				Manager.SwitchTo_TVMClient_Mode();
			}
		}

		/// <summary>Description: the job items show their description before their number, or after it again.</summary>
		private void BT_JI_Description_Click(object sender, EventArgs e)
		{
			Manager.JobItemDescriptionFirst = !Manager.JobItemDescriptionFirst;
			RefreshNodeTexts(TrwGroup.Nodes);
		}

		/// <summary>Sort: the entries of the group chosen in the tree, sorted by their ids.</summary>
		private void BTN_SortGroup_Click(object sender, EventArgs e)
		{
			Manager.SortGroupById(TrwGroup.SelectedNode as HN_TreeNode);
		}

		private static void RefreshNodeTexts(TreeNodeCollection nodes)
		{
			foreach (HN_TreeNode node in nodes)
			{
				node.Text = node.ItemData.NodeText();
				RefreshNodeTexts(node.Nodes);
			}
		}

		/// <summary>Hide tree: the tree's side of the window is folded away, or shown again.</summary>
		private void BT_HideTree_CheckedChanged(object sender, EventArgs e)
		{
			splitContainer1.Panel1Collapsed = BT_HideTree.Checked;
		}

		#endregion

		#region Copy, cut and paste

		/// <summary>Copy: the chosen entry (or the rows chosen in the list) for a paste into a group.</summary>
		private void MI_MenuEditCopy_Click(object sender, EventArgs e)
		{
			if (TrwGroup.SelectedNode != null && InvokeValidation())
			{
				Manager.CopyReference();
			}
		}

		/// <summary>Cut: the chosen entry, to be moved from its group by a paste.</summary>
		private void MI_MenuEditCut_Click(object sender, EventArgs e)
		{
			if (TrwGroup.SelectedNode is HN_TreeNode node && InvokeValidation())
			{
				Manager.Cut(new List<HN_TreeNode> { node });
			}
		}

		/// <summary>Insert, Append: what was copied or cut, into the chosen group.</summary>
		private void MI_MenuEditInsert_Click(object sender, EventArgs e)
		{
			if (InvokeValidation())
			{
				Manager.PasteIntoSelection();
			}
		}

		#endregion

		#region Recycle bin

		/// <summary>Restore link: the chosen entries of the recycle bin go back to the groups they came from.</summary>
		private void MI_MenuEditRestoreLink_Click(object sender, EventArgs e)
		{
			ChangeRecycleBin(Manager.RestoreLink);
		}

		/// <summary>Delete from recycle bin: the chosen entries leave the bin; what no group links any more is deleted.</summary>
		private void MI_MenuEditDeleteFromRecycleBin_Click(object sender, EventArgs e)
		{
			ChangeRecycleBin(Manager.DeleteLinkFromRecycleBin);
		}

		private void ChangeRecycleBin(Action change)
		{
			if (!InvokeValidation())
			{
				return;
			}
			m_pManager.CursorWait();
			change();
			m_pManager.CursorDefault();
			MI_RefreshBrowser_Click(null, null);
		}

		#endregion
	}
}
