/*
 * Moves permanent data into the recycle bin group, deletes it permanently from every group and
 * from the database, and tells whether a tree node lies under the bin. It also holds the manager's
 * properties, most of which forward to the main dialog or wrap a field. The bin and delete paths
 * share one walk: open a group read-write, read its properties, act on its own items, then recurse
 * into child groups found in m_pCurrentGroupList, and close it. Child entries whose pointer type
 * equals m_iDataTypeObjectComboIndex are skipped, so only subgroups are descended.
 * SendToRecycleBinFromRoot and DeleteSelectedPD are the entry points that gather the UI selection,
 * confirm with the user and start these walks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Velranex;
public partial class HN_Manager : HN_Object
{
    #region Private Methods

    /// <summary>
    /// Pairs an object with a flag that records whether it has already been seen in one group. It
    /// is a class, so setting found on an item taken from the list updates the list's own entry.
    /// </summary>
    private class Findable
    {
        public HN_EditedObject @object;
        public bool found;
    }
    /// <summary>
    /// Walks the group tree depth first from parentGroup. An object is moved into MultiLink at its
    /// second group. For example, X in groups A, B and C is marked found in A, added and removed in
    /// B, and never looked at in C, so it is added once. Objects seen in a single group stay in
    /// objectsToFind with found set.
    /// </summary>
    private void IdentifyMultiLinksRecursive(ref List<Findable> objectsToFind, ref List<HN_EditedObject> MultiLink, HN_Group parentGroup)
    {
        // Only groups that open read-write are inspected or descended. A group that fails to open
        // is still closed, and its subtree is skipped.
        if (parentGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
        {
            parentGroup.ReadPropertyFromVELRANEXObject();
            // Iterates backwards so RemoveAt does not shift the entries that are still to be
            // visited.
            for (int i = objectsToFind.Count - 1; i >= 0; --i)
            {
                Findable f = objectsToFind[i];
                if (parentGroup.Contains(f.@object))
                {
                    if (f.found)
                    {
                        MultiLink.Add(f.@object);
                        objectsToFind.RemoveAt(i);
                    }
                    else
                    {
                        f.found = true;
                    }
                }
            }
            // Rewinds the group's child cursor. Next must return true once before GetChildId is
            // read, hence the do/while guarded by a first Next.
            parentGroup.reset();
            if (parentGroup.Next())
            {
                do
                {
                    string ss = parentGroup.GetChildId();
                    // Entries of the current data type are data items, not subgroups, so only the
                    // others are looked up as groups.
                    if (m_iDataTypeObjectComboIndex != parentGroup.GetChild_Pt_Type())
                    {
                        HN_Group child = m_pCurrentGroupList.Search(ss);
                        // The recycle bin is never searched, so references already in the bin do
                        // not count as links.
                        if (child != null && child != m_pRecycleBinGroup)
                        {
                            IdentifyMultiLinksRecursive(ref objectsToFind, ref MultiLink, child);
                        }
                    }
                } while (parentGroup.Next());
            }
            // The parent stays open while its whole subtree is walked, and it is closed only
            // afterwards.
            parentGroup.CloseVELRANEXObject();
        }
        else
        {
            parentGroup.CloseVELRANEXObject();
        }
    }
    /// <summary>
    /// Takes the clipboard lock and locks the recycle bin for copying, then opens the bin once for
    /// the whole walk. Every extracted reference is appended to it, and it is saved once at the
    /// end.
    /// </summary>
    private unsafe void SendAllReferencesToBin(ref List<HN_EditedObject> objectsToDelete, ref List<HN_EditedObject> objectsToDeleteMultiLink)
    {
        using (ClipBoardLock l = new ClipBoardLock())
        {
            // Nothing is moved unless both the copy lock and the bin's own open succeed.
            if (LockForCopy(l, m_pRecycleBinGroup) == E_DB_ACCESS.DB_READ_WRITE)
            {
                if (m_pRecycleBinGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
                {
                    m_pRecycleBinGroup.ReadPropertyFromVELRANEXObject();
                    // Algorithm begins from UserGroup for "user" configurations and from RootGroup for all others
                    if (Module1.IsClosedSystem(m_TheUserConfiguration))
                    {
                        HN_Group parentGroup = m_pUserGroup;
                        SendAllReferencesToBinRecursive(ref objectsToDelete, ref objectsToDeleteMultiLink, parentGroup);
                    }
                    else
                    {
                        HN_Group parentGroup = m_pRootGroup;
                        SendAllReferencesToBinRecursive(ref objectsToDelete, ref objectsToDeleteMultiLink, parentGroup);
                    }
                    // Saving the bin after the walk keeps every Append done by the recursion in
                    // one write.
                    m_pRecycleBinGroup.InternalSave();
                    m_pRecycleBinGroup.CloseVELRANEXObject();
                }
            }
            // The database is unlocked whether or not the lock above succeeded, and this runs
            // before the ClipBoardLock is disposed.
            Velranex.Module1.UnlockDB(l);
        }
    }

    /// <summary>
    /// Pre-order walk that extracts references from parentGroup and appends each one to the recycle
    /// bin together with the group it came from. The two lists differ in how often an object is
    /// taken. An object in objectsToDelete is moved from the first group where Extract succeeds,
    /// then dropped from the list. An object in objectsToDeleteMultiLink is moved from every group
    /// holding it. For example, Y in groups A and B gets Append(Y, A) and Append(Y, B).
    /// </summary>
    private void SendAllReferencesToBinRecursive(ref List<HN_EditedObject> objectsToDelete, ref List<HN_EditedObject> objectsToDeleteMultiLink, HN_Group parentGroup)
    {
        if (parentGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
        {
            parentGroup.ReadPropertyFromVELRANEXObject();
            bool modify = false;
            // Backwards iteration keeps RemoveAt from skipping entries.
            for (int i = objectsToDelete.Count - 1; i >= 0; --i)
            {
                HN_EditedObject o = objectsToDelete[i];
                if (parentGroup.Extract(o))
                {
                    // The source group is passed with the object, so the bin keeps where each
                    // reference was taken from.
                    m_pRecycleBinGroup.Append(o, parentGroup);
                    objectsToDelete.RemoveAt(i);
                    modify = true;
                }
            }
            // This list is never shrunk, so its objects keep being extracted from every group
            // visited below.
            foreach (HN_EditedObject o in objectsToDeleteMultiLink)
            {
                if (parentGroup.Extract(o))
                {
                    m_pRecycleBinGroup.Append(o, parentGroup);
                    modify = true;
                }
            }
            parentGroup.reset();
            if (parentGroup.Next())
            {
                do
                {
                    string ss = parentGroup.GetChildId();
                    if (m_iDataTypeObjectComboIndex != parentGroup.GetChild_Pt_Type())
                    {
                        HN_Group child = m_pCurrentGroupList.Search(ss);
                        if (child != null && child != m_pRecycleBinGroup)
                        {
                            SendAllReferencesToBinRecursive(ref objectsToDelete, ref objectsToDeleteMultiLink, child);
                        }
                    }
                } while (parentGroup.Next());
            }
            // A group is saved only when something was extracted from it, so untouched groups are
            // not rewritten.
            if (modify)
            {
                parentGroup.InternalSave();
            }
            parentGroup.CloseVELRANEXObject();
        }
        else
        {
            parentGroup.CloseVELRANEXObject();
        }
    }

    /// <summary>
    /// Recursively compares the code of each ancestor of node, not node itself, with parentId. It
    /// returns false on reaching a root. Every ancestor must be an HN_TreeNode, and node must not
    /// be null.
    /// </summary>
    private bool CheckIfTreeNodeHasParent(string parentId, TreeNode node)
    {
        if (node.Parent == null) return false;

        if (((HN_TreeNode)node.Parent).ItemData.IdCodeP().Code == parentId)
            return true;

        return CheckIfTreeNodeHasParent(parentId, node.Parent);
    }

    /// <summary>
    /// Only acts when the edited object is a drawing. The selected tree node decides which
    /// classification is passed. A node under the title-block classification wins over one under
    /// the frame classification, and a node under neither changes nothing.
    /// </summary>
    private void EnableDisableTitleBlocksOnGrid(bool showMessage)
    {
        HN_Drawing rCurrentEditedObjectAsDrawing = m_rCurrentEditedObject as HN_Drawing;

        if (rCurrentEditedObjectAsDrawing != null)
        {
            string tbClassificationID;
            string tbFrameClassificationID;

            tbClassificationID = "K/TitleBlocks";
            tbFrameClassificationID = "K/TitleBlockFrames";

            // The selected node must be set, because the ancestor check dereferences it.
            if (CheckIfTreeNodeHasParent(tbClassificationID, this.TreeViewGroup.SelectedNode))
                rCurrentEditedObjectAsDrawing.EnableDisableTitleBlocksOnGrid(tbClassificationID, showMessage);
            else if (CheckIfTreeNodeHasParent(tbFrameClassificationID, this.TreeViewGroup.SelectedNode))
                rCurrentEditedObjectAsDrawing.EnableDisableTitleBlocksOnGrid(tbFrameClassificationID, showMessage);
        }
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Sends the rows selected in the root list to the recycle bin after letting IdentifyMultiLinks
    /// split them into lists. When the third list is not empty, the user must confirm. Cancelling
    /// returns before anything is touched.
    /// </summary>
    public void SendToRecycleBinFromRoot()
    {
        List<HN_EditedObject> objectsToDelete = new List<HN_EditedObject>();
        // Each selected row carries its edited object in cell 0.
        foreach (DataGridViewRow aRow in this.m_pEmbededListRoot.GetListView().SelectedRows)
        {
            HN_EditedObject o = (HN_EditedObject)aRow.Cells[0].Value;
            objectsToDelete.Add(o);
        }
        List<HN_EditedObject> objectsToDeleteMultiLink = new List<HN_EditedObject>();
        List<HN_EditedObject> notMultiLinkObjects = new List<HN_EditedObject>();
        IdentifyMultiLinks(ref objectsToDelete, ref objectsToDeleteMultiLink, ref notMultiLinkObjects);
        if (notMultiLinkObjects.Count > 0)
        {
            HN_Translation tr = new HN_Translation("HN_MANAGER");
            string caption = tr.TransStatic(131, "__Delete Permanent Data");
            bool proceed = MessageBox.Show(tr.TransStatic(133, "__You are about to delete an element referenced in multiple groups.\nAll references will be sent to the bin.\nDo you want to proceed ?"), caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            if (!proceed) return;
        }
        // The copy/cut state is reset before references are moved, so nothing stays pending on
        // objects that are leaving their groups.
        CopyCut.Reset();
        // The second list fills the once-only parameter and the third fills the every-group
        // parameter of SendAllReferencesToBin.
        SendAllReferencesToBin(ref objectsToDeleteMultiLink, ref notMultiLinkObjects);
    }

    /// <summary>
    /// Permanently deletes the selection. It takes the rows selected in the embedded list if there
    /// are any, else the selected tree node. Selecting any group aborts the whole call silently,
    /// before any prompt.
    /// </summary>
    public void DeleteSelectedPD()
    {
        List<HN_EditedObject> objectsToDelete = new List<HN_EditedObject>();
        if (m_pEmbededForm != null && m_pEmbededForm.GetListView() != null && (m_pEmbededForm.GetListView().SelectedRows.Count > 0))
        {
            // Selection done in the list.
            foreach (DataGridViewRow aRow in this.m_pEmbededForm.GetListView().SelectedRows)
            {
                HN_EditedObject o = (HN_EditedObject)aRow.Cells[0].Value;
                if (o.TypeObject == VELRANEX_pt_type.PT_CAA_GROUP)
                {
                    return;
                }
                objectsToDelete.Add(o);
            }
        }
        else 
        {
            // Without a list selection, the tree's selected node is required and supplies the
            // single object.
            HN_EditedObject o = ((HN_TreeNode)this.TreeViewGroup.SelectedNode).ItemData;
            if (o.TypeObject == VELRANEX_pt_type.PT_CAA_GROUP)
            {
                return;
            }
            objectsToDelete.Add(o);
        }
        DialogResult r;
        using (HN_Translation tr = new HN_Translation("HN_MANAGER"))
        {
            string caption = tr.TransStatic(131, "__Delete Permanent Data");
            r = MessageBox.Show(tr.TransStatic(132, "__The selected permanent data(s) and all its occurences will be permanently deleted."), caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }
        if (r == DialogResult.OK)
        {
            // Events on the current object are switched off while objects are removed and
            // disposed, and switched back on before the dialogs are resynchronised.
            this.m_bEventOnCurrentObject = false;
            // References are extracted from every group under the root first, so no group keeps an
            // entry for data whose database record is about to go.
            DeleteAllReferences(objectsToDelete, m_pRootGroup);
            // The bar is sized from the count before the loop. It advances only for objects found
            // in m_pCurrentList.
            OpenProgressBar(objectsToDelete.Count);
            // Backwards, so RemoveAt leaves unvisited indices unchanged. Objects not in
            // m_pCurrentList are only extracted from groups, not deleted from the database.
            for (int index = m_pCurrentList.Count - 1; index >= 0; --index)
            {
                if (objectsToDelete.Contains(m_pCurrentList[index]))
                {
                    IncrementProgressBar(1);
                    HN_EditedObject o = m_pCurrentList[index];
                    // The database record is deleted before the object is dropped from the list
                    // and disposed.
                    o.DeleteDatabase();
                    m_pCurrentList.RemoveAt(index);
                    objectsToDelete.Remove(o);
                    if (o != null)
                    {
                        ((IDisposable)o).Dispose();
                    }
                }
            }
            CloseProgressBar();
            this.m_bEventOnCurrentObject = true;
            SynchronizeDialogs((HN_TreeNode)this.TreeViewGroup.SelectedNode);
        }
    }

    /// <summary>
    /// Extracts every object of PDToDelete from parentGroup and, recursively, from all its
    /// subgroups. Unlike the recycle-bin walk, it does not skip the bin group, and it saves each
    /// group it opens whether or not Extract found anything.
    /// </summary>
    public void DeleteAllReferences(List<HN_EditedObject> PDToDelete, HN_Group parentGroup)
    {
        if (parentGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
        {
            parentGroup.ReadPropertyFromVELRANEXObject();
            foreach (HN_EditedObject o in PDToDelete)
            {
                parentGroup.Extract(o);
            }
            parentGroup.reset();
            if (parentGroup.Next())
            {
                do
                {
                    string ss = parentGroup.GetChildId();
                    if (m_iDataTypeObjectComboIndex != parentGroup.GetChild_Pt_Type())
                    {
                        HN_Group child = m_pCurrentGroupList.Search(ss);
                        if (child != null)
                        {
                            DeleteAllReferences(PDToDelete, child);
                        }
                    }
                } while (parentGroup.Next());
            }
            parentGroup.InternalSave();
            parentGroup.CloseVELRANEXObject();
        }
        else
        {
            parentGroup.CloseVELRANEXObject();
        }
    }

    /// <summary>
    /// Climbs from the node's parent towards the root until it meets the recycle bin node or a node
    /// with no parent, and reports whether it stopped on the bin. For node→Bin→Root, it returns
    /// true at once. For node→G→Root, it stops at Root and returns false. The node itself is never
    /// compared, and a node with no parent gives false.
    /// </summary>
    public bool IsInRecycleBin(HN_TreeNode aTreeNode)
    {
        if (aTreeNode.Parent != null)
        {
            HN_TreeNode aParent = aTreeNode.Parent;
            // A parent that is already top-level is compared directly, without climbing.
            if (aParent.Parent != null)
            {
                while (aParent.ItemData != m_pRecycleBinGroup)
                {
                    aParent = aParent.Parent;
                    if (aParent.Parent == null)
                    {
                        break;
                    }
                }
            }
            return (aParent.ItemData == m_pRecycleBinGroup);
        }
        return false;
    }

    public bool mDoNotAskForSpreadingReset
    {
        get
        {
            return m_bDoNotAskForSpreadingReset;
        }
        set
        {
            m_bDoNotAskForSpreadingReset = value;
        }
    }

    /// <summary>
    /// Leaves the current object, where cancelling aborts. It then clears the tree selection and
    /// creates new data of the given type under a creation lock. The new node is selected on the
    /// main dialog's thread, and the object is opened for editing only for tabbed non-modal or
    /// pointer edit types.
    /// </summary>
    public void CreateAndEditData(VELRANEX_pt_type type)
    {
        if (ExitCurrentObject(false) == E_EDIT_VALID.EDIT_CANCEL)
        {
            return;
        }
        UnselectNodesSelection(this.TreeViewGroup.Nodes);
        using (CreationLock l = new CreationLock())
        {
            // Creation mode is set before CreatePermanentData, so that call runs in create mode.
            m_eObjectCreationMode = E_OBJECT_CREATION_MODE.CREATE_MODE;
            HN_TreeNode node = CreatePermanentData(type, false, l, "");
            if (node == null)
            {
                return;
            }
            // Marks the edited object as new only for the two edit types that are edited right
            // after selection.
            CurrentEditedObjectIsNew = (((Dlg_WF_Main)m_rDlgMain).PermanentData.TypeEditByID(type) == E_TYPE_EDIT.TYPE_TABBED_NOT_MODAL || ((Dlg_WF_Main)m_rDlgMain).PermanentData.TypeEditByID(type) == E_TYPE_EDIT.TYPE_POINTER);
            SelectMainTreeNode SI = new SelectMainTreeNode(SelectNode);
            object[] o = new object[] { node };
            // Control.Invoke runs SelectNode synchronously on the thread owning the main dialog,
            // so the node is selected before editing starts below.
            m_rDlgMain.Invoke(SI, o);
            if (((Dlg_WF_Main)m_rDlgMain).PermanentData.TypeEditByID(type) == E_TYPE_EDIT.TYPE_TABBED_NOT_MODAL || ((Dlg_WF_Main)m_rDlgMain).PermanentData.TypeEditByID(type) == E_TYPE_EDIT.TYPE_POINTER)
            {
                EditCurrentObject();
            }
        }
    }

    /// <summary>
    /// Rebuilds the tree children of a group node in sorted order. Null or non-group nodes are
    /// ignored. Existing child nodes are detached from the last to the first and disposed, the
    /// underlying group's elements are sorted, and FillNode repopulates the node from the sorted
    /// group.
    /// </summary>
    public void SortGroupById(HN_TreeNode node)
    {
        if (node != null && node.TypeObject == VELRANEX_pt_type.PT_CAA_GROUP)
        {
            if (node.Nodes.Count > 0)
            {
                do
                {
                    HN_TreeNode child = (HN_TreeNode)node.Nodes[node.Nodes.Count - 1];
                    child.Remove();
                    if (child != null)
                    {
                        ((IDisposable)child).Dispose();
                    }
                } while (node.Nodes.Count > 0);
            }
            node.Nodes.Clear();
            ((HN_Group)node.ItemData).SortGroupElements();
            FillNode(node);
        }
    }

    #endregion Public Methods

    #region Properties

    public bool EditingMainGroup
    {
        get
        {
            return m_bEditingMainGroup;
        }
        set
        {
            m_bEditingMainGroup = value;
        }
    }

    public string LastJob
    {
        get
        {
            return m_sLastJob;
        }
        set
        {
            m_sLastJob = value;
        }
    }

    public E_OBJECT_CREATION_MODE ObjectCreationMode
    {
        get
        {
            return m_eObjectCreationMode;
        }
        set
        {
            m_eObjectCreationMode = value;
        }
    }

    /// <summary>
    /// Always true, whatever the state of the manager.
    /// </summary>
    public bool AllowedToEdit
    {
        get
        {
            return true;
        }
    }

    public bool AllowedOnList
    {
        get
        {
            return m_bAllowedOnList;
        }
    }

    public bool AllowedOnNode
    {
        get
        {
            return m_bAllowedOnNode;
        }
    }

    public bool AllowedOnParentNode
    {
        get
        {
            return m_bAllowedOnParentNode;
        }
    }

    public bool AllowedOnObject
    {
        get
        {
            return m_bAllowedOnObject;
        }
    }

    /// <summary>
    /// Asks the permanent-data settings about the data type currently chosen in the combo.
    /// </summary>
    public bool UseFlatTreeView
    {
        get
        {
            VELRANEX_pt_type theKey = m_iDataTypeObjectComboIndex;
            return ((Dlg_WF_Main)m_rDlgMain).PermanentData.UseFlatTreeView(theKey);
        }
    }

    /// <summary>
    /// This and the other image-list, panel and label properties read from the main dialog cast to
    /// Dlg_WF_Main, so DlgMain must be set before they are used.
    /// </summary>
    public ImageList PointerIconList22x20
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PointerIconList22x20;
        }
    }

    public ImageListGetter IconList22x20
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).IconList22x20;
        }
    }

    public ImageList PointerPermanentDataIconList
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PointerPermanentDataIconList;
        }
    }

    public ImageListGetter PermanentDataIconList
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PermanentDataIconList;
        }
    }

    public ImageListGetter IconList16x16
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).IconList16x16;
        }
    }

    public ImageListGetter IconList30x28
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).IconList30x28;
        }
    }

    public ImageListGetter IconList20x20
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).IconList20x20;
        }
    }

    public bool JobItemDescriptionFirst
    {
        get
        {
            return this.m_bJobItemDescriptionFirst;
        }
        set
        {
            this.m_bJobItemDescriptionFirst = value;
        }
    }

    public bool EditFromMainList
    {
        get
        {
            return this.m_bEditFromMainList;
        }
        set
        {
            this.m_bEditFromMainList = value;
        }
    }

    /// <summary>
    /// Tree edit mode always allows multi-selection. Otherwise materials always allow it, and
    /// sections allow it only outside the tree show mode. For example, sections in tree show mode
    /// outside edit mode give false, as does every other type.
    /// </summary>
    public bool MultiSelectionEnabled
    {
        get
        {
            if (m_eTreeViewMode == E_TREE_VIEW_MODE.TREE_EDIT_MODE)
            {
                return true;
            }
            switch (m_iDataTypeObjectComboIndex)
            {
                case VELRANEX_pt_type.PT_CAA_MATERIAL:
                    {
                        return true;
                    }
                case VELRANEX_pt_type.PT_CAA_SECTION:
                    {
                        if( m_eShowModeType != E_SHOW_MODE_TYPE.SHOW_MODE_TREE)
                        {
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }
    }
    public HN_Group UserGroup
    {
        get
        {
            return m_pUserGroup;
        }
    }
    public HN_Job CurrentEditedJob
    {
        get
        {
            return m_rCurrentEditedJob;
        }
        set
        {
            m_rCurrentEditedJob = value;
        }
    }
    public E_SHOW_MODE_TYPE ShowModeType
    {
        get
        {
            return m_eShowModeType;
        }
        set
        {
            m_eShowModeType = value;
        }
    }
    public E_TREE_VIEW_MODE TreeViewMode
    {
        get
        {
            return m_eTreeViewMode;
        }
        set
        {
            m_eTreeViewMode = value;
            // Only list, tree-edit and auto-save modes touch the auto-save menu item, and each of
            // them unchecks it. Auto-save mode alone shows and enables it.
            switch (value)
            {
                case E_TREE_VIEW_MODE.LIST_MODE:
                case E_TREE_VIEW_MODE.TREE_EDIT_MODE:
                {
                    (((Dlg_WF_Main)m_rDlgMain)).MenuItemEditAutoSaveMode.Visible = false;
                    (((Dlg_WF_Main)m_rDlgMain)).MenuItemEditAutoSaveMode.Checked = false;
                    break;
                }
                case E_TREE_VIEW_MODE.AUTO_SAVE_MODE:
                {
                    (((Dlg_WF_Main)m_rDlgMain)).MenuItemEditAutoSaveMode.Visible = true;
                    (((Dlg_WF_Main)m_rDlgMain)).MenuItemEditAutoSaveMode.Enabled = true;
                    (((Dlg_WF_Main)m_rDlgMain)).MenuItemEditAutoSaveMode.Checked = false;
                    break;
                }
            }
        }
    }
    public VELRANEX_pt_type DataTypeObjectComboIndex
    {
        get
        {
            return m_iDataTypeObjectComboIndex;
        }
        set
        {
            m_iDataTypeObjectComboIndex = value;
        }
    }
    public E_SHOW_MODE_TYPE SaveShowModeType
    {
        set
        {
            m_eSaveShowModeType = value;
        }
        get
        {
            return m_eSaveShowModeType;
        }
    }
    public HN_EditedObject CurrentEditedObject
    {
        get
        {
            return m_rCurrentEditedObject;
        }
        set
        {
            m_rCurrentEditedObject = value;
        }
    }
    public HN_EditedObject LastEditedObject
    {
        get
        {
            return m_rLastEditedObject;
        }
        set
        {
            m_rLastEditedObject = value;
        }
    }
    public bool DisplayingRootList
    {
        get
        {
            return m_pDisplayingRootList;
        }
    }

    /// <summary>
    /// Replacing the root list disposes the previous one if it is disposable. Assigning the same
    /// instance again does nothing.
    /// </summary>
    public IDlg_WU_ManagedAncestor EmbededListRoot
    {
        get
        {
            return m_pEmbededListRoot;
        }
        set
        {
            if (m_pEmbededListRoot != value)
            {
                IDlg_WU_ManagedAncestor oldEmbededForm = m_pEmbededListRoot;
                if (oldEmbededForm != null)
                {
                    IDisposable dispModel = oldEmbededForm as IDisposable;
                    if (dispModel != null)
                    {
                        dispModel.Dispose();
                    }
                    m_pEmbededListRoot = null;
                }
                m_pEmbededListRoot = value;
            }
        }
    }

    /// <summary>
    /// A new non-null form is inserted into its panel when assigned. The previous form is not
    /// disposed here.
    /// </summary>
    public IDlg_WU_ManagedAncestor EmbededForm
    {
        get
        {
            return m_pEmbededForm;
        }
        set
        {
            if (m_pEmbededForm != value)
            {
                m_pEmbededForm = value;
                if (value != null)
                {
                    value.InsertFormInPanel();
                }
            }
        }
    }
    public HN_List CurrentList
    {
        get
        {
            return m_pCurrentList;
        }
    }
    public HN_GroupList CurrentGroupList
    {
        get
        {
            return m_pCurrentGroupList;
        }
    }
    public HN_Group RootGroup
    {
        get
        {
            return m_pRootGroup;
        }
    }
    public HN_Group RecycleBinGroup
    {
        get
        {
            return m_pRecycleBinGroup;
        }
    }
    public HN_Group DataNotInAnyGroup
    {
        get
        {
            return m_pDataNotInAnyGroup;
        }
    }
    public bool EventOnParentListNode
    {
        get
        {
            return m_bEventOnParentListNode;
        }
        set
        {
            m_bEventOnParentListNode = value;
        }
    }
    public bool EventOnCurrentObject
    {
        get
        {
            return m_bEventOnCurrentObject;
        }
        set
        {
            m_bEventOnCurrentObject = value;
        }
    }
    public Label LInformation
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).LInformation;
        }
    }
    public Panel PanelEditListContainer
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PanelEditListContainer;
        }
    }
    public Panel PanelTreeView
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PanelTreeView;
        }
    }
    public SplitContainer SplitContainerGeneral
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).SplitContainerGeneral;
        }
    }
    public HN_PermanentDataListItem PermanentData
    {
        get
        {
            return ((Dlg_WF_Main)m_rDlgMain).PermanentData;
        }
    }
    /// <summary>
    /// Built on first access and reused afterwards, as are CopyCut, PositionNode and Translation
    /// below.
    /// </summary>
    public HN_PermanentDataListItem AllPermanentDataList
    {
        get
        {
            if (m_allPermanentDataList == null)
            {
                m_allPermanentDataList = new HN_PermanentDataListItem(false, true);
            }
            return m_allPermanentDataList;
        }
    }

    public Form DlgMain
    {
        get
        {
            return (Dlg_WF_Main)m_rDlgMain;
        }
        set
        {
            m_rDlgMain = value;
        }
    }
    /// <summary>
    /// When the data-not-in-any-group group exists, its first tree node is returned instead of the
    /// main dialog's node.
    /// </summary>
    public HN_TreeNode NodeDataIntegrator
    {
        get
        {
            if (m_pDataNotInAnyGroup != null)
            {
                return m_pDataNotInAnyGroup.TreeNodeList[0];
            }
            return ((Dlg_WF_Main)m_rDlgMain).NodeDataIntegrator;
        }
    }
    /// <summary>
    /// Returns null when no main dialog is set, whereas the other forwarders cast and dereference
    /// it directly.
    /// </summary>
    public TreeView TreeViewGroup
    {
        get
        {
            Form oForm = m_rDlgMain;
            if (oForm != null)
            {
                return ((Dlg_WF_Main)oForm).TreeViewGroup;
            }
            return null;
        }
    }
    public HN_CopyCut CopyCut
    {
        get
        {
            if (m_pCopyCut == null)
            {
                m_pCopyCut = new HN_CopyCut(this);
            }
            return m_pCopyCut;
        }
    }
    public HNC.HN_PositionNode PositionNode
    {
        get
        {
            if (m_PositionNode == null)
            {
                m_PositionNode = new HNC.HN_PositionNode();
            }
            return m_PositionNode;
        }
    }
    public HN_Translation Translation
    {
        get
        {
            if (m_pTranslation == null)
            {
                m_pTranslation = new HN_Translation("HN_MANAGER");
            }
            return m_pTranslation;
        }
    }
    public bool IsEmbededFormDataValidated
    {
        get
        {
            return m_bIsEmbededFormDataValidated;
        }
        set
        {
            m_bIsEmbededFormDataValidated = value;
        }
    }
    public string MainGroupName
    {
        get
        {
            return PermanentData.MainGroupName(m_iDataTypeObjectComboIndex);
        }
    }

    public ClipBoard ClipBoard
    {
        get 
        {
            return m_clipBoard;
        }
    }
    public int CurrentTabIndexPieceArticleDialog
    {
        get
        {
            return m_iCurrentTabIndexPieceArticleDialog;
        }
        set
        {
            m_iCurrentTabIndexPieceArticleDialog = value;
        }
    }
    public HN_Role UserRole
    {
        get
        {
            return m_pRole;
        }
        set
        {
            m_pRole = value;
        }
    }

    #endregion Properties

    /// <summary>
    /// The managed path releases managed resources, then runs the base disposal, then disposes the
    /// clipboard. The nested finally blocks make each step run even if an earlier one throws. The
    /// finaliser path releases only unmanaged resources and never touches the clipboard.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                ReleaseManagedResources();
            }
            finally
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    ((IDisposable)m_clipBoard).Dispose();
                }
            }
            // Returning here keeps the disposing call from also running the finaliser branch
            // below.
            return;
        }
        try
        {
            ReleaseUnmanagedResources();
        }
        finally
        {
            base.Dispose(false);
        }
    }
}
