using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velranex;

/// <summary>
/// The manager's operations on the main tree and the embedded forms: filling and selecting
/// entries, copy, cut and paste of links between groups, the recycle bin and the progress bar.
/// </summary>
public partial class HN_Manager
{
	/// <summary>A native wide string as text; null gives an empty text.</summary>
	public static unsafe string Char_To_String(char* text)
	{
		return text == null ? "" : new string(text);
	}

	/// <summary>Set while the spreading question is not to be asked again.</summary>
	private bool m_bDoNotAskForSpreadingReset;

	/// <summary>Releases a group's lock when the lock list it was put in is released.</summary>
	private sealed class GroupLock : IDisposable
	{
		private readonly HN_EditedObject m_Object;

		public GroupLock(HN_EditedObject anObject)
		{
			m_Object = anObject;
		}

		public void Dispose()
		{
			m_Object.UnlockObject();
		}
	}

	public unsafe HN_Manager()
	{
		m_clipBoard = new ClipboardWrapper();
		m_TheUserConfiguration = global::Module1.UserConfiguration_ObjectHandler();
		m_eShowModeType = E_SHOW_MODE_TYPE.ESMT_EMBEDED;
		m_eTreeViewMode = E_TREE_VIEW_MODE.TVM_CLIENT;
		m_bEventOnCurrentObject = true;
		m_bEventOnParentListNode = true;
		m_pCurrentList = new HN_List(m_iDataTypeObjectComboIndex, this);
		m_pCurrentGroupList = new HN_GroupList(m_iDataTypeObjectComboIndex, this);
		m_pIpaManager = new HN_IPA_Manager(this);
	}

	#region Cursor and progress bar

	public void CursorWait()
	{
		if (m_rDlgMain != null)
		{
			m_rDlgMain.Cursor = Cursors.WaitCursor;
		}
	}

	public void CursorDefault()
	{
		if (m_rDlgMain != null)
		{
			m_rDlgMain.Cursor = Cursors.Default;
		}
	}

	private void OpenProgressBar(int maximum)
	{
		if (m_rDlgMain is Dlg_WF_Main form)
		{
			form.ProgressBar.Maximum = Math.Max(maximum, 1);
			form.ProgressBar.Value = 0;
			form.ProgressBar.Visible = true;
		}
	}

	private void IncrementProgressBar(int step)
	{
		if (m_rDlgMain is Dlg_WF_Main form)
		{
			form.ProgressBar.Value = Math.Min(form.ProgressBar.Value + step, form.ProgressBar.Maximum);
		}
	}

	private void CloseProgressBar()
	{
		if (m_rDlgMain is Dlg_WF_Main form)
		{
			form.ProgressBar.Visible = false;
		}
	}

	#endregion

	#region Tree

	/// <summary>The object's code and description, as menus name a group.</summary>
	private string BuildCodeDescription(HN_EditedObject anObject)
	{
		if (anObject == null)
		{
			return "";
		}
		return anObject.Description.Length == 0 ? anObject.Code : anObject.Code + " " + anObject.Description;
	}

	public Color GetEnableNodeColor()
	{
		return SystemColors.Highlight;
	}

	private void ClearTreeView()
	{
		for (int i = TreeViewGroup.Nodes.Count - 1; i >= 0; i--)
		{
			((HN_TreeNode)TreeViewGroup.Nodes[i]).RemoveNode(this);
		}
	}

	private void SetCheckBoxOnTreeView(bool aShow)
	{
		TreeViewGroup.CheckBoxes = aShow;
	}

	/// <summary>The entry of the object among the nodes (not below them); null when it has none there.</summary>
	public HN_TreeNode SearchNode(TreeNodeCollection nodes, HN_EditedObject anObject)
	{
		foreach (TreeNode node in nodes)
		{
			if (node is HN_TreeNode treeNode && treeNode.ItemData == anObject)
			{
				return treeNode;
			}
		}
		return null;
	}

