/*
 * Deletes and recycles objects shown in the main ribbon form's browser, and exposes the form's
 * controls and shared data through accessors. Delete_ClickObject asks for confirmation on group
 * types and runs InvokeValidation. It then sends a single selected list row to
 * SendSelectedNodeToRecycleBin or Manager.DeleteCurrentObject, or deletes the edited object
 * directly. Each handler that sets the wait cursor through m_pManager resets it before returning
 * normally. The static Manager property wraps that same m_pManager field, so one manager is shared
 * by every instance of the form.
 */
using System;
using System.Windows.Forms;
using EvnoroComponents;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Velranex
{
	public partial class Dlg_WF_Main : DevComponents.DotNetBar.RibbonForm
	{
		// =========================================================================================
		public void Delete_ClickObject(object sender, System.EventArgs e)
		{
			// Starts true, so object types other than template and material groups are deleted
			// here without any confirmation prompt.
			bool bAskToDelete = true;
			if (Manager.CurrentEditedObject.TypeObject == VELRANEX_pt_type.ptt_TemplateGroup
				|| Manager.CurrentEditedObject.TypeObject == VELRANEX_pt_type.ptt_MaterialGroup)
			{

				// For material groups, the prompt depends on selection size: more than one
				// selected node uses AskToDelete, exactly one uses AskToDeleteOne.
				if (Manager.CurrentEditedObject.TypeObject == VELRANEX_pt_type.ptt_MaterialGroup && Manager.CurrentEditedObject != null)
				{
					// Apply only in Multi Selection Mode
					if (Manager.CountSelectNodesSelection() > 1)
					{
						bAskToDelete = Manager.CurrentEditedObject.AskToDelete() == DialogResult.Yes;
					}
					else
					{
						// ask to delete only in One Selection Mode
						bAskToDelete = Manager.CurrentEditedObject.AskToDeleteOne() == DialogResult.Yes;
					}
				}
				else
				{
					// Template groups always get the general AskToDelete prompt, whatever the
					// selection count.
					bAskToDelete = Manager.CurrentEditedObject.AskToDelete() == DialogResult.Yes;
				}
			}

			// Runs after the prompt, so a failed validation cancels the delete even when the user
			// answered Yes.
			if (InvokeValidation() != true) { return; }

			// The user declined, so nothing is changed and the wait cursor is never set.
			if (!bAskToDelete) { return; }
			m_pManager.CursorWait();
			// In dialog-list mode the edited object is closed before it is deleted.
			if (Manager.ShowModeType == E_SHOW_MODE_TYPE.eSMT_DialogLists && Manager.CurrentEditedObject != null)
			{
				Manager.CurrentEditedObject.Close();
			}
			// Now Delete Current Object Just Ask before it's must be selected
			if (Manager.EmbededForm != null && (Manager.EmbededForm == Manager.EmbededListRoot || Manager.EmbededForm.IsList))
			{
				// This path applies only when exactly one row is selected in a list view; a
				// multi-row or empty selection falls through to DeleteObject on the edited object.
				if (Manager.EmbededForm.SelectedRowCount() == 1 && Manager.EmbededForm.SelectedRow() != null)
				{
					// A nonzero result routes the row to the recycle bin instead of deleting it
					// permanently.
					if (global::Module1.lpi(global::Module1.kcc()) != 0)
					{
						SendSelectedNodeToRecycleBin();

					}
					else
					{
						Manager.DeleteCurrentObject(Manager.EmbededForm.SelectedRow(), (HN_TreeNode)(TreeViewGroup.SelectedNode));
					}
					// The cursor is reset here because the early return skips the reset at the end
					// of the method.
					m_pManager.CursorDefault();
					return;
				}
			}
			// ------otherwise Delete directly from Root List
			Manager.CurrentEditedObject.DeleteObject();

			m_pManager.CursorDefault();
		}
		public void CleanUpGroupOfNotUserData(object sender, System.EventArgs e)
		{
			HN_TreeNode pNode = (HN_TreeNode)TreeViewGroup.SelectedNode;
			// Acts only when the selected node carries an HN_Group; for any other item nothing is
			// cleaned and the browser is not refreshed.
			if (pNode.ItemData is HN_Group)
			{
				Manager.CleanUpGroupOfNotUserData(pNode);
				RefreshBrowser();
			}
		}
		public void SendToRecycleBin(System.Object sender, System.EventArgs e)
		{
			SendSelectedNodeToRecycleBin();
		}
		public void EmptyRecycleBin(System.Object sender, System.EventArgs e)
		{
			// If validation fails, the recycle bin is left untouched and the cursor never changes.
			if (InvokeValidation() != true) { return; }
			m_pManager.CursorWait();
			Manager.EmptyRecycleBin();
			m_pManager.CursorDefault();
			// Refreshes through the menu handler with null arguments once the bin has been
			// emptied.
			MI_RefreshBrowser_Click(null, null);
		}
		public void TrwGroup_KeyDown(Object sender, KeyEventArgs e)
		{
			if (TreeViewGroup.SelectedNode != null)
			{
				// Shortcuts depend on the selected node's type. Ctrl+A appends a job item for jobs
				// and both group types. Ctrl+B inserts for both group types. Ctrl+R replaces only
				// for material groups, so Ctrl+R on a template group does nothing.
				switch (((HN_TreeNode)(TreeViewGroup.SelectedNode)).TypeObject)
				{
					case VELRANEX_pt_type.ptt_Job:
						if (e.KeyCode == Keys.A && e.Control)
						{
							BuildShowContextMenuJobItem(MI_AppendJobItem);
						}
						break;
					case VELRANEX_pt_type.ptt_TemplateGroup:
						if (e.KeyCode == Keys.A && e.Control)
						{
							BuildShowContextMenuJobItem(MI_AppendJobItem);
						}
						else if (e.KeyCode == Keys.B && e.Control)
						{
							BuildShowContextMenuJobItem(MI_InsertJobItem);
						}
						break;
					case VELRANEX_pt_type.ptt_MaterialGroup:
						if (e.KeyCode == Keys.A && e.Control)
						{
							BuildShowContextMenuJobItem(MI_AppendJobItem);
						}
						else if (e.KeyCode == Keys.B && e.Control)
						{
							BuildShowContextMenuJobItem(MI_InsertJobItem);
						}
						else if (e.KeyCode == Keys.R && e.Control)
						{
							BuildShowContextMenuJobItem(MI_ReplaceJobItem);
						}
						break;
					default:
						// On every other node type, Ctrl+A selects all tree nodes instead of
						// opening a menu.
						if (e.KeyCode == Keys.A && e.Control)
						{
							Manager.SelectAllNode(TreeViewGroup.Nodes);
						}
						// ------no override
						break;
				}//END SWITCH
			}
		}
		public void MI_CheckPermanentData_Click(System.Object sender, System.EventArgs e)
		{
			MFCallBack pfnMI_CheckPermanentData_DoClick;
			pfnMI_CheckPermanentData_DoClick = MI_CheckPermanentData_DoClick;
			// BeginInvoke queues the call on the form's UI thread, so the dialog opens only after
			// this click handler has returned.
			BeginInvoke(pfnMI_CheckPermanentData_DoClick);
		}
		public void MI_CheckPermanentData_DoClick()
		{
			// Opens the integrity check modally for platform articles and disposes it once it
			// closes.
			Dlg_WF_CheckArticleIntegrity dlg = new Dlg_WF_CheckArticleIntegrity(m_pManager, eArticleType.eAT_Platform);
			if (dlg != null)
			{
				dlg.ShowDialog();
				dlg.Dispose();
			}
		}
		public void RemoveTabPageAndMemoryList(string code)
		{
			foreach (TabPage pTp in pdTabControl.TabPages)
			{
				// Every tab page's Tag must hold a PermanentDataInfo, because the direct cast
				// throws on any other type.
				PermanentDataTabControl.PermanentDataInfo info = (PermanentDataTabControl.PermanentDataInfo)pTp.Tag;
				if (info.ID == code)
				{
					// Only the first page whose ID matches is removed. If no page matches, the
					// call does nothing.
					removeTabPageAndMemoryList(pTp, info);
					return;
				}
			}
		}
		public void RemoveTabPageAndMemoryList(int selectedIndex)
		{
			// An index outside the tab page collection throws instead of being ignored.
			TabPage pTp = pdTabControl.TabPages[selectedIndex];
			PermanentDataTabControl.PermanentDataInfo info = (PermanentDataTabControl.PermanentDataInfo)pTp.Tag;
			removeTabPageAndMemoryList(pTp, info);
		}
		public void SendSelectedNodeToRecycleBin()
		{
			if (InvokeValidation() != true) { return; }
			// When the root list shows all data, the selected rows are recycled through the root
			// list. Afterwards the first top-level tree node is selected and the browser is
			// refreshed.
			if (Manager.DisplayingRootList && Manager.RootDisplayAllData)
			{
				// Send Each Selected row in Linked TreeNode To RecycleBin group
				Manager.SendToRecycleBinFromRoot();
				// Then Select Roo Group In TreeView
				TreeViewGroup.SelectedNode = TreeViewGroup.Nodes[0];
				RefreshBrowser();
			}
			else
			{
				HN_TreeNode pNode = TreeViewGroup.SelectedNode as HN_TreeNode;
				if (pNode != null)
				{
					// The root group, the recycle bin group and the not-in-any-group group are
					// never recycled. Nodes already in the bin are skipped, and nothing is
					// recycled while a job is being edited.
					if (pNode.ItemData != Manager.RootGroup
						&& pNode.ItemData != Manager.RecycleBinGroup
						&& pNode.ItemData != Manager.DataNotInAnyGroup
						&& !Manager.IsInRecycleBin(pNode)
						&& Manager.CurrentEditedJob == null)
					{
						Manager.SendToRecycleBin();
					}
				}
			}
		}
		#region Lists
		/// <summary>
		/// Reflects the current checked state of the show-group-code menu item each time it is
		/// read.
		/// </summary>
		public bool ShowGroupCode { get { return MI_ShowGroupCode.Checked; } }
		public bool DoNotSearch { get { return m_bDoNotSearch; } set { m_bDoNotSearch = value; } }
		public bool UpdateAllOrphansNeeded { get { return m_bUpdateAllOrphansNeeded; } set { m_bUpdateAllOrphansNeeded = value; } }
		public ImageList PointerPermanentDataIconList { get { return PermanentDataIcons; } }
		public ImageListGetter PermanentDataIconList { get { return m_rImageListGetterPermanentDataIcons; } }

		public ImageListGetter IconList16x16 { get { return m_rImageListGetter16x16; } }

		public ImageList PointerIconList22x20 { get { return IL22x20; } }
		public ImageListGetter IconList22x20 { get { return m_rImageListGetter22x20; } }

		public ImageListGetter IconList20x20 { get { return m_rImageListGetter20x20; } }
		public ImageListGetter IconList24x24 { get { return m_rImageListGetter24x24; } }
		public ImageListGetter IconList30x28 { get { return m_rImageListGetter30x28; } }

		/// <summary>
		/// Created on first read and then reused for the lifetime of the form.
		/// </summary>
		public HN_PermanentDataListItem PermanentData
		{
			get
			{
				if (m_pPermanentDataList == null)
				{
					m_pPermanentDataList = new HN_PermanentDataListItem();
				}
				return m_pPermanentDataList;
			}
		}
		public Label LInformation { get { return lInformation; } }
		/// <summary>
		/// Static, so assigning it replaces the manager for all instances of the form, including
		/// the m_pManager calls in the handlers above.
		/// </summary>
		public static HN_Manager Manager { get { return m_pManager; } set { m_pManager = value; } }
		public Panel PanelTreeView { get { return PanelSplitterLeft; } }
		/// <summary>
		/// Queries the tab control on every read instead of caching the container.
		/// </summary>
		public Panel PanelEditListContainer { get { return pdTabControl.GetPermanentDataContainer(); } }
		public SplitContainer SplitContainerGeneral { get { return splitContainer1; } }

		public TreeView TreeViewGroup { get { return TrwGroup; } }
		public HN_TreeNode NodeDataIntegrator { get { return Manager.NodeDataIntegrator; } }

		public HN_SelectItemList LibrairieList
		{
			get
			{
				HN_SelectItemList pRet;
				// Built and filled with fabricator prefixes only on the first read. Setting the
				// property to null causes a fresh list to be built on the next read.
				if (m_pLibrairieList == null)
				{
					pRet = new HN_SelectItemList();
					// The field is assigned before the list is populated.
					m_pLibrairieList = pRet;
					Module1.PopulateWithFabricatorPrefixForPermanentData(pRet, false);
				}
				return m_pLibrairieList;
			}
			set
			{
				m_pLibrairieList = value;
			}
		}
		#region Label Local DataBase & Progress Bar
		public Label LocalLabelDatabase { get { return LBL_LocalLabelDatabase; } }
		public ProgressBarX ProgressBar { get { return TSB_ProgressBar; } }
		#endregion Label Local DataBase & Progress Bar

		#region 'Accessor To Menu Item or Button'
		#region List
		/// <summary>
		/// These accessors hand out the form's designer controls directly, so callers change the
		/// live menu items and buttons.
		/// </summary>
		public ButtonItem PopUpMenuList { get { return MI_PopUpMenuList; } }
		public CheckBox MenuItemEditAutoSaveMode { get { return MI_MenuEditAutoSaveMode; } }
		#endregion List
		#region PopUp JobItem
		public ButtonItem PopUpAppendJobItem { get { return MI_AppendJobItem; } }
		public ButtonItem PopUpInsertJobItem { get { return MI_InsertJobItem; } }
		public ButtonItem PopUpReplaceJobItem { get { return MI_ReplaceJobItem; } }
		#endregion
		#region Ribbon Menu Item
		public ButtonItem MenuEditCut_RB { get { return MI_MenuEditCut_RB; } }
		public ButtonItem MenuEditCopy_RB { get { return MI_MenuEditCopy_RB; } }
		public ButtonItem MenuEditAppend_RB { get { return MI_MenuEditAppend_RB; } }
		public ButtonItem MenuEditAppendShortCut_RB { get { return MI_MenuEditAppendShortCut_RB; } }
		public ButtonItem MenuEditLock_RB { get { return MI_MenuEditLock_RB; } }
		public ButtonItem MenuEditUnlock_RB { get { return MI_MenuEditUnlock_RB; } }
		public ButtonItem MenuEditEdit_RB { get { return MI_MenuEditEdit_RB; } }
		public ButtonItem MenuEditEditMainGroup_RB { get { return MI_MenuEditEditMainGroup_RB; } }
		public ButtonItem MenuOutputPrint_RB { get { return MI_MenuOutputPrint_RB; } }
		public ButtonItem MenuOutputSendEMail_RB { get { return MI_MenuOutputSendEMail_RB; } }
		public ButtonItem MenuOutputSendComalu_RB { get { return MI_MenuOutputSendComalu_RB; } }
		public ButtonItem MenuEditCleanUpGroup_RB { get { return MI_MenuEditCleanUpGroup_RB; } }
		public ButtonItem MenuPurgeGroups_RB { get { return MI_MenuPurgeGroups_RB; } }
		public ButtonItem MenuEditFindReplace_RB { get { return MI_MenuEditFindReplace_RB; } }
		public ButtonItem RefreshBrowser_RB { get { return MI_RefreshBrowser_RB; } }
		/// <summary>
		/// Unlike its neighbours, this accessor returns a Button rather than a ButtonItem.
		/// </summary>
		public Button MenuEditRenumber_RB { get { return MI_MenuEditRenumber_RB; } }

		public ButtonItem MenuEditLoadFromFile_RB { get { return MI_MenuEditLoadFromFile_RB; } }
		public ButtonItem MenuEditLoadJobItemFromFile_RB { get { return MI_MenuEditLoadJobItemFromFile_RB; } }
		public ButtonItem MenuEditSaveToFile_RB { get { return MI_MenuEditSaveToFile_RB; } }
		public ButtonItem MenuEditSaveJobItemInFile_RB { get { return MI_MenuEditSaveJobItemInFile_RB; } }
		#endregion Menu Item
		#endregion 'Accessor To Menu Item Or Item Button'
		#region 'Timer'
		/// <summary>
		/// Returns the form's own auto-save timer, so starting or stopping it through this property
		/// affects the form directly.
		/// </summary>
		public Timer AutoSaveTimer { get { return t_AutoSave; } }
		#endregion 'Timer'
		#endregion
	}
}
