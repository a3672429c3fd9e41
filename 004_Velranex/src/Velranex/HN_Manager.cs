/*
 * Part of HN_Manager that handles lock state, labels and the recycle bin of the group tree. It
 * moves links into and out of the bin, empties it, and finds objects that can no longer be reached
 * from the root group. Objects live in two flat lists: m_pCurrentList for data items and
 * m_pCurrentGroupList for groups. A group's children are read as ids through
 * reset/Next/GetChildId, and comparing the child type with m_iDataTypeObjectComboIndex decides
 * which list to search. Orphan detection sets Deleted on every object, walks the tree from
 * m_pRootGroup clearing the flag on what it reaches, and treats whatever stays flagged as
 * orphaned, so Deleted is shared scratch state for GetOrphans, GetOrpansFromSet and
 * RestoreOrphans. Recursive walks keep the current chain of groups in a GroupPath and skip any
 * group already on it, which stops them on cycles.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Xml.XPath;
using System.Windows.Threading;

using Velranex;
using OldSceneGraph;
using Presentation.Winforms;
using Presentation.Winforms.Utils;
using SceneGraph;

    /// <remarks>
    /// Classe utilisé pour controller la boite de dialogue principale du "Balance sheet/construction"
    /// (nom d'origine : HYN_Manager)
    /// </remarks>
    public partial class HN_Manager : HN_Object
    {
        /// <summary>
        /// Either makes the selected tree node's object the current edited object and unlocks it,
        /// or, when onlyUpdateLists is true, only refreshes the labels of the object that is
        /// already current. In both cases the main dialog's popup menu is rechecked for the
        /// selected node afterwards.
        /// </summary>
        public unsafe void UnlockCurrentObject([MarshalAs(UnmanagedType.U1)]bool onlyUpdateLists)
        {
            if (!onlyUpdateLists)
            {
                // When onlyUpdateLists is false a tree node must be selected, because its ItemData
                // is read without a null check.
                HN_TreeNode currentNode = (HN_TreeNode)this.TreeViewGroup.SelectedNode;

                HN_EditedObject aPEO = currentNode.ItemData;
                // The current object is replaced even when it turns out not to need unlocking, so
                // later calls with onlyUpdateLists set act on this node's object.
                m_rCurrentEditedObject = aPEO;

                // UnlockObject and the label refresh run only when Module1.kcq applied to the
                // object's lock data gives a nonzero byte; otherwise nothing changes on screen.
                if (Module1.kcq(aPEO.GetLockData()) != (byte)0)
                {
                    m_rCurrentEditedObject.UnlockObject();

                    RefreshLabel(m_rCurrentEditedObject);
                }
            }
            else
            {
                RefreshLabel(m_rCurrentEditedObject);
            }

            ((Dlg_WF_Main)m_rDlgMain).CheckPopUpMenu((HN_TreeNode)(TreeViewGroup.SelectedNode), true);
        }

        /// <summary>
        /// Returns true as soon as one selected row's object gives a nonzero Module1.kcq result on
        /// its lock data. Returns false when nothing is selected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SelectedRowsLocked()
        {
            
                // Column 0 of each embedded list row holds the HN_EditedObject itself, so the cell
                // value is cast back to that type.
                foreach (DataGridViewRow row in m_pEmbededListRoot.GetListView().SelectedRows)
                {
                    if (Module1.kcq(((HN_EditedObject)row.Cells[0].Value).GetLockData()) != (byte)0)
                    {
                        return true;
                    }
                }
            
            return false;
        }

        /// <summary>
        /// Mirror of SelectedRowsLocked: true as soon as one selected row gives a zero Module1.kcq
        /// result. With a mixed selection both methods return true; with an empty selection both
        /// return false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SelectedRowsUnlocked()
        {
            
                foreach (DataGridViewRow row in m_pEmbededListRoot.GetListView().SelectedRows)
                {
                    if (Module1.kcq(((HN_EditedObject)row.Cells[0].Value).GetLockData()) == (byte)0)
                    {
                        return true;
                    }
                }
            
            return false;
        }

        /// <summary>
        /// Does nothing when there is no current job. The pricing label is reset even when m_bDoNotAskForSpreadingReset is
        /// set, but the rest is not done.
        /// </summary>
        public unsafe void RemoveSpreadAndEnforcementOnJob()
        {
            HN_Job rCurrentEditedJob = m_rCurrentEditedJob;

            if (rCurrentEditedJob != null)
            {
                HN_Job pJob = rCurrentEditedJob;

                // The job's pricing label is reset before the m_bDoNotAskForSpreadingReset check,
                // so it happens in every mode.
                if (pJob.GetJob() != null)
                {
                    ResetJobPricingLabelForList(pJob.GetJob());
                }

                if (!m_bDoNotAskForSpreadingReset)
                {
                    // Spreading data is only considered when at least one job item has a quantity
                    // above zero.
                    if (pJob.CheckJobItemQuantityGreaterThanZero())
                    {
                        // The enforcement properties are read back from the stored objects before
                        // UseSpreadingAndEnforcement is asked, so the test sees the stored state
                        // rather than stale in-memory values.
                        pJob.ReadEnforcementPropertyFromVELRANEXObjectForAllJob();

                        // The warning and the reset happen only in per-job tree mode; in other
                        // modes the enforcement data is read but left untouched.
                        if (pJob.UseSpreadingAndEnforcement() && m_eTreeViewMode == E_TREE_VIEW_MODE.E_PerJobMode)
                        {
                            MessageBox.Show(Translation.TransStatic(44, "__Because the structure of the job has been changed, the spreading and enforcement data will be removed."), Translation.TransStatic(45, "__spreading and enforcement"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            // Resetting only changes memory; the following write pushes the
                            // cleared values back to every job object so the removal persists.
                            pJob.ResetAllSpreadingEnforcement();

                            pJob.WriteEnforcementPropertyToVELRANEXObjectForAll();
                        }
                    }
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool AutoSaveMode()
        {
            // True only in job tree mode and only when the main dialog also reports auto-save as
            // on.
            return m_eTreeViewMode == E_TREE_VIEW_MODE.E_JobMode && ((Dlg_WF_Main)m_rDlgMain).AutoSaveMode() == true;

        }

        public void IfcExportJobItem(HN_Item item, 
            [MarshalAs(UnmanagedType.U1)]bool highDetail,
            [MarshalAs(UnmanagedType.U1)]bool onlyShowSettings)
        {
            // Convenience overload that passes null as the fourth argument of the full
            // IfcExportJobItem.
            this.IfcExportJobItem(item, highDetail, onlyShowSettings, null);
        }

        /// <summary>
        /// Brings every visible representation of one object up to date: its embedded list row
        /// (when the list exists) and each tree node that shows it, since one object can appear
        /// under several groups.
        /// </summary>
        public void RefreshLabel(HN_EditedObject aSelectedObject)
        {
            if (m_pEmbededListRoot != null)
            {
                m_pEmbededListRoot.RefreshList(aSelectedObject);
            }

            int i = 0;
            if (0 < aSelectedObject.TreeNodeList.Count)
            {
                do
                {
                    aSelectedObject.TreeNodeList[i].Text = aSelectedObject.NodeText();
                    aSelectedObject.TreeNodeList[i].ImageIndex = aSelectedObject.GetImageIndexWithLockCheck();
                    // The selected image is set equal to the normal image so the icon, including
                    // its lock state, does not change when the node is clicked.
                    aSelectedObject.TreeNodeList[i].SelectedImageIndex = aSelectedObject.TreeNodeList[i].ImageIndex;
                    ++i;
                } while (i < aSelectedObject.TreeNodeList.Count);
            }       
        }

        /// <summary>
        /// Looks up the recycle bin group by its code and caches it, e.g. with m_sMainGroupName
        /// "Parts" the key is "K/PartsRecycleBin". Search's result is stored as-is, so the field
        /// becomes whatever Search returns when the code is not found.
        /// </summary>
        public void UpdateRecycleBinGroup()
        {     
            string tempPrefix = @"K/" + m_sMainGroupName + @"RecycleBin";
            HN_Group p = m_pCurrentGroupList.Search(tempPrefix);
            m_pRecycleBinGroup = p;
        }

        /// <summary>
        /// Same lookup pattern for the group of data not in any group, e.g. "SYS/Parts" for main
        /// group "Parts"; the result is cached in m_pDataNotInAnyGroup.
        /// </summary>
        public void UpdateDataNotInAnyGroup()
        {  
            string tempPrefix = @"SYS/" + m_sMainGroupName;
            HN_Group p = m_pCurrentGroupList.Search(tempPrefix);
            m_pDataNotInAnyGroup = p;
        }

        public void EmptyRecycleBin()
        {
            using (GroupPath list = new GroupPath())
            {
                // Any dialog answer other than No empties the whole recycle bin group cached by
                // UpdateRecycleBinGroup.
                if (MessageBox.Show(Translation.TransStatic(11, @"__Are you sure to remove these links from the recycle bin?"), Translation.TransStatic(12, @"__Remove links"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
                {
                    EmptyRecycleBinGroup(m_pRecycleBinGroup, list);
                }
            }
        }

        /// <summary>
        /// Extracts every resolvable child from aGroup, saves the group once, then deletes from the
        /// database only those extracted objects that are no longer reachable from the root group.
        /// An object that is still linked elsewhere in the tree only loses its bin link.
        /// </summary>
        public void EmptyRecycleBinGroup(HN_Group aGroup, GroupPath list)
        {
            HN_EditedObject pObject;
            // Passing true opens the group for writing; if opening fails nothing is extracted and
            // nothing is deleted.
            if (aGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.E_DB_ACCESS_OK)
            {
                HashSet<HN_EditedObject> objects = new HashSet<HN_EditedObject>();
                bool save = false;
                aGroup.ReadPropertyFromVELRANEXObject();
                aGroup.reset();
                if (aGroup.Next())
                {
                    string stid;
                    do
                    {
                        stid = aGroup.GetChildId();
                        
                        // The child type decides the lookup: a match with
                        // m_iDataTypeObjectComboIndex means a data item in m_pCurrentList,
                        // anything else is searched among the groups.
                        if (m_iDataTypeObjectComboIndex == aGroup.GetChild_Pt_Type())
                        {
                            pObject = m_pCurrentList.Search(stid);
                        }
                        else
                        {
                            pObject = m_pCurrentGroupList.Search(stid);
                        }

                        if (pObject != null)
                        {
                            // Extract changes the group's child sequence, so reset restarts the
                            // walk from the first child. The loop ends when a full pass finds no
                            // remaining resolvable child. Ids that resolve to null stay in the
                            // group and are skipped on each pass.
                            aGroup.Extract(pObject);
                            save = true;
                            aGroup.reset();
                            objects.Add(pObject);
                        }
                    } while (aGroup.Next());

                    if (save)
                    {
                        // The group is saved once, and only when at least one child was extracted.
                        aGroup.InternalSave();
                    }
                }
                aGroup.CloseVELRANEXObject();

                // DeleteOrphans runs after the group is closed, so the orphan walk sees the bin
                // without the extracted links.
                DeleteOrphans(objects);
            }
        }

        /// <summary>
        /// Removes one link from the recycle bin. The confirmation is asked only on the top-level
        /// call; recursive calls pass true to skip it. The parent node's ItemData is cast to
        /// HN_Group, so aNode must have a parent group node.
        /// </summary>
        public void DeleteLinkFromRecycleBin(HN_TreeNode aNode, [MarshalAs(UnmanagedType.U1)]bool bRecursiveCall)
        {
            if (bRecursiveCall || MessageBox.Show(Translation.TransStatic(11, @"__Are you sure to remove these links from the recycle bin?"), Translation.TransStatic(12, @"__Remove links"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
            {
                HN_EditedObject itemData = aNode.ItemData;
                HN_Group rParentData = (HN_Group)aNode.Parent.ItemData;

                if (itemData.TypeObject == VELRANEX_pt_type.CO_GROUP_DEFINITION)
                {
                    // For a group, its child links are removed first, from the last node to the
                    // first, because Remove shifts later indexes and walking backwards keeps the
                    // remaining indexes valid.
                    int i = aNode.Nodes.Count - 1;
                    if (i >= 0)
                    {
                        do
                        {
                            DeleteLinkFromRecycleBin((HN_TreeNode)aNode.Nodes[i], true);
                            --i;
                        } while (i >= 0);
                    }
                }
                // The object is extracted from the parent group's stored data before its node is
                // taken out of the tree.
                ExtractsObjectFromParentGroup(itemData, rParentData);

                // BeginUpdate/EndUpdate suspend tree repainting while the node and its list row
                // are removed.
                this.TreeViewGroup.BeginUpdate();
                aNode.Remove();

                if (m_pEmbededListRoot != null)
                {
                    m_pEmbededListRoot.DeleteRow(itemData);
                }
                this.TreeViewGroup.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the selected bin links after one confirmation and then deletes from the database
        /// whichever of those objects became orphans. With no row selected in the embedded list,
        /// the selected tree node's object is used instead.
        /// </summary>
        public void DeleteLinkFromRecycleBin()
        {
            if (MessageBox.Show(Translation.TransStatic(11, @"__Are you sure to remove these links from the recycle bin?"), Translation.TransStatic(12, @"__Remove links"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
            {
                List<HN_EditedObject> list = new List<HN_EditedObject>();

                if (m_pEmbededListRoot.GetListView().SelectedRows.Count == 0)
                {
                    list.Add(((HN_TreeNode)TreeViewGroup.SelectedNode).ItemData);
                }
                else
                {
                    foreach (DataGridViewRow row in m_pEmbededListRoot.GetListView().SelectedRows)
                    {
                        list.Add((HN_EditedObject)row.Cells[0].Value);
                    }

                }

                DeleteLinkListFromRecycleBin(list);
                // The list is copied into a set because DeleteOrphans and GetOrpansFromSet work
                // on, and consume, a HashSet.
                HashSet<HN_EditedObject> tohash = new HashSet<HN_EditedObject>(list);
                DeleteOrphans(tohash);
            }
        }

        /// <summary>
        /// For each object, finds the first of its tree nodes whose parent is the recycle bin and
        /// removes that link without asking again. Objects with no node in the bin are skipped.
        /// </summary>
        private void DeleteLinkListFromRecycleBin(List<HN_EditedObject> list)
        {
            HN_TreeNode aNode;
            int i;
            foreach (HN_EditedObject aEditedObj in list)
            {
                aNode = null;
                i = 0;
                if (0 < aEditedObj.TreeNodeList.Count)
                {
                    do
                    {
                        aNode = aEditedObj.TreeNodeList[i];
                        if (aNode.Parent.ItemData == m_pRecycleBinGroup)
                        {
                            break;
                        }
                        aNode = null;
                        ++i;
                    } while (i < aEditedObj.TreeNodeList.Count);
                }
                if (aNode != null)
                    DeleteLinkFromRecycleBin(aNode, true);
            }
        }

        /// <summary>
        /// Recursively walks aGroup and its subgroups and extracts every object of toRemove it
        /// finds, removing each one from toRemove so it is extracted at most once across the whole
        /// recursion. aList holds the chain of groups being visited, and a group already on it is
        /// skipped to stop on cycles.
        /// </summary>
        public void RemoveListFromRecycleBinGroup(HashSet<HN_EditedObject> toRemove, HN_Group aGroup, GroupPath aList)
        {
            HN_EditedObject pObject;
            if (aGroup.OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.E_DB_ACCESS_OK)
            {
                HashSet<HN_EditedObject> objects = new HashSet<HN_EditedObject>();
                bool save = false;
                aGroup.ReadPropertyFromVELRANEXObject();
                aGroup.reset();
                if (aGroup.Next())
                {
                    string stid;
                    do
                    {
                        stid = aGroup.GetChildId();
                        if (m_iDataTypeObjectComboIndex == aGroup.GetChild_Pt_Type())
                        {
                            pObject = m_pCurrentList.Search(stid);
                        }
                        else
                        {
                            pObject = m_pCurrentGroupList.Search(stid);
                            // A child group that does not resolve, or is already on the path, is
                            // skipped; continue in a do-while jumps straight to the Next() test.
                            if (pObject == null || aList.index(pObject) >= 0)
                            {
                                continue;
                            }
                            aList.push_back(pObject);
                            // Pending extractions are saved and the group is closed before
                            // recursing, since the recursive call opens other groups from the
                            // database.
                            if (save)
                            {
                                aGroup.InternalSave();
                            }
                            aGroup.CloseVELRANEXObject();
                            HN_EditedObject Dup = m_pCurrentGroupList.Search(stid);
                            RemoveListFromRecycleBinGroup(toRemove, (HN_Group)Dup, aList);
                            // If the group cannot be reopened after the recursion, the method
                            // returns at once without the final save, close or orphan pass.
                            if (aGroup.OpenVELRANEXObjectFromDB(true) != E_DB_ACCESS.E_DB_ACCESS_OK)
                            {
                                return;
                            }
                            aGroup.ReadPropertyFromVELRANEXObject();
                            aList.pop_back();
                        }
                        // After its subtree has been handled, a child group can itself be
                        // extracted here when it is in toRemove; data items reach this test
                        // directly.
                        if (pObject != null && toRemove.Contains(pObject))
                        {
                            aGroup.Extract(pObject);
                            save = true;
                            // As in EmptyRecycleBinGroup, reset restarts the child walk because
                            // Extract changes the child sequence.
                            aGroup.reset();
                            objects.Add(pObject);
                            toRemove.Remove(pObject);
                        }
                    } while (aGroup.Next());

                    if (save)
                    {
                        aGroup.InternalSave();
                    }
                }
                aGroup.CloseVELRANEXObject();

                // GetOrpansFromSet is called on the extracted objects but its result is not used
                // here. It still runs the full orphan marking pass and removes orphans from the
                // objects set.
                GetOrpansFromSet(objects);
            }
        }

        /// <summary>
        /// Deletes from the database, and removes from the in-memory lists, every object of
        /// BinContent that is no longer reachable from the root group. BinContent itself is emptied
        /// of those orphans by GetOrpansFromSet.
        /// </summary>
        public void DeleteOrphans(HashSet<HN_EditedObject> BinContent)
        {
            HashSet<HN_EditedObject> toDelete = GetOrpansFromSet(BinContent);
            int i;

            // Both lists are walked from the end so RemoveAt does not shift the indexes still to
            // visit.
            i = m_pCurrentList.Count - 1;
            if (i >= 0)
            {
                do
                {
                    if (toDelete.Contains(m_pCurrentList[i]))
                    {
                        {
                            // The using block disposes each deleted object once it has been
                            // removed from its database and its list.
                            using (HN_EditedObject pObject = m_pCurrentList[i])
                            {
                                pObject.DeleteDatabase();
                                m_pCurrentList.RemoveAt(i);
                                toDelete.Remove(pObject);
                            }
                        }
                    }
                    --i;
                } while (i >= 0);
            }
            i = m_pCurrentGroupList.Count - 1;
            if (i >= 0)
            {
                do
                {
                    if (toDelete.Contains(m_pCurrentGroupList[i]))
                    {
                        using (HN_EditedObject pObject2 = m_pCurrentGroupList[i])
                        {
                            pObject2.DeleteDatabase();
                            m_pCurrentGroupList.RemoveAt(i);
                            toDelete.Remove(pObject2);
                        }
                    }
                    --i;
                } while (i >= 0);
            }
        }

        /// <summary>
        /// Removes from groupToClear only the links whose objects are also linked somewhere else in
        /// the tree. Objects linked only in groupToClear (or in the recycle bin) are kept. Example:
        /// groupToClear holds A and B, and A is also in group G; the walk removes A from children,
        /// leaving {B}, so linkstoRemove becomes {A} and only A is extracted.
        /// </summary>
        public void DeleteExistingLinks(HN_Group groupToClear)
        {
            // copie de la logique de GetOrphans
            bool openedHere = false;
            // The group is opened read-only here only if it is not already open, and openedHere
            // records that so only this method's own opening is closed at the end.
            if (!groupToClear.Opened)
            {
                if (groupToClear.OpenVELRANEXObjectFromDB(false) != E_DB_ACCESS.E_DB_ACCESS_OK)
                {
                    return;
                }
                openedHere = true;
            }
            // children starts as every resolvable direct child; GetExistingLinks then strikes out
            // each one found elsewhere. linkstoRemove keeps the full child list so the difference
            // can be taken after the walk.
            HashSet<HN_EditedObject> children = new HashSet<HN_EditedObject>();
            List<HN_EditedObject> linkstoRemove = new List<HN_EditedObject>();
            groupToClear.reset();
            if (groupToClear.Next())
            {
                do
                {
                    string itemid = groupToClear.GetChildId();

                    HN_EditedObject activedata;
                    if (m_iDataTypeObjectComboIndex == groupToClear.GetChild_Pt_Type())
                    {
                        activedata = m_pCurrentList.Search(itemid);
                    }
                    else
                    {
                        activedata = m_pCurrentGroupList.Search(itemid);
                    }

                    if (activedata != null)
                    {
                        children.Add(activedata);
                        linkstoRemove.Add(activedata);
                    }
                } while (groupToClear.Next());
            }

            using (GroupPath list = new GroupPath())
            {
                GetExistingLinks(m_pRootGroup, list, groupToClear, children);
                foreach (HN_EditedObject NewPObject in children)
                {
                    // Subtracting the objects left in children leaves only those found outside
                    // groupToClear.
                    linkstoRemove.Remove(NewPObject);
                }
                this.TreeViewGroup.BeginUpdate();
                foreach (HN_EditedObject htobject in linkstoRemove)
                {
                    ExtractsObjectFromParentGroup(htobject, groupToClear);
                    int j;
                    j = htobject.TreeNodeList.Count - 1;
                    if (j >= 0)
                    {
                        do
                        {
                            // Only the one tree node that sits under groupToClear is removed and
                            // disposed; the object's nodes in other groups stay.
                            if (htobject.TreeNodeList[j].Parent.ItemData == groupToClear)
                            {
                                using (HN_TreeNode removednode = htobject.TreeNodeList[j])
                                {
                                    removednode.Remove();
                                }
                                break;
                            }
                            --j;
                        } while (j >= 0);
                    }
                }
                this.TreeViewGroup.EndUpdate();
                if (openedHere)
                {
                    groupToClear.CloseVELRANEXObject();
                }
            }
        }

        /// <summary>
        /// Clears the Deleted flag on every object reachable from group, recursing into child
        /// groups. Objects still flagged after a walk from the root are the orphans. A child id
        /// that resolves to null is skipped without clearing anything.
        /// </summary>
        public void GetOrphans(HN_Group group, GroupPath list)
        {
            //L'appel récursif s'arrête quand un nouveau groupe est déjà dans la liste.
            if (group != null)
            {
                bool isOpen = false;

                if (!group.Opened)
                {
                    if (group.OpenVELRANEXObjectFromDB(false) != E_DB_ACCESS.E_DB_ACCESS_OK)
                    {
                        return;
                    }
                    isOpen = true;
                }
                group.reset();
                HN_EditedObject pObject;
                if (group.Next())
                {
                    string stid;
                    do
                    {
                        stid = group.GetChildId();
                        if (m_iDataTypeObjectComboIndex == group.GetChild_Pt_Type())
                        {
                            pObject = m_pCurrentList.Search(stid);
                        }
                        else
                        {
                            pObject = m_pCurrentGroupList.Search(stid);
                            // A child group already on the current path is skipped; its flag was
                            // already cleared on the visit that first put it on the path.
                            if (list.index(pObject) >= 0)
                            {
                                continue;
                            }
                            list.push_back(pObject);
                            HN_EditedObject DUP = m_pCurrentGroupList.Search(stid);
                            // The group is pushed before recursing and popped after, so the path
                            // only ever holds the chain from the root to the group being read.
                            GetOrphans((HN_Group)DUP, list);
                            list.pop_back();
                        }
                        if (pObject != null)
                        {
                            pObject.Deleted = false;
                        }
                    } while (group.Next());
                }

                if (isOpen)
                {
                    group.CloseVELRANEXObject();
                }
            }
        }

        /// <summary>
        /// Walks the tree from aGroup and removes from links every object it meets. Afterwards
        /// links holds only objects not linked anywhere outside groupToClear and the recycle bin.
        /// Neither of those two groups is entered, so links held only inside them do not count.
        /// </summary>
        public void GetExistingLinks(HN_Group aGroup, GroupPath list, HN_Group groupToClear, HashSet<HN_EditedObject> links)
        {
            if (aGroup != null && aGroup != groupToClear && aGroup != m_pRecycleBinGroup)
            {
                bool isOpen = false;

                if (!aGroup.Opened)
                {
                    if (aGroup.OpenVELRANEXObjectFromDB(false) != E_DB_ACCESS.E_DB_ACCESS_OK)
                    {
                        return;
                    }
                    isOpen = true;
                }
                aGroup.reset();
                HN_EditedObject pObject;
                if (aGroup.Next())
                {
                    string stid;
                    do
                    {
                        stid = aGroup.GetChildId();
                        if (m_iDataTypeObjectComboIndex == aGroup.GetChild_Pt_Type())
                        {
                            pObject = m_pCurrentList.Search(stid);
                        }
                        else
                        {
                            pObject = m_pCurrentGroupList.Search(stid);
                            if (list.index(pObject) >= 0)
                            {
                                continue;
                            }
                            list.push_back(pObject);
                            HN_EditedObject pedo = m_pCurrentGroupList.Search(stid);
                            GetExistingLinks((HN_Group)pedo, list, groupToClear, links);
                            list.pop_back();
                        }
                        if (pObject != null && links.Contains(pObject))
                        {
                            links.Remove(pObject);
                        }
                    } while (aGroup.Next());
                }

                if (isOpen)
                {
                    aGroup.CloseVELRANEXObject();
                }
            }
        }

        /// <summary>
        /// Finds every object not reachable from the root group and re-links it. Brand data goes
        /// into the not-in-any-group group, and everything else goes into the user group. The root,
        /// user, recycle bin and not-in-any-group groups are never treated as orphans, even though
        /// the walk does not reach them as children.
        /// </summary>
        public void RestoreOrphans()
        {
            bool b = true;
            int i;
            int j;
            List<HN_EditedObject> PermanetObj;
            List<HN_EditedObject> UserObj;
            int h;
            HN_EditedObject pObject;
            int k;
            int m;
            using (GroupPath list = new GroupPath())
            {
                {
                    m = 0;
                    if (0 < m_pCurrentList.Count)
                    {
                        do
                        {
                            // Every object is flagged first; GetOrphans then clears the flag on
                            // all reachable objects.
                            m_pCurrentList[m].Deleted = true;
                            ++m;
                        } while (m < m_pCurrentList.Count);
                    }
                }
                {
                    k = 0;
                    if (0 < m_pCurrentGroupList.Count)
                    {
                        do
                        {
                            m_pCurrentGroupList[k].Deleted = true;
                            ++k;
                        } while (k < m_pCurrentGroupList.Count);
                    }
                }

                GetOrphans(m_pRootGroup, list);
                PermanetObj = new List<HN_EditedObject>();
                UserObj = new List<HN_EditedObject>();
                j = m_pCurrentList.Count - 1;
                if (j >= 0)
                {
                    do
                    {
                        if (m_pCurrentList[j].Deleted == b)
                        {
                            pObject = m_pCurrentList[j];
                            // The flag is cleared again on each orphan so no object stays marked
                            // Deleted after this method.
                            pObject.Deleted = false;
                            if (pObject.IsBrandData())
                            {
                                PermanetObj.Add(pObject);
                            }
                            else
                            {
                                UserObj.Add(pObject);
                            }
                        }
                        --j;
                    } while (j >= 0);
                }
                i = m_pCurrentGroupList.Count - 1;
                if (i >= 0)
                {
                    do
                    {
                        if (m_pCurrentGroupList[i].Deleted == b
                            && m_pCurrentGroupList[i] != m_pRootGroup
                            && m_pCurrentGroupList[i] != m_pUserGroup
                            && m_pCurrentGroupList[i] != m_pRecycleBinGroup
                            && m_pCurrentGroupList[i] != m_pDataNotInAnyGroup)
                        {
                            pObject = m_pCurrentGroupList[i];
                            pObject.Deleted = false;
                            if (pObject.IsBrandData())
                            {
                                PermanetObj.Add(pObject);
                            }
                            else
                            {
                                UserObj.Add(pObject);
                            }
                        }
                        --i;
                    } while (i >= 0);
                }

                // Brand data is re-linked only when the not-in-any-group group exists. When it
                // does not, those orphans are unflagged but left unlinked.
                if (PermanetObj.Count > 0 && m_pDataNotInAnyGroup != null)
                {
                    // CopyReference starts a new clipboard selection with the first object and Add
                    // appends the rest, so one PasteInto links them all; e.g. with three orphans,
                    // index 0 is copied and indexes 1 and 2 are added.
                    CopyCut.CopyReference(null, PermanetObj[0]);

                    int h2 = 1;
                    if (1 < PermanetObj.Count)
                    {
                        do
                        {
                            CopyCut.Add(PermanetObj[h2]);
                            ++h2;
                        } while (h2 < PermanetObj.Count);
                    }
                    PasteInto(m_pDataNotInAnyGroup);
                }

                if (UserObj.Count > 0)
                {
                    CopyCut.CopyReference(null, UserObj[0]);

                    h = 1;
                    if (1 < UserObj.Count)
                    {
                        do
                        {
                            CopyCut.Add(UserObj[h]);
                            ++h;
                        } while (h < UserObj.Count);
                    }
                    PasteInto(m_pUserGroup);
                }
            }
        }

        /// <summary>
        /// Moves one bin link back into the tree. The target is the group recorded in the node's
        /// GroupToRestore, when that group still exists and is not itself inside the recycle bin.
        /// Otherwise the target is the user group for objects whose Prefix starts with "K", and the
        /// not-in-any-group group for the rest.
        /// </summary>
        private void RestoreLink(HN_TreeNode aTreeNode)
        {
            // The clipboard is cleared first so the later paste carries only this node.
            CopyCut.Reset();
            HN_Group aGroupToSearch;
            HN_EditedObject pObject;
            {
                pObject = aTreeNode != null ? aTreeNode.ItemData : null;
                if (aTreeNode != null && pObject != null)
                {
                    string oldGroupCode;

                    oldGroupCode = aTreeNode.GroupToRestore;
                    aGroupToSearch = m_pCurrentGroupList.Search(oldGroupCode);
                    bool restoreInOldGroup = aGroupToSearch != null && !m_pRecycleBinGroup.Contains(aGroupToSearch, true);
                    if (!restoreInOldGroup)
                    {
                        if (pObject.Prefix.Substring(0, 1) == "K")
                            aGroupToSearch = m_pUserGroup;
                        else
                            aGroupToSearch = m_pDataNotInAnyGroup;
                    }

                    // Only when falling back to a default group: if the root tree already holds
                    // the object (checked with the recycle bin's code passed to Contains), the bin
                    // link is removed instead of restored, without asking.
                    if (!restoreInOldGroup && m_pRootGroup.Contains(pObject, true, m_pRecycleBinGroup.Code))
                    {
                        MessageBox.Show(@"__There is already an instance of this permanent data : this link will be deleted");
                        DeleteLinkFromRecycleBin(aTreeNode, true);
                    }
                    else
                    {
                        // The node is cut with the recycle bin's first tree node as its source
                        // parent and pasted into the chosen group.
                        Cut(aTreeNode, m_pRecycleBinGroup.TreeNodeList[0], true);
                        PasteInto(aGroupToSearch);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the selected tree node when no list row is selected; otherwise restores one bin
        /// link per selected row.
        /// </summary>
        public void RestoreLink()
        {
            if (this.m_pEmbededListRoot.GetListView().SelectedRows.Count == 0)
            {
                RestoreLink((HN_TreeNode)this.TreeViewGroup.SelectedNode);
            }
            else
            {

                HN_EditedObject aEditedObject;
                HN_TreeNode aTreeNode;
                int j;
                HashSet<HN_TreeNode> treenodes = new HashSet<HN_TreeNode>();
                foreach (DataGridViewRow row in this.m_pEmbededListRoot.GetListView().SelectedRows)
                {
                    {
                        aEditedObject = (HN_EditedObject)row.Cells[0].Value;
                        aTreeNode = null;
                        j = 0;
                        while (j < aEditedObject.TreeNodeList.Count)
                        {
                            aTreeNode = aEditedObject.TreeNodeList[j];
                            // The treenodes set makes each row pick a bin node not already chosen,
                            // so two rows for the same object restore two different links. A row
                            // whose object has no free bin node is skipped.
                            if (aTreeNode.Parent.ItemData == m_pRecycleBinGroup && !treenodes.Contains(aTreeNode))
                            {
                                break;
                            }
                            aTreeNode = null;
                            j = j + 1;
                        }
                        if (aTreeNode != null)
                        {
                            treenodes.Add(aTreeNode);
                        }
                    }
                }
                // Nodes are collected first and restored afterwards, because each restore moves
                // nodes out of the bin and changes the tree being searched.
                foreach (HN_TreeNode treenode in treenodes)
                {
                    RestoreLink(treenode);
                }

            }
        }



        /// <summary>
        /// Same as the multi-row RestoreLink, but over every row of the embedded list instead of
        /// the selected ones.
        /// </summary>
        public void RestoreAllFromBin()
        {
            HN_EditedObject aEditedObject;
            HN_TreeNode aTreeNode;
            int j;
            HashSet<HN_TreeNode> treenodes = new HashSet<HN_TreeNode>();
            foreach (DataGridViewRow row in this.m_pEmbededListRoot.GetListView().Rows)
            {
                {
                    aEditedObject = (HN_EditedObject)row.Cells[0].Value;
                    aTreeNode = null;
                    j = 0;
                    while (j < aEditedObject.TreeNodeList.Count)
                    {
                        aTreeNode = aEditedObject.TreeNodeList[j];
                        if (aTreeNode.Parent.ItemData == m_pRecycleBinGroup && !treenodes.Contains(aTreeNode))
                        {
                            break;
                        }
                        aTreeNode = null;
                        j = j + 1;
                    }
                    if (aTreeNode != null)
                    {
                        treenodes.Add(aTreeNode);
                    }
                }
            }
            foreach (HN_TreeNode treenode in treenodes)
            {
                RestoreLink(treenode);
            }
        }

        /// <summary>
        /// Returns the members of datas that cannot be reached from the root group and removes them
        /// from datas. Example: datas {A, B} where only B is still linked somewhere returns {A} and
        /// leaves datas as {B}. The Deleted flags are left cleared on every object afterwards.
        /// </summary>
        public HashSet<HN_EditedObject> GetOrpansFromSet(HashSet<HN_EditedObject> datas)
        {
            bool b = true;
            int i, j;
            HN_EditedObject pObject;
            int k, m;

            using (GroupPath list = new GroupPath())
            {

                HashSet<HN_EditedObject> res = new HashSet<HN_EditedObject>();
                m = 0;
                if (0 < m_pCurrentList.Count)
                {
                    do
                    {
                        m_pCurrentList[m].Deleted = true;
                        ++m;
                    } while (m < m_pCurrentList.Count);
                }
                k = 0;
                if (0 < m_pCurrentGroupList.Count)
                {
                    do
                    {
                        m_pCurrentGroupList[k].Deleted = true;
                        ++k;
                    } while (k < m_pCurrentGroupList.Count);
                }
                GetOrphans(m_pRootGroup, list);
                // Orphans outside datas are unflagged too but not returned, so the Deleted scratch
                // state is fully reset.
                j = m_pCurrentList.Count - 1;
                if (j >= 0)
                {
                    do
                    {
                        if (m_pCurrentList[j].Deleted == b)
                        {
                            pObject = m_pCurrentList[j];
                            pObject.Deleted = false;
                            if (datas.Contains(pObject))
                            {
                                res.Add(pObject);
                                datas.Remove(pObject);
                            }
                        }
                        --j;
                    } while (j >= 0);
                }
                i = m_pCurrentGroupList.Count - 1;
                if (i >= 0)
                {
                    do
                    {
                        // As in RestoreOrphans, the four fixed groups are excluded because the
                        // walk never reaches them as children.
                        if (m_pCurrentGroupList[i].Deleted == b
                            && m_pCurrentGroupList[i] != m_pRootGroup
                            && m_pCurrentGroupList[i] != m_pUserGroup
                            && m_pCurrentGroupList[i] != m_pRecycleBinGroup
                            && m_pCurrentGroupList[i] != m_pDataNotInAnyGroup)
                        {
                            pObject = m_pCurrentGroupList[i];
                            pObject.Deleted = false;
                            if (datas.Contains(pObject))
                            {
                                res.Add(pObject);
                                datas.Remove(pObject);
                            }
                        }
                        --i;
                    } while (i >= 0);
                }

                return res;
            }
        }

        /// <summary>
        /// Wraps each object in a Findable with found set to false and runs
        /// IdentifyMultiLinksRecursive over them. The walk starts from the user group when
        /// Module1.kcp accepts the user configuration, and from the root group otherwise.
        /// </summary>
        private unsafe void IdentifyMultiLinks(ref List<HN_EditedObject> objects, ref List<HN_EditedObject> OneLink, ref List<HN_EditedObject> MultiLink)
        {
            List<Findable> toclear = null;
            toclear = new List<Findable>();
            foreach (HN_EditedObject pobject in objects)
            {
                toclear.Add(new Findable());
                toclear[toclear.Count - 1].@object = pobject;
                toclear[toclear.Count - 1].found = false;
            }

            // MultiLink is cleared before the walk so it holds only what the recursive pass adds.
            MultiLink.Clear();
            if (Module1.kcp(m_TheUserConfiguration))
            {
                IdentifyMultiLinksRecursive(ref toclear, ref MultiLink, m_pUserGroup);
            }
            else
            {
                IdentifyMultiLinksRecursive(ref toclear, ref MultiLink, m_pRootGroup);
            }
            // OneLink receives exactly the objects whose found flag the recursive pass set to
            // true, in the order of the input list.
            OneLink.Clear();
            foreach (Findable filist in toclear)
            {
                if (filist.found)
                {
                    OneLink.Add(filist.@object);
                }
            }

        }
    }