	/// <summary>Goes back to the node the list was opened from: selects it and shows its form.</summary>
	public void ClickOnPreviousNode(HN_TreeNode node)
	{
		if (node != null)
		{
			SelectNodeFromObject(node.ItemData, true);
		}
	}

	/// <summary>The main window's context menu for the node.</summary>
	public void CheckPopUpMenu(HN_TreeNode node)
	{
		(m_rDlgMain as Dlg_WF_Main)?.CheckPopUpMenu(node, true);
	}

	/// <summary>The main window's buttons for the current selection.</summary>
	public void ActiveConfigButton()
	{
		(m_rDlgMain as Dlg_WF_Main)?.ActiveConfigButton();
	}

	private void SelectNode(HN_TreeNode node)
	{
		TreeViewGroup.SelectedNode = node;
	}

	/// <summary>Selects the first entry of the object; with synchronize its form is shown too.</summary>
	public void SelectNodeFromObject(HN_EditedObject anObject, bool synchronize)
	{
		if (anObject == null || anObject.TreeNodeList.Count == 0)
		{
			return;
		}
		HN_TreeNode node = anObject.TreeNodeList[0];
		bool eventOnCurrentObject = m_bEventOnCurrentObject;
		m_bEventOnCurrentObject = synchronize;
		TreeViewGroup.SelectedNode = node;
		m_bEventOnCurrentObject = eventOnCurrentObject;
		if (synchronize)
		{
			SynchronizeDialogs(node);
		}
	}

	/// <summary>Rewrites the text of every entry that shows the object.</summary>
	private void RefreshTextNode(TreeNodeCollection aCurrentCollection, HN_EditedObject anObject)
	{
		foreach (TreeNode child in aCurrentCollection)
		{
			HN_TreeNode node = (HN_TreeNode)child;
			if (node.ItemData == anObject)
			{
				node.Text = anObject.NodeText();
			}
			if (node.Nodes.Count > 0)
			{
				RefreshTextNode(node.Nodes, anObject);
			}
		}
	}

	/// <summary>Remembers where the selection is, before a creation or as the latest position.</summary>
	public void SetPathNodeRank(HN_TreeNode node, E_RANK_RETRIEVE_NODE mode)
	{
		if (node == null)
		{
			return;
		}
		if (mode == E_RANK_RETRIEVE_NODE.E_RANK_POPULATION)
		{
			PositionNode.LatestSelectedNodeRankBeforeCreationPath = node.PathToRank;
		}
		else
		{
			PositionNode.LatestSelectedNodeRankPath = node.PathToRank;
		}
	}

	public int CountSelectNodesSelection()
	{
		return CountSelected(TreeViewGroup.Nodes);
	}

	private static int CountSelected(TreeNodeCollection nodes)
	{
		int count = 0;
		foreach (TreeNode child in nodes)
		{
			HN_TreeNode node = (HN_TreeNode)child;
			if (node.Selected)
			{
				count++;
			}
			count += CountSelected(node.Nodes);
		}
		return count;
	}

	/// <summary>Checks or unchecks the entries below; true when a job item changed.</summary>
	private bool CheckAllChilds(TreeNodeCollection aCurrentCollection, bool bCheck)
	{
		bool changed = false;
		foreach (TreeNode child in aCurrentCollection)
		{
			HN_TreeNode node = (HN_TreeNode)child;
			node.Checked = bCheck;
			if (node.ItemData is HN_Item item)
			{
				item.Select(bCheck);
				changed = true;
			}
			changed = CheckAllChilds(node.Nodes, bCheck) || changed;
		}
		return changed;
	}

