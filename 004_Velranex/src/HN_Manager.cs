/*
 * Keeps the group and job tree view of HN_Manager in step with the database, mostly through
 * recursive walks over TreeNodeCollection that check, select, find, insert, refresh or remove
 * nodes. Group edits follow one order: open or lock the group, read its properties, change its
 * links, call InternalSave, then close it. Programmatic tree changes clear m_bEventOnCurrentObject
 * and restore it afterwards, so the selection handler does not react to them. Pointer flags such
 * as bChecJobItem, bSelect and bOut are shared by every level of one recursion and carry state
 * from one branch to the next.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Velranex;

public partial class HN_Manager : HN_Object
{
	private unsafe H_DbId* m_pOriginalCurrencyFromParameters;

	private HNC.HN_PositionNode m_PositionNode;

	private E_SHOW_MODE_TYPE m_eShowModeType;

	private E_SHOW_MODE_TYPE m_eSaveShowModeType;

	private E_TREE_VIEW_MODE m_eTreeViewMode;

	private E_OBJECT_CREATION_MODE m_eObjectCreationMode;

	private HN_EditedObject m_rCurrentEditedObject;

	private VELRANEX_pt_type m_iDataTypeObjectComboIndex;

	private IDlg_WU_ManagedAncestor m_pEmbededForm;

	private IDlg_WU_ManagedAncestor m_pEmbededListRoot;

	/// <summary>
	/// Set once the embedded list is showing the root list instead of one group's contents.
	/// </summary>
	private bool m_pDisplayingRootList;

	private HN_Role m_pRole;

	private HN_List m_pCurrentList;

	private HN_GroupList m_pCurrentGroupList;

	private HN_Group m_pRootGroup;

	private HN_Group m_pUserGroup;

	private HN_Group m_pRecycleBinGroup;

	/// <summary>
	/// Pseudo-group for data without a group; tree walks here skip it, and insertion under it is
	/// refused through the bNotInsertInGroup flag.
	/// </summary>
	private HN_Group m_pDataNotInAnyGroup;

	/// <summary>
	/// Group that received a newly created object; RemoveLinkParentGroupForNewDataCanceled pulls
	/// the link back out and then clears this field.
	/// </summary>
	private HN_Group m_pGroupWhereIsAddedNewPermanentData;

	private HN_EditedObject m_pListedContainer;

	/// <summary>
	/// Cleared around programmatic tree rebuilds and selection changes in this file, then restored
	/// to its saved value.
	/// </summary>
	private bool m_bEventOnCurrentObject;

	/// <summary>
	/// Reentrancy guard for SearchAndListParentNode: it is false while that method moves the
	/// selection itself.
	/// </summary>
	private bool m_bEventOnParentListNode;

	private HN_Job m_rCurrentEditedJob;

	private HN_EditedObject m_rLastEditedObject;

	private Form m_rDlgMain;

	private HN_CopyCut m_pCopyCut;

	private HN_Translation m_pTranslation;

	private bool m_bAllowedOnNode;

	private bool m_bAllowedOnParentNode;

	/// <summary>
	/// Read by RemoveNodeAndObject right after SetActionOnObject to decide whether the object may
	/// be deleted.
	/// </summary>
	private bool m_bAllowedOnObject;

	private bool m_bAllowedOnList;

	private bool m_bAllowedToEdit;

	private unsafe H_VelranexObjectHandler* m_TheUserConfiguration;

	private string m_sLastJob;

	private bool m_bJobItemDescriptionFirst;

	private bool m_bEditFromMainList;

	private bool m_bEditingMainGroup;

	private string m_sMainGroupName;

	private string m_sMainGroupDescr;

	private string m_sMainGroupCode;

	private bool m_bIsEmbededFormDataValidated;

	private int m_iCurrentTabIndexPieceArticleDialog;

	private bool m_bLockChanged;

	private HN_IPA_Manager m_pIpaManager;

	private readonly ClipboardWrapper m_clipBoard;

	private unsafe HP_Choice* m_pChoiceJobStatus;

	private HN_PermanentDataListItem m_allPermanentDataList;

	private unsafe std.HpObjectPtrList* _hpObjectLockedList;

	private unsafe std.HpObjectPtrList* _originalHpObjectList;

	public bool OpenPDFromMemoryIfPossible;

	public bool DoNotAskToSavePD;

	private bool m_bStateFlag;

	public bool CurrentEditedObjectIsNew;

	public bool RootDisplayAllData;

	private void RemoveLinkParentGroupForNewDataCanceled(HN_EditedObject aObject)
	{
		// Extract runs only when the group opens with write access; on any other result the link
		// stays and the group is not closed here.
		if (m_pGroupWhereIsAddedNewPermanentData != null && m_pGroupWhereIsAddedNewPermanentData.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.E_DB_ACCESS_WRITE)
		{
			m_pGroupWhereIsAddedNewPermanentData.ReadPropertyFromVELRANEXObject();
			m_pGroupWhereIsAddedNewPermanentData.Extract(aObject);
			m_pGroupWhereIsAddedNewPermanentData.InternalSave();
			m_pGroupWhereIsAddedNewPermanentData.Close();
		}
		// Cleared even when the group could not be opened, so a later cancel never touches this
		// group again.
		m_pGroupWhereIsAddedNewPermanentData = null;
	}

	/// <summary>
	/// Flips the checked state of every leaf under the collection and mirrors it on the item
	/// through Select. Nodes with children are never toggled themselves, only their leaves.
	/// </summary>
	private bool ReverseCheckAllChilds(TreeNodeCollection aCurrentCollection)
	{
		bool result = false;
		int index = 0;
		if (0 < aCurrentCollection.Count)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node.Nodes.Count > 0)
				{
					// The recursive call comes first so short-circuit evaluation never skips it
					// once result is already true.
					result = ReverseCheckAllChilds(node.Nodes) || result;
				}
				else
				{
					node.Checked = !node.Checked;
					((HN_Item)node.ItemData).Select(node.Checked);
					result = true;
				}
				index++;
			}
			while (index < aCurrentCollection.Count);
		}
		return result;
	}

	/// <summary>
	/// Sets the Checked state of each inner node from its descendants and returns whether all nodes
	/// in the collection are checked; an empty collection yields true.
	/// </summary>
	private bool AreAllChidsChecked(TreeNodeCollection aCurrentCollection)
	{
		bool result = true;
		int index = 0;
		if (0 < aCurrentCollection.Count)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node.Nodes.Count > 0)
				{
					// Leaves keep their own state; only nodes with children are recomputed,
					// bottom-up.
					node.Checked = AreAllChidsChecked(node.Nodes);
				}
				result = (node.Checked ? result : false);
				index++;
			}
			while (index < aCurrentCollection.Count);
		}
		return result;
	}

	/// <summary>
	/// Checks or unchecks every job item lying between the nodes whose FullPath equals sFromRank
	/// and sToRank, both included, in tree visiting order. *bChecJobItem is shared by all recursion
	/// levels and means inside the range. Example: items A, B, C, D and range B to C: B sets the
	/// flag and is checked, C is checked and clears it, A and D are untouched.
	/// </summary>
	private unsafe bool CheckAllChildsFromTo(TreeNodeCollection aCurrentCollection, string sFromRank, string sToRank, bool bCheck, bool* bChecJobItem)
	{
		bool result = false;
		int index = 0;
		if (0 < aCurrentCollection.Count)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node.TypeObject == VELRANEX_pt_type.E_PT_JOBITEM)
				{
					if (node.FullPath == sFromRank || *bChecJobItem)
					{
						*bChecJobItem = true;
						node.Checked = bCheck;
						((HN_Item)node.ItemData).Select(bCheck);
						result = true;
					}
					// Tested after the check above, so the end node itself is included; when from
					// and to are the same node, only that node is changed.
					if (node.FullPath == sToRank)
					{
						*bChecJobItem = false;
					}
				}
				else if (node.Nodes.Count > 0)
				{
					// Job items are never descended into; only other nodes with children are
					// searched.
					result = (CheckAllChildsFromTo(node.Nodes, sFromRank, sToRank, bCheck, bChecJobItem) || result);
				}
				index++;
			}
			while (index < aCurrentCollection.Count);
		}
		return result;
	}

	/// <summary>
	/// Finds the FullPath of the first job item whose ItemNumber starts with sFrom, then the first
	/// item from there on whose ItemNumber starts with sTo. Callers must pass both ranks empty,
	/// because a non-empty rank is treated as already found. Example: sFrom "1.2" matches item
	/// "1.2.3"; the same node can also satisfy sTo.
	/// </summary>
	private void DefineNodeIndexFromItemNumber(TreeNodeCollection aCurrentCollection, string sFrom, string sTo, ref string sFromRank, ref string sToRank)
	{
		int count = aCurrentCollection.Count;
		int index = 0;
		if (0 < count)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node.TypeObject == VELRANEX_pt_type.E_PT_JOBITEM)
				{
					HN_Item item = (HN_Item)node.ItemData;
					int fromLength = sFrom.Length;
					if (sFromRank == "" && fromLength <= item.ItemNumber.Length && sFrom == item.ItemNumber.Substring(0, fromLength))
					{
						sFromRank = node.FullPath;
					}
					int toLength = sTo.Length;
					// The to-search starts only once the from node is known, so a to node earlier
					// in the tree is never picked.
					if (sFromRank != "" && sToRank == "" && toLength <= item.ItemNumber.Length && sTo == item.ItemNumber.Substring(0, toLength))
					{
						sToRank = node.FullPath;
					}
				}
				else if (node.Nodes.Count > 0)
				{
					DefineNodeIndexFromItemNumber(node.Nodes, sFrom, sTo, ref sFromRank, ref sToRank);
				}
				// Breaking here also ends the outer levels, since each level tests the same ranks
				// after the recursive call returns.
				if (sFromRank != "" && sToRank != "")
				{
					break;
				}
				index++;
			}
			while (index < count);
		}
	}

	/// <summary>
	/// Collapses only the phase nodes directly under the job node, not deeper ones.
	/// </summary>
	private void CollapsePhaseNodes(HN_TreeNode iJobRootNode)
	{
		int index = 0;
		if (0 < iJobRootNode.GetNodeCount(false))
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)iJobRootNode.Nodes[index];
				if (node.TypeObject == VELRANEX_pt_type.E_PT_JOBPHASE)
				{
					node.Collapse();
				}
				index++;
			}
			while (index < iJobRootNode.GetNodeCount(false));
		}
	}

	/// <summary>
	/// Rebuilds the tree to show only the given job with its phases and items, with check boxes. It
	/// returns false only when the argument is null; a non-job object fails at the cast.
	/// </summary>
	public bool SwitchTo_TVMJob_Mode(HN_EditedObject aCurrentJob)
	{
		CopyCut.Reset();
		HN_Job job = (HN_Job)aCurrentJob;
		if (job == null)
		{
			return false;
		}
		CursorWait();
		// Selection events are off while the tree is cleared and refilled, so that building it and
		// selecting the job node do not act as user choices.
		job.JobItemList.Expanded = false;
		m_bEventOnCurrentObject = false;
		CursorWait();
		TreeViewGroup.BeginUpdate();
		ClearTreeView();
		SetCheckBoxOnTreeView(aShow: true);
		TreeViewMode = E_TREE_VIEW_MODE.TVM_JOB;
		HN_TreeNode jobNode = new HN_TreeNode(job);
		HN_PermanentDataListItem permanentData = ((Dlg_WF_Main)m_rDlgMain).PermanentData;
		jobNode.ImageIndex = permanentData.IconByID(VELRANEX_pt_type.E_PT_JOB);
		jobNode.SelectedImageIndex = jobNode.ImageIndex;
		FillTreeViewPhaseJobItem(jobNode, true);
		TreeViewGroup.Nodes.Add(jobNode);
		// Expanding everything and then collapsing the phases leaves the job level open with each
		// phase closed.
		jobNode.ExpandAll();
		CollapsePhaseNodes(jobNode);
		TreeViewGroup.SelectedNode = jobNode;
		TreeViewGroup.EndUpdate();
		m_bEventOnCurrentObject = true;
		CursorDefault();
		return true;
	}

	/// <summary>
	/// When the selected node's parent is a list node, makes the embedded list show that parent's
	/// contents, then reselects the node and finds its record in the list.
	/// </summary>
	private void SearchAndListParentNode(HN_TreeNode aNode)
	{
		if (m_bEventOnParentListNode && aNode.Parent is HN_TreeNode parentNode)
		{
			bool bEventOnCurrentObject = m_bEventOnCurrentObject;
			m_bEventOnCurrentObject = false;
			m_bEventOnParentListNode = false;
			// Kept because selecting the parent node can replace the current edited object; it is
			// restored after the node is reselected.
			HN_EditedObject rCurrentEditedObject = m_rCurrentEditedObject;
			// The parent is selected and synchronized only when the embedded list is not already
			// showing it, which avoids a needless reload.
			if (m_eShowModeType == E_SHOW_MODE_TYPE.ESMT_EMBEDED && m_pEmbededForm is IDlg_WU_ManagedAncestorList embededList && embededList.CurrentNode != parentNode)
			{
				TreeViewGroup.SelectedNode = parentNode;
				SynchronizeDialogs(parentNode);
			}
			m_bEventOnCurrentObject = false;
			TreeViewGroup.SelectedNode = aNode;
			m_rCurrentEditedObject = rCurrentEditedObject;
			if (m_eShowModeType == E_SHOW_MODE_TYPE.ESMT_EMBEDED)
			{
				m_pEmbededForm?.FindRecord(rCurrentEditedObject.Code, true, false, true);
			}
			m_bEventOnCurrentObject = bEventOnCurrentObject;
			m_bEventOnParentListNode = true;
		}
	}

	/// <summary>
	/// Removes every tree node matching the object by code and type, and deletes its link from the
	/// parent group. The same object can sit under several groups, so the whole tree is searched.
	/// Nodes whose parent is not a group are left in place.
	/// </summary>
	private void RemoveNodeAndLink(TreeNodeCollection aCurrentCollection, HN_EditedObject aSelectedObject)
	{
		if (aSelectedObject == null)
		{
			return;
		}
		// Walks back to front so removing a node does not shift the indices still to be visited.
		int index = aCurrentCollection.Count - 1;
		if (index < 0)
		{
			return;
		}
		do
		{
			HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
			if (node.Nodes.Count > 0)
			{
				RemoveNodeAndLink(node.Nodes, aSelectedObject);
			}
			if (node.ItemData != null && node.ItemData.Code == aSelectedObject.Code && node.ItemData.TypeObject == aSelectedObject.TypeObject)
			{
				HN_TreeNode parent = node.Parent;
				if (parent != null && parent.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
				{
					HN_Group group = (HN_Group)parent.ItemData;
					// If the group cannot be locked and opened, both the link and the tree node
					// stay in place.
					if (group.LockDataInDatabase() && group.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
					{
						group.ReadPropertyFromVELRANEXObject();
						if (group.DeleteLinkInGroup(aSelectedObject.Code, aSelectedObject.TypeObject))
						{
							group.InternalSave();
						}
						node.RemoveNode(this);
						group.Close();
					}
				}
			}
			index--;
		}
		while (index >= 0);
	}

	/// <summary>
	/// Like the overload above, but the parent is passed by the caller instead of being read from
	/// the node, and aUpdateGroup false removes every matching node without touching any group.
	/// With aUpdateGroup true, top-level matches have a null parent and are not removed.
	/// </summary>
	private void RemoveNodeAndLink(TreeNodeCollection aCurrentCollection, HN_EditedObject aSelectedObject, HN_TreeNode aParentNode, bool aUpdateGroup, bool bManageNodeDataIntegrator)
	{
		if (aSelectedObject == null)
		{
			return;
		}
		int index = aCurrentCollection.Count - 1;
		if (index < 0)
		{
			return;
		}
		do
		{
			HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
			if (node.Nodes.Count > 0)
			{
				RemoveNodeAndLink(node.Nodes, aSelectedObject, node, aUpdateGroup, bManageNodeDataIntegrator);
			}
			if (node.ItemData.Code == aSelectedObject.Code && node.ItemData.TypeObject == aSelectedObject.TypeObject)
			{
				if (aUpdateGroup)
				{
					if (aParentNode != null && aParentNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
					{
						HN_Group group = (HN_Group)aParentNode.ItemData;
						if (group.LockDataInDatabase())
						{
							// Unlike the other overload, the link is deleted after the lock alone,
							// without opening the group or reading its properties first.
							if (group.DeleteLinkInGroup(aSelectedObject.Code, aSelectedObject.TypeObject))
							{
								group.InternalSave();
							}
							node.RemoveNode(this);
							TreeViewGroup.SelectedNode = aParentNode;
							group.Close();
						}
					}
				}
				else
				{
					node.RemoveNode(this);
				}
			}
			index--;
		}
		while (index >= 0);
	}

	/// <summary>
	/// Deletes a node's subtree bottom-up, then the node's own object. Groups and ordinary data are
	/// deleted from the database and unlinked everywhere; job items and phases only lose their tree
	/// node.
	/// </summary>
	private void RemoveNodeAndObject(HN_TreeNode aSelectedNode)
	{
		HN_TreeNode lastRemovedNode = null;
		// Stops when the last child is the one just handled, meaning it was not removed (for
		// example because deletion was not allowed); otherwise the loop would never end.
		for (HN_TreeNode childNode = (HN_TreeNode)aSelectedNode.LastNode; childNode != null && lastRemovedNode != childNode; childNode = (HN_TreeNode)aSelectedNode.LastNode)
		{
			lastRemovedNode = childNode;
			RemoveNodeAndObject(childNode);
		}
		HN_EditedObject itemData = aSelectedNode.ItemData;
		SetActionOnObject(itemData);
		if (!m_bAllowedOnObject)
		{
			return;
		}
		CopyCut.ControlDeletedObject(itemData);
		switch (itemData.TypeObject)
		{
		case VELRANEX_pt_type.E_PT_GROUP:
			((IDlg_WU_ManagedAncestorList)m_pEmbededListRoot).DeleteRow(itemData);
			itemData.DeleteDatabase();
			RemoveNodeAndLink(TreeViewGroup.Nodes, itemData);
			break;
		default:
			if (itemData.TypeObject != VELRANEX_pt_type.E_PT_JOBITEM)
			{
				if (itemData.TypeObject != VELRANEX_pt_type.E_PT_JOBPHASE)
				{
					((IDlg_WU_ManagedAncestorList)m_pEmbededListRoot).DeleteRow(itemData);
					m_pCurrentList.Delete(itemData.Code);
					RemoveNodeAndLink(TreeViewGroup.Nodes, itemData);
					itemData.DeleteDatabase();
					if (itemData != null)
					{
						itemData.Dispose();
					}
				}
				else
				{
					aSelectedNode.Remove();
				}
			}
			else
			{
				aSelectedNode.Remove();
			}
			break;
		}
	}

	/// <summary>
	/// Deletes a job object without a permission check: list entry, embedded row, every tree node
	/// and group link, then the database record.
	/// </summary>
	private void RemoveJobNodeAndObject(HN_TreeNode aSelectedNode)
	{
		HN_EditedObject itemData = aSelectedNode.ItemData;
		CopyCut.ControlDeletedObject(itemData);
		m_pCurrentList.Delete(itemData.Code);
		((IDlg_WU_ManagedAncestorList)m_pEmbededListRoot).DeleteRow(itemData);
		RemoveNodeAndLink(TreeViewGroup.Nodes, itemData, null, aUpdateGroup: true, bManageNodeDataIntegrator: false);
		itemData.DeleteDatabase();
		aSelectedNode.RemoveNode(this);
	}

	public void RefreshTextLabel(HN_EditedObject aSelectedObject)
	{
		RefreshTextNode(TreeViewGroup.Nodes, aSelectedObject);
		m_pEmbededListRoot?.RefreshList(aSelectedObject);
	}

	/// <summary>
	/// Chooses the node a new object of aTypeObject goes under, based on the selection. It returns
	/// null with *bNotInsertInGroup set when the object must stay outside any group. In job mode, a
	/// phase created while an item inside a phase is selected goes under the job node, that is, the
	/// grandparent.
	/// </summary>
	private unsafe HN_TreeNode SearchParentNodeToInsert(HN_TreeNode aRootNode, HN_TreeNode aSelectedNode, VELRANEX_pt_type aTypeObject, bool* bNotInsertInGroup)
	{
		HN_TreeNode parentNode = null;
		if (m_eTreeViewMode == E_TREE_VIEW_MODE.TVM_JOB)
		{
			if (aSelectedNode.Parent == null)
			{
				return aSelectedNode;
			}
			parentNode = aSelectedNode.Parent;
			if (aTypeObject == VELRANEX_pt_type.E_PT_JOBPHASE)
			{
				if (aSelectedNode != null && aSelectedNode.TypeObject == VELRANEX_pt_type.E_PT_JOBITEM && parentNode != null && parentNode.TypeObject == VELRANEX_pt_type.E_PT_JOBPHASE)
				{
					return parentNode.Parent;
				}
			}
			else if (parentNode != null && parentNode.TypeObject == VELRANEX_pt_type.E_PT_JOBPHASE)
			{
				return parentNode;
			}
			return parentNode;
		}
		else
		{
			if (aSelectedNode == null)
			{
				return null;
			}
			if (aSelectedNode.Parent != null)
			{
				parentNode = aSelectedNode.Parent;
			}
			// Climbs past a phase and then a job, so insertion targets the group that holds the
			// job.
			if (parentNode != null && parentNode.TypeObject == VELRANEX_pt_type.E_PT_JOBPHASE)
			{
				parentNode = parentNode.Parent;
			}
			if (parentNode != null && parentNode.TypeObject == VELRANEX_pt_type.E_PT_JOB)
			{
				parentNode = parentNode.Parent;
			}
			// Restricted users may only insert into a writable parent, otherwise into the first
			// tree node of their user group.
			if (Module1.IsUserGroupRestricted(m_TheUserConfiguration))
			{
				if (aSelectedNode == aRootNode)
				{
					return m_pUserGroup.TreeNodeList[0];
				}
				if (parentNode != null && !parentNode.ItemData.ReadOnly())
				{
					return parentNode;
				}
				return m_pUserGroup.TreeNodeList[0];
			}
			HN_Group pDataNotInAnyGroup = m_pDataNotInAnyGroup;
			if (aSelectedNode.ItemData == pDataNotInAnyGroup)
			{
				*bNotInsertInGroup = true;
				return null;
			}
			if (parentNode != null)
			{
				pDataNotInAnyGroup = m_pDataNotInAnyGroup;
				if (parentNode.ItemData == pDataNotInAnyGroup)
				{
					*bNotInsertInGroup = true;
					return null;
				}
			}
			// At the root only groups may be created; any other type is created outside every
			// group.
			if (aSelectedNode == aRootNode)
			{
				if (aTypeObject == VELRANEX_pt_type.E_PT_GROUP)
				{
					return aSelectedNode;
				}
				*bNotInsertInGroup = true;
				return null;
			}
			if (parentNode != null)
			{
				if (parentNode.ItemData.ReadOnly())
				{
					return m_pUserGroup.TreeNodeList[0];
				}
				return parentNode;
			}
			return m_pUserGroup.TreeNodeList[0];
		}
	}

	/// <summary>
	/// Inserts SubNode under aInsertNode, sorted by code among its own kind: groups are searched
	/// between the first and last group child; any other type is searched from its first same-type
	/// child to the last child. Example: groups A, C, E at 0 to 2 and new group D: middle 1 (C)
	/// moves low to 2; middle 2 (E) moves high to 1; D is inserted at 2.
	/// </summary>
	private void InsertNodeAlphabeticName(HN_TreeNode aInsertNode, HN_TreeNode SubNode)
	{
		HN_EditedObject itemData = SubNode.ItemData;
		VELRANEX_pt_type typeObject = itemData.TypeObject;
		string code = itemData.Code;
		// -2 means not found; a last index of -3 keeps an unset range empty.
		int firstGroupIndex = -2;
		int lastGroupIndex = -3;
		int firstSameTypeIndex = -2;
		int lastSameTypeIndex = -3;
		for (int index = 0; index < aInsertNode.Nodes.Count; index++)
		{
			HN_EditedObject nodeObject = ((HN_TreeNode)aInsertNode.Nodes[index]).ItemData;
			if (nodeObject.TypeObject == VELRANEX_pt_type.E_PT_GROUP && firstGroupIndex == -2)
			{
				firstGroupIndex = index;
				lastGroupIndex = index;
			}
			else if (nodeObject.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
			{
				lastGroupIndex = index;
			}
			else if (nodeObject.TypeObject == typeObject)
			{
				firstSameTypeIndex = index;
				// The same-type range is taken to run to the last child, so the loop stops at the
				// first match.
				lastSameTypeIndex = aInsertNode.Nodes.Count - 1;
				break;
			}
		}
		if (SubNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP && firstGroupIndex == -2 && firstSameTypeIndex == -2)
		{
			aInsertNode.Nodes.Add(SubNode);
			return;
		}
		if (SubNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP && firstGroupIndex == -2)
		{
			aInsertNode.Nodes.Insert(0, SubNode);
			return;
		}
		if (SubNode.TypeObject != VELRANEX_pt_type.E_PT_GROUP && firstSameTypeIndex == -2)
		{
			aInsertNode.Nodes.Add(SubNode);
			return;
		}
		int low;
		int high;
		if (SubNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
		{
			low = firstGroupIndex;
			high = lastGroupIndex;
		}
		else
		{
			low = firstSameTypeIndex;
			high = lastSameTypeIndex;
		}
		if (low <= high)
		{
			do
			{
				int middle = (high + low) / 2;
				string middleCode = ((HN_TreeNode)aInsertNode.Nodes[middle]).ItemData.Code;
				// string.Compare is culture-sensitive, so the order follows the current culture
				// and not ordinal character codes.
				if (string.Compare(code, middleCode) > 0)
				{
					low = middle + 1;
				}
				else
				{
					high = middle - 1;
				}
			}
			while (low <= high);
		}
		if (low <= aInsertNode.Nodes.Count - 1)
		{
			aInsertNode.Nodes.Insert(low, SubNode);
		}
		else
		{
			aInsertNode.Nodes.Add(SubNode);
		}
	}

	/// <summary>
	/// Adds each checked data node under aNode to pC and objectList, recursing through groups and
	/// the ungrouped pseudo-group. Objects already in objectList are not added twice. Returns true
	/// when any checked node is met, even one already listed.
	/// </summary>
	private unsafe bool InitListToMultipleEditing(HN_TreeNode aNode, H_ContentHandler* pC, EditedObjectList objectList)
	{
		bool found = false;
		for (int index = 0; index < aNode.Nodes.Count; index++)
		{
			HN_TreeNode childNode = (HN_TreeNode)aNode.Nodes[index];
			if (childNode.TypeObject != VELRANEX_pt_type.E_PT_GROUP && childNode.ItemData != m_pDataNotInAnyGroup)
			{
				if (aNode.Nodes[index].Checked)
				{
					found = true;
					HN_EditedObject itemData = childNode.ItemData;
					// Only the first checked object found is kept, and only while no last edited
					// object is set.
					if (m_rLastEditedObject == null)
					{
						m_rLastEditedObject = childNode.ItemData;
					}
					if (objectList.index(itemData) < 0)
					{
						// Both strings are copied into unmanaged ANSI memory so that
						// AddContentItem receives native char pointers.
						IntPtr codePtr = Marshal.StringToHGlobalAnsi(itemData.Code);
						IntPtr descriptionPtr = Marshal.StringToHGlobalAnsi(itemData.Description);
						Module1.AddContentItem(pC, (sbyte*)codePtr.ToPointer(), (sbyte*)descriptionPtr.ToPointer());
						objectList.push_back(itemData);
					}
				}
			}
			else
			{
				found = (InitListToMultipleEditing(childNode, pC, objectList) || found);
			}
		}
		return found;
	}

	/// <summary>
	/// Returns false when any group in aInspectNode's group subtree has the target's code, true
	/// otherwise; the name notFound gives the sense of the result.
	/// </summary>
	private bool InspectNode(HN_TreeNode aInspectNode, HN_TreeNode aTargetNode)
	{
		bool notFound = true;
		int index = 0;
		if (0 < aInspectNode.Nodes.Count)
		{
			while (notFound && index >= 0)
			{
				HN_TreeNode childNode = (HN_TreeNode)aInspectNode.Nodes[index];
				if (childNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP && aTargetNode.ItemData.Code == childNode.ItemData.Code)
				{
					notFound = false;
				}
				else if (childNode.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
				{
					notFound = InspectNode(childNode, aTargetNode);
				}
				index++;
				// The loop ends here or when a match is found; the index >= 0 test never stops it.
				if (index >= aInspectNode.Nodes.Count)
				{
					break;
				}
			}
		}
		return notFound;
	}

	/// <summary>
	/// Selects every node met in pre-order from the first of the two endpoints through the second,
	/// in whichever order they appear. The caller must start *bSelect and *bOut false. Example: A,
	/// B, C, D with endpoints D and B: B starts the run, C is selected, D ends it and *bOut stops
	/// all levels.
	/// </summary>
	private unsafe void SelectNodesSelection(TreeNodeCollection aCurrentCollection, HN_TreeNode aNodeOne, HN_TreeNode aNodeTwo, bool* bSelect, bool* bOut)
	{
		for (int index = 0; index < aCurrentCollection.Count; index++)
		{
			HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
			if (node == aNodeOne)
			{
				node.Selected = true;
				if (*bSelect)
				{
					*bOut = true;
					return;
				}
				*bSelect = true;
			}
			else if (node == aNodeTwo)
			{
				node.Selected = true;
				if (*bSelect)
				{
					*bOut = true;
					return;
				}
				*bSelect = true;
			}
			else if (*bSelect)
			{
				node.Selected = true;
			}
			if (*bOut)
			{
				return;
			}
			if (node.Nodes.Count > 0)
			{
				SelectNodesSelection(node.Nodes, aNodeOne, aNodeTwo, bSelect, bOut);
			}
			if (*bOut)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Rebuilds the children of every tree node that shows aCurrentGroup, except
	/// aNodeNotBeRefreshed, and then restores the previous selection. The main group and the
	/// ungrouped pseudo-group are never refreshed.
	/// </summary>
	private void RefreshGroupNode(TreeNodeCollection aCurrentCollection, HN_EditedObject aCurrentGroup, HN_TreeNode aNodeNotBeRefreshed)
	{
		if (aCurrentGroup == null || aCurrentGroup.Code == "DRAVATRO/" + m_sMainGroupName || aCurrentGroup == m_pDataNotInAnyGroup)
		{
			return;
		}
		bool bEventOnCurrentObject = m_bEventOnCurrentObject;
		m_bEventOnCurrentObject = false;
		HN_TreeNode selectedNode = (HN_TreeNode)TreeViewGroup.SelectedNode;
		int index = aCurrentCollection.Count - 1;
		HN_TreeNode rankNode = null;
		if (index >= 0)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node != null)
				{
					HN_EditedObject itemData = node.ItemData;
					if (itemData != null && itemData.Code == aCurrentGroup.Code && itemData.TypeObject == VELRANEX_pt_type.E_PT_GROUP && node != aNodeNotBeRefreshed)
					{
						TreeNodeCollection nodes = node.Nodes;
						int childIndex = nodes.Count - 1;
						if (childIndex >= 0)
						{
							do
							{
								((HN_TreeNode)nodes[childIndex]).RemoveNode(this);
								childIndex--;
							}
							while (childIndex >= 0);
						}
						ArrayList aNodeRankList = new ArrayList();
						rankNode = null;
						VELRANEX_pt_type iDataTypeObjectComboIndex = m_iDataTypeObjectComboIndex;
						// The rebuild uses the current data type selection, so the refreshed group
						// shows the same filter as the rest of the tree.
						BuildGroupInSubNode(aCurrentGroup.Code, iDataTypeObjectComboIndex, node, aIgnoreUserGroup: false, ref rankNode, aNodeRankList, bCleanTree: false, "", null, -1, true);
						aNodeRankList.Clear();
						node.Expand();
					}
					else if (node.Nodes.Count > 0)
					{
						HN_Group pDataNotInAnyGroup = m_pDataNotInAnyGroup;
						if (node.ItemData != pDataNotInAnyGroup)
						{
							RefreshGroupNode(node.Nodes, aCurrentGroup, aNodeNotBeRefreshed);
						}
					}
				}
				index--;
			}
			while (index >= 0);
		}
		// The selection is restored with events off, because the rebuild can move it; the caller's
		// flag is put back only afterwards.
		m_bEventOnCurrentObject = false;
		TreeViewGroup.SelectedNode = selectedNode;
		m_bEventOnCurrentObject = bEventOnCurrentObject;
	}

	/// <summary>
	/// Follows a " -&gt; " separated path of codes down from aCurrentNode. Intermediate segments
	/// only go through group nodes, and the last segment must also match aType. When a segment is
	/// missing, the deepest node reached is returned. Example: "G1 -&gt; G2 -&gt; X" descends into
	/// G1, then G2, then returns X if its type matches.
	/// </summary>
	private HN_TreeNode SubRetrieveNode(HN_TreeNode aCurrentNode, string aPath, VELRANEX_pt_type aType)
	{
		HN_TreeNode foundNode = aCurrentNode;
		bool isLastLevel = false;
		string separator = " -> ";
		aPath = aPath.Trim();
		int separatorIndex = aPath.IndexOf(" -> ");
		string currentCode;
		string remainingPath;
		if (separatorIndex >= 0)
		{
			currentCode = aPath.Substring(0, separatorIndex);
			currentCode = currentCode.Trim();
			remainingPath = aPath.Substring(separator.Length + separatorIndex);
			isLastLevel = false;
		}
		else
		{
			currentCode = aPath;
			remainingPath = "";
			isLastLevel = true;
		}
		for (int index = 0; index < aCurrentNode.Nodes.Count; index++)
		{
			HN_TreeNode childNode = (HN_TreeNode)aCurrentNode.Nodes[index];
			HN_EditedObject itemData = childNode.ItemData;
			if (itemData != null && itemData.Code == currentCode)
			{
				if (isLastLevel && itemData.TypeObject == aType)
				{
					foundNode = childNode;
					break;
				}
				if (itemData.TypeObject == VELRANEX_pt_type.E_PT_GROUP)
				{
					foundNode = SubRetrieveNode(childNode, remainingPath, aType);
					break;
				}
			}
		}
		return foundNode;
	}

	/// <summary>
	/// Deletes the object of every selected job item, back to front. Only the first deletion may
	/// ask about resetting spreading, because the shared flag is cleared after it. Selected items
	/// are not descended into; other nodes with children are.
	/// </summary>
	private unsafe void DeleteObjectJobItems(TreeNodeCollection aCurrentCollection, bool* bAskForSpreadingReset)
	{
		int index = aCurrentCollection.Count - 1;
		if (index >= 0)
		{
			do
			{
				HN_TreeNode node = (HN_TreeNode)aCurrentCollection[index];
				if (node.TypeObject == VELRANEX_pt_type.E_PT_JOBITEM && node.Selected)
				{
					DeleteObjectJobItem((HN_Item)node.ItemData, *bAskForSpreadingReset);
					*bAskForSpreadingReset = false;
				}
				else if (node.Nodes.Count > 0)
				{
					DeleteObjectJobItems(node.Nodes, bAskForSpreadingReset);
				}
				index--;
			}
			while (index >= 0);
		}
	}

	/// <summary>
	/// Removes anObject's link from parentGroup. The copy/cut state is reset first, and the group
	/// is closed on both the failure path and the success path.
	/// </summary>
	private void ExtractsObjectFromParentGroup(HN_EditedObject anObject, HN_Group parentGroup)
	{
		CopyCut.Reset();
		if (parentGroup.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.E_DB_ACCESS_WRITE)
		{
			parentGroup.CloseVELRANEXObject();
			return;
		}
		parentGroup.ReadPropertyFromVELRANEXObject();
		parentGroup.Extract(anObject);
		parentGroup.InternalSave();
		parentGroup.CloseVELRANEXObject();
	}

	/// <summary>
	/// Searches sGroupCode and its subgroups, depth first, for a link to the order and deletes the
	/// first one found in each group scanned. sGroupParent receives the code of the group where the
	/// link was removed. A match in a subgroup does not stop the scan of this group's other
	/// children.
	/// </summary>
	private void RemoveOrderInGroupParent(HN_EditedObject aOrder, string sGroupCode, ref string sGroupParent)
	{
		using (LockedObjectList lockedObjects = new LockedObjectList())
		{
			HN_Group group = new HN_Group(sGroupCode, "", "", this);
			if (group.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.E_DB_ACCESS_WRITE)
			{
				return;
			}
			// Objects locked here are tracked in lockedObjects so they can be unlocked together
			// through UnlockDB when nothing is removed at this level.
			LockForCopy(lockedObjects, group);
			group.ReadPropertyFromVELRANEXObject();
			group.reset();
			bool removed = false;
			while (group.Next())
			{
				string childId = group.GetChildId();
				group.GetChild_Pt_Type();
				if (VELRANEX_pt_type.E_PT_ORDER == group.GetChild_Pt_Type() && aOrder.Code == childId)
				{
					group.DeleteLinkInGroup(aOrder.Code, VELRANEX_pt_type.E_PT_ORDER);
					group.InternalSave();
					group.Close();
					sGroupParent = sGroupCode;
					removed = true;
					break;
				}
				if (VELRANEX_pt_type.E_PT_GROUP == group.GetChild_Pt_Type())
				{
					RemoveOrderInGroupParent(aOrder, childId, ref sGroupParent);
				}
			}
			if (!removed)
			{
				group.Close();
				Velranex.Module1.UnlockDB(lockedObjects);
			}
		}
	}
}