	/// <summary>Sets the check boxes of the job items from their selection, then their parents'.</summary>
	private void SetCheckOnChilds(TreeNodeCollection aCurrentCollection)
	{
		foreach (TreeNode child in aCurrentCollection)
		{
			HN_TreeNode node = (HN_TreeNode)child;
			if (node.ItemData is HN_Item item)
			{
				node.Checked = item.IsSelected;
			}
			SetCheckOnChilds(node.Nodes);
		}
		AreAllChidsChecked(aCurrentCollection);
	}

	/// <summary>The phases of the job with their items, then the items outside a phase.</summary>
	private void FillTreeViewPhaseJobItem(HN_TreeNode jobNode, bool withItems)
	{
		HN_Job job = (HN_Job)jobNode.ItemData;
		Dictionary<HN_Phase, HN_TreeNode> phases = new Dictionary<HN_Phase, HN_TreeNode>();
		for (int i = 0; i < job.JobItemList.Count; i++)
		{
			HN_Item item = job.JobItemList[i];
			HN_TreeNode parent = jobNode;
			if (item.Phase != null)
			{
				if (!phases.TryGetValue(item.Phase, out parent))
				{
					parent = new HN_TreeNode(item.Phase);
					phases[item.Phase] = parent;
					jobNode.Nodes.Add(parent);
				}
			}
			if (withItems)
			{
				parent.Nodes.Add(new HN_TreeNode(item));
			}
		}
	}

	/// <summary>Fills the entry of a group with the objects and sub-groups the group links.</summary>
	private void FillNode(HN_TreeNode node)
	{
		HN_TreeNode rankNode = null;
		BuildGroupInSubNode(node.ItemData.Code, m_iDataTypeObjectComboIndex, node, false, ref rankNode, new ArrayList(), false, "", null, -1, true);
	}

	/// <summary>
	/// Adds under the node an entry for each link of the group: objects of the data type from the
	/// current list, sub-groups from the group list, filled in turn. The entry whose path is
	/// aRankPath is handed back in rankNode; aNodeRankList collects the entries on the way to it.
	/// </summary>
	private void BuildGroupInSubNode(string aGroupCode, VELRANEX_pt_type aDataType, HN_TreeNode node, bool aIgnoreUserGroup, ref HN_TreeNode rankNode, ArrayList aNodeRankList, bool bCleanTree, string aRankPath, HN_EditedObject aSearchedObject, int aDepth, bool bWithObjects)
	{
		HN_Group group = m_pCurrentGroupList.Search(aGroupCode);
		if (group == null || aDepth == 0)
		{
			return;
		}
		if (bCleanTree)
		{
			for (int i = node.Nodes.Count - 1; i >= 0; i--)
			{
				((HN_TreeNode)node.Nodes[i]).RemoveNode(this);
			}
		}
		if (group.OpenVELRANEXObjectFromDB(false) == E_DB_ACCESS.NO_ACCESS)
		{
			group.CloseVELRANEXObject();
			return;
		}
		group.ReadPropertyFromVELRANEXObject();
		List<(string Key, VELRANEX_pt_type Value, string Place)> links = new List<(string Key, VELRANEX_pt_type Value, string Place)>();
		group.reset();
		while (group.Next())
		{
			links.Add((group.GetChildId(), group.GetChild_Pt_Type(), group.GetChildPlaceCode()));
		}
		group.CloseVELRANEXObject();
		foreach (var link in links)
		{
			HN_EditedObject child;
			if (link.Value == aDataType)
			{
				if (!bWithObjects)
				{
					continue;
				}
				child = m_pCurrentList.Search(link.Key);
			}
			else
			{
				child = m_pCurrentGroupList.Search(link.Key);
				if (aIgnoreUserGroup && child == m_pUserGroup)
				{
					continue;
				}
			}
			if (child == null)
			{
				continue;
			}
			HN_TreeNode childNode = new HN_TreeNode(child);
			childNode.GroupToRestore = link.Place;
			node.Nodes.Add(childNode);
			if (aRankPath.Length > 0 && childNode.PathToRank == aRankPath || aSearchedObject != null && child == aSearchedObject)
			{
				rankNode = childNode;
			}
			if (child is HN_Group)
			{
				int before = aNodeRankList.Count;
				aNodeRankList.Add(childNode);
				BuildGroupInSubNode(child.Code, aDataType, childNode, aIgnoreUserGroup, ref rankNode, aNodeRankList, false, aRankPath, aSearchedObject, aDepth - 1, bWithObjects);
				if (rankNode == null)
				{
					aNodeRankList.RemoveRange(before, aNodeRankList.Count - before);
				}
			}
		}
	}

	#endregion

	#region Current object and embedded forms

	/// <summary>What the user may do with the object: nothing but look at read-only data.</summary>
	private void SetActionOnObject(HN_EditedObject anObject)
	{
		bool writable = anObject != null && !anObject.ReadOnly();
		m_bAllowedOnObject = writable;
		m_bAllowedOnNode = writable;
		m_bAllowedOnList = writable;
		m_bAllowedOnParentNode = anObject != null;
		m_bAllowedToEdit = writable;
	}

	/// <summary>
	/// Makes the object of the node the current one and shows it: its own form when it has one,
	/// else the list of the data under the node.
	/// </summary>
	public void SynchronizeDialogs(HN_TreeNode node)
	{
		if (node == null)
		{
			return;
		}
		m_rCurrentEditedObject = node.ItemData;
		SetActionOnObject(m_rCurrentEditedObject);
		IDlg_WU_ManagedAncestor form = m_rCurrentEditedObject?.LocalForm;
		if (form != null)
		{
			EmbededForm = form;
			// An object not open for editing is read from its kernel object, opened only while it is shown.
			bool closed = !m_rCurrentEditedObject.Opened && m_rCurrentEditedObject.OpenVELRANEXObjectFromDB(false) != E_DB_ACCESS.NO_ACCESS;
			(form as IDlg_WU_ManagedAncestorEdit)?.InitControlsFromObject();
			if (closed)
			{
				m_rCurrentEditedObject.CloseVELRANEXObject();
			}
		}
		else
		{
			UpdateEmbededListRoot(node, false);
		}
		(m_rDlgMain as Dlg_WF_Main)?.CheckPopUpMenu(node, true);
	}

	/// <summary>
	/// Shows the root list with the objects under the node (all the objects of the kind at the
	/// root while the root displays all data).
	/// </summary>
	public void UpdateEmbededListRoot(HN_TreeNode node, bool rebuild)
	{
		m_pDisplayingRootList = node != null && node.ItemData == m_pRootGroup;
		if (m_pEmbededListRoot == null)
		{
			return;
		}
		if (m_pEmbededListRoot is Dlg_WU_PermanentDataList list)
		{
			list.CurrentNode = node;
		}
		EmbededForm = m_pEmbededListRoot;
		m_pEmbededListRoot.RebuildList(m_pCurrentList);
	}

	/// <summary>Opens the current object for editing when it can be locked.</summary>
	public void EditCurrentObject()
	{
		HN_EditedObject anObject = m_rCurrentEditedObject;
		if (anObject == null || !anObject.LockDataInDatabase())
		{
			return;
		}
		if (anObject.Edit() != E_DB_ACCESS.NO_ACCESS)
		{
			m_eShowModeType = E_SHOW_MODE_TYPE.E_SM_EDIT;
			(m_pEmbededForm as IDlg_WU_ManagedAncestorEdit)?.InitControlsFromObject();
			RefreshLabel(anObject);
		}
	}

	/// <summary>
	/// Leaves the current object: the embedded editor's input is written back and the object is
	/// saved and closed. Cancel keeps it open.
	/// </summary>
	private E_EDIT_VALID ExitCurrentObject(bool askToSave)
	{
		HN_EditedObject anObject = m_rCurrentEditedObject;
		if (anObject == null || !anObject.Opened)
		{
			return E_EDIT_VALID.EDIT_OK;
		}
		if (askToSave)
		{
			DialogResult answer = MessageBox.Show(Translation.TransStatic(20, "__Save the changes?"), anObject.NodeText(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Cancel)
			{
				return E_EDIT_VALID.EDIT_CANCEL;
			}
			if (answer == DialogResult.No)
			{
				anObject.Close();
				return E_EDIT_VALID.EDIT_NO;
			}
		}
		if (!anObject.CheckValidityOfDialogInputData())
		{
			return E_EDIT_VALID.EDIT_CANCEL;
		}
		(m_pEmbededForm as IDlg_WU_ManagedAncestorEdit)?.SaveControlsToObjects();
		anObject.InternalSave();
		anObject.Close();
		RefreshLabel(anObject);
		return E_EDIT_VALID.EDIT_OK;
	}

	/// <summary>
	/// Makes a new object of the type under the group the selection points to, with the code given
	/// or a new one from the kernel, and adds its entries to the tree.
	/// </summary>
	private unsafe HN_TreeNode CreatePermanentData(VELRANEX_pt_type type, bool bForExpand, CreationLock lockList, string code)
	{
		HN_TreeNode parentNode = null;
		HN_Group parent = null;
		HN_EditedObject selected = null;
		LockParent(type, bForExpand, ref parentNode, ref parent, ref selected);
		if (parent == null || LockForCopy(lockList, parent) != E_DB_ACCESS.DB_READ_WRITE)
		{
			return null;
		}
		if (code.Length == 0)
		{
			code = global::Module1.VelranexObject_NewCode((int)type);
		}
		HN_EditedObject anObject = NewEditedObject(type, code, parent.Code);
		if (anObject.OpenVELRANEXObjectFromDB(false) == E_DB_ACCESS.NO_ACCESS)
		{
			anObject.Dispose();
			return null;
		}
		anObject.InternalSave();
		if (parent.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.DB_READ_WRITE)
		{
			parent.CloseVELRANEXObject();
			return null;
		}
		HN_TreeNode node = UpdateContentTree(type, anObject, selected ?? anObject, parentNode, parent, false, false);
		parent.CloseVELRANEXObject();
		return node;
	}

	/// <summary>Locks the group for a change and keeps the lock in the list; DB_READ_WRITE when locked.</summary>
	private E_DB_ACCESS LockForCopy(LockList lockList, HN_Group group)
	{
		if (group == null || !group.LockDataInDatabase())
		{
			return E_DB_ACCESS.READ_ONLY;
		}
		lockList.push_back(new GroupLock(group));
		return E_DB_ACCESS.DB_READ_WRITE;
	}

	public void IfcExportJob(HN_Job job, bool highDetail)
	{
		IfcExportJobItem(null, highDetail, false, job);
	}

	/// <summary>Exports the job, or one item of it, to an IFC file through the kernel.</summary>
	public unsafe void IfcExportJobItem(HN_Item item, bool highDetail, bool onlyShowSettings, HN_Job job)
	{
		HN_Job exported = job ?? item?.JobParent ?? m_rCurrentEditedJob;
		if (exported == null)
		{
			return;
		}
		global::Module1.Ifc_ExportJob(exported.GetJob(), item == null ? null : item.GetHPObject(), highDetail, onlyShowSettings);
	}

	/// <summary>The objects whose kernel object is open, as "code (type)".</summary>
	public unsafe List<string> GetHPObjectList()
	{
		List<string> list = new List<string>();
		for (int i = 0; i < m_pCurrentList.Count; i++)
		{
			HN_EditedObject anObject = m_pCurrentList[i];
			if (anObject.GetHPObject() != null)
			{
				list.Add(anObject.Code + " (" + anObject.TypeObject + ")");
			}
		}
		return list;
	}

	/// <summary>Clears the prices shown for the job, after its structure changed.</summary>
	private unsafe void ResetJobPricingLabelForList(H_Job* job)
	{
		global::Module1.H_Job_ResetPricing(job);
		if (m_rCurrentEditedJob != null)
		{
			m_pEmbededListRoot?.RefreshList(m_rCurrentEditedJob);
		}
	}

	#endregion

	#region Copy, cut and paste

	/// <summary>Copies the selected entries of the job tree.</summary>
	private void Copy()
	{
		HN_TreeNode node = (HN_TreeNode)TreeViewGroup.SelectedNode;
		if (node == null)
		{
			return;
		}
		CopyCut.CopyReference(node.Parent?.ItemData, node.ItemData);
		LoadSourceNodes(TreeViewGroup.Nodes, false);
	}

	/// <summary>Cuts the entry from under the parent entry.</summary>
	private void Cut(HN_TreeNode node, HN_TreeNode parentNode, bool strikeout)
	{
		CopyCut.Cut(parentNode?.ItemData, node.ItemData, strikeout);
		node.Strikeout = strikeout;
	}

	/// <summary>
	/// Links what the clipboard holds into the group; a cut also takes the links out of the group
	/// they were cut from. The entries of both groups are rebuilt.
	/// </summary>
	private void PasteInto(HN_Group target)
	{
		if (target == null || CopyCut.Count == 0)
		{
			return;
		}
		HN_Group source = CopyCut.SourceParent as HN_Group;
		bool cut = CopyCut.Mode == HN_CP_MODE.CUT && source != null && source != target;
		using (ClipBoardLock locks = new ClipBoardLock())
		{
			if (LockForCopy(locks, target) != E_DB_ACCESS.DB_READ_WRITE || cut && LockForCopy(locks, source) != E_DB_ACCESS.DB_READ_WRITE)
			{
				return;
			}
			if (target.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.DB_READ_WRITE)
			{
				target.CloseVELRANEXObject();
				return;
			}
			target.ReadPropertyFromVELRANEXObject();
			if (cut && source.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
			{
				source.ReadPropertyFromVELRANEXObject();
			}
			else
			{
				cut = false;
			}
			for (int i = 0; i < CopyCut.Count; i++)
			{
				HN_EditedObject anObject = CopyCut[i];
				if (!target.Contains(anObject))
				{
					target.Append(anObject, null);
				}
				if (cut)
				{
					source.Extract(anObject);
				}
			}
			target.InternalSave();
			target.CloseVELRANEXObject();
			if (cut)
			{
				source.InternalSave();
				source.CloseVELRANEXObject();
			}
		}
		CopyCut.Reset();
		RefreshGroupNode(TreeViewGroup.Nodes, target, null);
		if (cut)
		{
			RefreshGroupNode(TreeViewGroup.Nodes, source, null);
		}
	}

	#endregion

	#region Deleting and the recycle bin

	/// <summary>Deletes the objects of the rows, or the node's object, from the tree and the database.</summary>
	public void DeleteCurrentObject(DataGridViewSelectedRowCollection rows, HN_TreeNode node)
	{
		List<HN_EditedObject> objects = new List<HN_EditedObject>();
		if (rows != null)
		{
			foreach (DataGridViewRow row in rows)
			{
				if (row.Cells[0].Value is HN_EditedObject anObject)
				{
					objects.Add(anObject);
				}
			}
		}
		else if (node?.ItemData != null)
		{
			objects.Add(node.ItemData);
		}
		foreach (HN_EditedObject anObject in objects)
		{
			DeleteEditedObject(anObject);
		}
	}

	/// <summary>Takes the object out of every group and the tree and deletes it from the database.</summary>
	public void DeleteEditedObject(HN_EditedObject anObject)
	{
		CopyCut.ControlDeletedObject(anObject);
		m_pEmbededListRoot?.DeleteRow(anObject);
		RemoveNodeAndLink(TreeViewGroup.Nodes, anObject);
		anObject.DeleteDatabase();
		if (m_pCurrentList.Search(anObject.Code) == anObject)
		{
			m_pCurrentList.Delete(anObject.Code);
		}
		if (m_rCurrentEditedObject == anObject)
		{
			m_rCurrentEditedObject = null;
		}
	}

	/// <summary>Takes the job item out of its job; the spreading question comes first when asked.</summary>
	private void DeleteObjectJobItem(HN_Item item, bool askForSpreadingReset)
	{
		for (int i = item.TreeNodeList.Count - 1; i >= 0; i--)
		{
			item.TreeNodeList[i].RemoveNode(this);
		}
		item.DeleteDatabase();
		m_rCurrentEditedJob?.JobItemList.RefreshJobItemListStructure(TreeViewGroup.Nodes);
		if (askForSpreadingReset)
		{
			RemoveSpreadAndEnforcementOnJob();
		}
	}

	/// <summary>Moves the link of the selected entry from its group to the recycle bin.</summary>
	public void SendToRecycleBin()
	{
		HN_TreeNode node = (HN_TreeNode)TreeViewGroup.SelectedNode;
		HN_Group parent = node?.Parent?.ItemData as HN_Group;
		if (parent == null || m_pRecycleBinGroup == null)
		{
			return;
		}
		HN_EditedObject anObject = node.ItemData;
		using (ClipBoardLock locks = new ClipBoardLock())
		{
			if (LockForCopy(locks, parent) != E_DB_ACCESS.DB_READ_WRITE || LockForCopy(locks, m_pRecycleBinGroup) != E_DB_ACCESS.DB_READ_WRITE)
			{
				return;
			}
			if (parent.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.DB_READ_WRITE || m_pRecycleBinGroup.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.DB_READ_WRITE)
			{
				parent.CloseVELRANEXObject();
				m_pRecycleBinGroup.CloseVELRANEXObject();
				return;
			}
			parent.ReadPropertyFromVELRANEXObject();
			m_pRecycleBinGroup.ReadPropertyFromVELRANEXObject();
			parent.Extract(anObject);
			m_pRecycleBinGroup.Append(anObject, parent);
			parent.InternalSave();
			m_pRecycleBinGroup.InternalSave();
			parent.CloseVELRANEXObject();
			m_pRecycleBinGroup.CloseVELRANEXObject();
		}
		CopyCut.Reset();
		node.RemoveNode(this);
		RefreshGroupNode(TreeViewGroup.Nodes, m_pRecycleBinGroup, null);
	}

	/// <summary>Takes out of the group the links to data that is not the user's own (brand data).</summary>
	public void CleanUpGroupOfNotUserData(HN_TreeNode node)
	{
		HN_Group group = node.ItemData as HN_Group;
		if (group == null || group.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.DB_READ_WRITE)
		{
			group?.CloseVELRANEXObject();
			return;
		}
		group.ReadPropertyFromVELRANEXObject();
		List<HN_EditedObject> brandData = new List<HN_EditedObject>();
		group.reset();
		while (group.Next())
		{
			HN_EditedObject child = m_pCurrentList.Search(group.GetChildId());
			if (child != null && child.IsBrandData())
			{
				brandData.Add(child);
			}
		}
		foreach (HN_EditedObject child in brandData)
		{
			group.Extract(child);
		}
		group.InternalSave();
		group.CloseVELRANEXObject();
		RefreshGroupNode(TreeViewGroup.Nodes, group, null);
	}

	#endregion

	private void ReleaseManagedResources()
	{
		m_pCurrentList?.Dispose();
		m_pCurrentGroupList?.Dispose();
		m_pTranslation?.Dispose();
		m_PositionNode?.Dispose();
		m_allPermanentDataList?.Dispose();
		ReleaseUnmanagedResources();
	}

	private void ReleaseUnmanagedResources()
	{
	}
}
