/*
 * Keeps the manager's group tree and its job items in step with the user's actions. Recursive
 * walks over the HN_TreeNode hierarchy gather the current selection, fill the CopyCut buffer, find
 * nodes by code and type, count how often an object occurs, and refresh node text, checks and
 * selection. Other members insert newly created job items and objects into the tree and the
 * embedded list, and choose the parent group a new object goes under. They share TreeViewGroup,
 * m_rCurrentEditedObject, m_rCurrentEditedJob and the m_bEventOnCurrentObject flag. CopyCut is
 * always started by CopyReference or Cut and then extended with Add, and LoadSourceNodes adds
 * nothing until its first entry exists. LockParent yields the pParentNode and pParent values that
 * UpdateContentTree needs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Runtime.InteropServices;
using Velranex;
using System.Resources;
using Welnevan.FrameworkCore;
using Kernel.dotnet;


using TheResManager = Velranex.TheResManager;


public partial class HN_Manager : HN_Object
{
    /// <summary>
    /// Walks nodeParent's children depth-first. A selected phase or article is passed through Edit
    /// and Close and appended to lElem. For a phase, each direct child node is put through Edit and
    /// Close, but only the phase itself is added. A selected node of any other type is neither
    /// added nor searched. Only unselected nodes with children are descended into, so the children
    /// of a selected node are never collected on their own.
    /// </summary>
    public void GetSelectedIClippable(TreeNode
                                             nodeParent,List<IClippable>
                                                               lElem)
    {
        // Set on every entry, including recursive ones.
        m_rDlgMain.Cursor=Cursors.WaitCursor;
        foreach(TreeNode
                          nodeCurrent in nodeParent.Nodes)
        {
            HN_TreeNode   Child1=(HN_TreeNode)
                                 nodeCurrent;
            if(Child1.Selected)
                switch(Child1.ItemData.TypeObject)
                {
                    case   VELRANEX_pt_type.PT_PHASE :
                        foreach(TreeNode
                                                    nodeCurrent1 in Child1.Nodes)
                        {
                            HN_TreeNode   Child2=(HN_TreeNode)
                                                  nodeCurrent1;
                            (Child2.ItemData as HN_Item).PasteOnGoing=true;
                            // PasteOnGoing is true only around this Edit and Close pair and is
                            // cleared straight after.
                            Child2.ItemData.Edit();
                            Child2.ItemData.Close();
                            (Child2.ItemData as HN_Item).PasteOnGoing=false;
                        }
                        // The phase is added after its children have been edited and closed.
                        lElem.Add(Child1.ItemData);
                        break ;
                    case   VELRANEX_pt_type.PT_ARTICLE :
                        (Child1.ItemData as HN_Item).PasteOnGoing=true;
                        Child1.ItemData.Edit();
                        Child1.ItemData.Close();
                        (Child1.ItemData as HN_Item).PasteOnGoing=false;
                        lElem.Add(Child1.ItemData);
                        break ;
                }
            else
                if(Child1.Nodes.Count > 0)
            {
                // The nested call ends by resetting the cursor to Default, so the wait cursor is
                // set again here while the rest of this level is walked.
                GetSelectedIClippable(nodeCurrent,lElem);
                m_rDlgMain.Cursor=Cursors.WaitCursor;
            }
        }
        // Reached only when this level's loop finishes, so the outermost call leaves the cursor at
        // Default.
        m_rDlgMain.Cursor=Cursors.Default;
    }
    // ======================================================================================
    public void GetSelectedNode(TreeNode
                                        nodeParent,List<HN_TreeNode>
                                                        lElem)
    {
        // Collects the topmost selected nodes. A selected node is added and its subtree is
        // skipped. An unselected node with children is searched further down.
        foreach(TreeNode
                              nodeCurrent in nodeParent.Nodes)
        {
            HN_TreeNode   Child1=(HN_TreeNode)nodeCurrent;
                       HN_TreeNode   ChildParent=(HN_TreeNode)nodeCurrent.Parent;
            if(Child1.Selected)
                lElem.Add(Child1);
            else
                if(Child1.Nodes.Count > 0)
                GetSelectedNode(nodeCurrent,lElem);
        }
    }
    // ======================================================================================
    public void CopyReference()
    {
                           // The cast gives null when the tree has no selected node, and parent is
                           // then null too.
                           HN_TreeNode   currnode=(HN_TreeNode)TreeViewGroup.SelectedNode;
                           HN_TreeNode   parent=currnode!=null ? currnode.Parent : null;

        // If the current node is an article or a phase, copy it
        if(currnode != null)
            if(currnode.ItemData.TypeObject == VELRANEX_pt_type.PT_ARTICLE ||
                                                             currnode.ItemData.TypeObject == VELRANEX_pt_type.PT_PHASE)
        {
            // A selected article or phase goes through Copy() and returns, so the reference-copy
            // path below is used only for other item types.
            Copy();
            return;
        }

                       List<HN_EditedObject>
                                                       eoChildList=
                       new List<HN_EditedObject>();

        // When the embedded form's list view has selected rows, those rows' first-cell objects are
        // copied. Otherwise only the tree's selected item is copied.
        if(m_pEmbededForm != null &&
                      m_pEmbededForm.GetListView() != null &&
                      m_pEmbededForm.GetListView().SelectedRows.Count!=0)
        {
                                           foreach(DataGridViewRow
                                                              dvRow in m_pEmbededForm.GetListView().SelectedRows)
            {
                                               HN_EditedObject
                                                      eoEditedChild=(HN_EditedObject)dvRow.Cells[0].Value;
                eoChildList.Add(eoEditedChild);
            }
        }
        else
        {
                           HN_EditedObject
                                                           eoEdited=((HN_TreeNode)TreeViewGroup.SelectedNode).ItemData;
            eoChildList.Add(eoEdited);
        }

        // The last collected object starts the buffer. It is cut with the flag true when the tree
        // parent is m_pDataNotInAnyGroup, and otherwise copied by reference with a null parent.
        // The rest are then added in reverse. For rows [A,B,C], C starts the buffer, then B and
        // then A are added.
        if(eoChildList.Count!=0)
        {
            if(parent != null &&
                              parent.ItemData == m_pDataNotInAnyGroup)

                CopyCut.Cut(parent.ItemData,eoChildList[eoChildList.Count-1],true);
            else
                CopyCut.CopyReference(null,eoChildList[eoChildList.Count-1]);

            // With a single object iCount2 is -1, so the guard skips the do-while and nothing more
            // is added.
            int                          iCount2=eoChildList.Count-2;
            if(iCount2>=0)
                do
                CopyCut.Add(eoChildList[iCount2]);
            while( --iCount2>=0);
        }
    }
    // ======================================================================================
    public void CopyReferenceList(HN_TreeNode parent,DataGridViewSelectedRowCollection aCollection)
    {
        // An empty row collection leaves CopyCut and the tree unchanged.
        if (aCollection.Count> 0)
        {
                   int     iButtonIndex;

                   HN_EditedObject   editedObjectChild=
                                                 aCollection[0].Cells[0].Value as HN_EditedObject;
            // The first row starts the buffer with parent.ItemData as source. Rows 1 to Count-1
            // are then added in their order in the collection, unlike the reverse order used by
            // CopyReference.
            CopyCut.CopyReference(parent.ItemData,editedObjectChild);
            for(iButtonIndex=1;
                     iButtonIndex <aCollection.Count;
                     iButtonIndex++)
            {
                editedObjectChild=aCollection[iButtonIndex].Cells[0].Value as HN_EditedObject;
                CopyCut.Add(editedObjectChild);
            }
            // Repaints the tree so node styling affected by the buffer is redrawn.
            TreeViewGroup.Invalidate();
        }
    }
    // ======================================================================================
    public void CutList(HN_TreeNode parent,DataGridViewSelectedRowCollection aCollection)
    {
        // Same flow as CopyReferenceList, but the first row starts a cut from parent.ItemData,
        // with the third argument true.
        if (aCollection.Count> 0)
        {
                   int     iButtonIndex;

                   HN_EditedObject   editedObjectChild=
                                                 aCollection[0].Cells[0].Value as HN_EditedObject;
            CopyCut.Cut(parent.ItemData,editedObjectChild,true);
            for(iButtonIndex=1;
                     iButtonIndex <aCollection.Count;
                     iButtonIndex++)
            {
                editedObjectChild=aCollection[iButtonIndex].Cells[0].Value as HN_EditedObject;
                CopyCut.Add(editedObjectChild);
            }
            TreeViewGroup.Invalidate();
        }
    }
    // =====================================================================================
    public  Boolean EditItemFromHistory(
                       TreeNodeCollection aCurrentCollection,
                       string aCodeObject,
                       VELRANEX_pt_type aDataType)
    {

        // Depth-first search for the first node whose item matches both aCodeObject and aDataType.
        // The match always becomes m_rCurrentEditedObject and always triggers ActiveConfigButton.
        // It is selected and opened in edit mode only when LockDataInDatabase succeeds, and only
        // that success sets the returned value to true. Subtrees under PT_JOB nodes are not
        // searched.
        HN_TreeNode thisnode;
        HN_EditedObject myEo;
        int i;
        Boolean applied=false;
        for(i=0;i < aCurrentCollection.Count;i++)
        {
            thisnode=aCurrentCollection[i] as HN_TreeNode;
            myEo=thisnode.ItemData;
            if(myEo.Code==aCodeObject && myEo.TypeObject==aDataType)
            {
                this.m_rCurrentEditedObject=myEo;
                // On a failed lock this level stops, but a caller level that receives false goes
                // on with its next sibling, so a later node with the same code and type can still
                // be tried.
                if(myEo.LockDataInDatabase())
                {
                    TreeViewGroup.SelectedNode=thisnode;
                    this.SetPathNodeRank(thisnode,E_RANK_RETRIEVE_NODE.E_RANK_DEFAULT);
                    this.m_eShowModeType=E_SHOW_MODE_TYPE.E_SM_EDIT;
                    applied=true;
                    // OpenPDFromMemoryIfPossible is true only for the duration of this
                    // SynchronizeDialogs call.
                    OpenPDFromMemoryIfPossible=true;
                    SynchronizeDialogs(thisnode);
                    OpenPDFromMemoryIfPossible=false;
                }
                ((Dlg_WF_Main)this.m_rDlgMain).ActiveConfigButton();
                break;
            }
            else
                if(thisnode.Nodes.Count> 0 &&
                            myEo.TypeObject!=VELRANEX_pt_type.PT_JOB)
            {
                // Stops this level as soon as a deeper level reports success, so the result
                // travels straight up to the top call.
                applied=EditItemFromHistory(thisnode.Nodes,aCodeObject,aDataType);
                if(applied)
                    break;
            }
        }
        return applied;
    }
    // =================================
    public void LoadSourceNodes(
                 TreeNodeCollection aCurrentCollection,
                 Boolean bCut)


    {
        // Adds the items of selected nodes to a CopyCut buffer that must already be started.
        // Nothing is added while CopyCut[0] is null. The item already held as CopyCut[0] is
        // skipped, so it is not added twice. Selected nodes are not descended into, while
        // unselected ones with children are.
        int i;
        HN_TreeNode curnode;
        HN_EditedObject myEo;
        for(i=0;i < aCurrentCollection.Count;i++)
        {
            curnode=aCurrentCollection[i] as HN_TreeNode;
            if(curnode.Selected)
            {
                myEo=curnode.ItemData;
                if(myEo!=null &&
                              CopyCut[0]!=null &&myEo!=CopyCut[0])
                {
                    CopyCut.Add(myEo);
                    // In cut mode the source node is shown struck out. The node stays in the tree.
                    if(bCut)
                        curnode.Strikeout=true;
                }
            }
            else
                if(curnode.Nodes.Count> 0)
                LoadSourceNodes(curnode.Nodes,bCut);
        }
    }
    // =====================================================================================
    public unsafe void NewJobItemValidation(
                                              HN_EditedObject obj,
                                              HN_Phase aPhase,
                                              HN_TreeNode aCurrentNode,
                                              HN_TreeNode aPrevCurrentNode,
                                              bool       AbInsert, // for insert
                                              bool bForExpand)
    {
        // Only PT_ARTICLE objects are handled; any other type returns with no change.
        if(obj.TypeObject==VELRANEX_pt_type.PT_ARTICLE)
        {
             HN_Item item=(HN_Item)obj;

             // The first article placed with no job being edited makes its own JobParent the
             // current job, and the rest of the method uses that job.
             if(m_rCurrentEditedJob == null)
                 m_rCurrentEditedJob= item.JobParent;

            // Loads the item's stored properties first, so the assignments below override them and
            // are then written back together.
            item.ReadPropertyFromVELRANEXObject();
            // force recalculation of position number
            item.JobParent=m_rCurrentEditedJob;
            item.Phase=aPhase;
            // A new job item starts with no spreading or enforcement, and those flags and amounts
            // are written before the job-wide spread and enforcement are removed.
            item.IsSpread=false;
            item.IsForced=false;
            item.SpreadingAmount=0;
            item.EnforcementAmount=0;
            item.WriteEnforcementPropertyToVELRANEXObject();
            RemoveSpreadAndEnforcementOnJob();
            int iItemNumber;
            // The item number is taken from the job list's GetMaxJobItemNumber result. JobNumber
            // copies it only when JobNumber is empty, so an existing job number is kept.
            iItemNumber=m_rCurrentEditedJob.JobItemList.GetMaxJobItemNumber();
            item.ItemNumber=iItemNumber.ToString();
            if(item.JobNumber == "")
                item.JobNumber=item.ItemNumber;

            // Writes every property change above in one step, before the tree node is built.
            item.WritePropertyToVELRANEXObject();


            // Paired with EndUpdate below, so the removal of selection and the insertion are
            // painted together.
            TreeViewGroup.BeginUpdate();
            // Clears the previous multi-selection so that the new node ends up the only one
            // selected. This has no effect unless multi-selection is enabled.
            UnselectNodesSelection(TreeViewGroup.Nodes);

            HN_TreeNode currnode=new HN_TreeNode(obj);
            currnode.Selected=true;
            // The same icon is used whether or not the node is selected.
            currnode.ImageIndex=item.JobItemIconIndex();
            currnode.SelectedImageIndex=currnode.ImageIndex;
            // find position of the current node and add after in this position in the collection
            int pos=aCurrentNode.Nodes.IndexOf(aPrevCurrentNode);
            // Placement rules. Expanding appends at the end, insert mode puts the node before
            // aPrevCurrentNode, and otherwise it goes after aPrevCurrentNode unless that node is a
            // job, in which case it is appended. With children [A,B,C] and prev B at pos 1, insert
            // gives [A,new,B,C] and after gives [A,B,new,C]. With pos -1, the after case inserts
            // at 0.
            if(bForExpand)
            {
                aCurrentNode.Nodes.Add(currnode);
            }
            else
            if(AbInsert)
            {
                aCurrentNode.Nodes.Insert(pos,currnode);
            }
            else
                if(pos < aCurrentNode.Nodes.Count &&
                      aPrevCurrentNode.TypeObject!=VELRANEX_pt_type.PT_JOB)
                aCurrentNode.Nodes.Insert(pos+1,currnode);
            else
                aCurrentNode.Nodes.Add(currnode);
            // Selected again after it is attached to the collection.
            currnode.Selected=true;

            TreeViewGroup.EndUpdate();
            // Rebuilds the job item list structure from the whole tree after painting resumes, so
            // the list follows the new node order.
            m_rCurrentEditedJob.JobItemList.RefreshJobItemListStructure(TreeViewGroup.Nodes);

            // Re-applies check marks, selects the node that holds obj, refreshes its label and
            // expands the parent so the new item is visible.
            SetCheckOnChilds(TreeViewGroup.Nodes);
            SelectNodeFromObject(obj,false);
            RefreshTextLabel(obj);
            aCurrentNode.Expand();
        }
    }
    // =====================================================================================
    public unsafe void LockParent(
                            VELRANEX_pt_type type,
                            bool bForExpand,
                            ref HN_TreeNode pParentNode,
                            ref HN_Group pParent,
                            ref HN_EditedObject pObj)
    {
        // obj not null
        if(TreeViewGroup.SelectedNode==null)
            pObj=m_pRootGroup;
        else
            pObj=((HN_TreeNode)TreeViewGroup.SelectedNode).ItemData;

        // Picks the parent node and group for a new object of the given type, and returns pObj as
        // the selected item, or m_pRootGroup when nothing is selected. When expanding, the
        // selected node itself becomes the parent, and its item is cast to HN_Group.
        if(bForExpand)
        {
            HN_TreeNode currnode=(HN_TreeNode)TreeViewGroup.SelectedNode;
            pParentNode = currnode;
            pParent =(HN_Group)currnode.ItemData;
        }
        else
        {
            // With the root selected, a new group goes under the root's first tree node. Other
            // types go under m_pDataNotInAnyGroup in a non-admin configuration and under
            // m_pUserGroup in an admin one.
            if(pObj==m_pRootGroup)
            {
                if(type==VELRANEX_pt_type.PT_GROUP)
                {
                    pParent =m_pRootGroup;
                    pParentNode = m_pRootGroup.TreeNodeList[0];
                }else
                {
                    // m_TheUserConfiguration is reached through the pointer member operator, which
                    // is why this method is declared unsafe.
                    if(!m_TheUserConfiguration->IsAdminConfiguration())
                    {
                        pParent =m_pDataNotInAnyGroup;
                        pParentNode = m_pDataNotInAnyGroup.TreeNodeList[0];
                    }
                        else
                    {
                        pParent =m_pUserGroup;
                        pParentNode = m_pUserGroup.TreeNodeList[0];
                    }
                }
            }
                else
                if(pObj==m_pDataNotInAnyGroup)
            {
                pParent =m_pDataNotInAnyGroup;
                pParentNode = m_pDataNotInAnyGroup.TreeNodeList[0];
            }
                else
            {
                // Climbs from the selected node's parent to the nearest ancestor whose item is an
                // HN_Group. For an article under a job under group G, the job node is passed over
                // and G's node is used.
                pParentNode = TreeViewGroup.SelectedNode.Parent as HN_TreeNode;
                pParent =null ;
                // if job icon, then find parent group
                while(pParentNode != null)
                {
                    HN_Group   parent=pParentNode.ItemData as HN_Group;
                    pParent = parent;
                    if(parent!=null) // If child is realy root or dataNotInAnyGroup //IF PARENT IS DUMMY OR NULL, then rootnode is parent
                        break;
                    pParentNode = pParentNode.Parent;
                    pParent =null ;
                }
                // When no group ancestor exists, the user group's first tree node is used.
                if(pParent==null)
                {
                    //in this case, there is nno other way to know if parent should be user object or data not in any group
                    pParent =m_pUserGroup;
                    pParentNode = m_pUserGroup.TreeNodeList[0];
                }
            }
            // In admin configuration, a parent whose code does not start with "K" is replaced by
            // the user group. This applies to every non-expand branch above, and Substring(0,1)
            // needs a non-empty parent code.
            if(m_TheUserConfiguration->IsAdminConfiguration() &&
                        pParent.Code.Substring(0,1) != "K")
            {
                pParent =m_pUserGroup;
                pParentNode = m_pUserGroup.TreeNodeList[0];
            }
        }
    }
    // =======================================================================
    public HN_TreeNode UpdateContentTree(
                                    VELRANEX_pt_type type,
                                    HN_EditedObject pObject,
                                    HN_EditedObject pObj,
                                    HN_TreeNode pParentNode,
                                    HN_Group pParent,
                                    bool bWithoutEditing,
                                    bool bRefreshComplete ) // reload all the grid instead of one material add
    {
        // Adds pObject to the current list or group list and saves a link to it in pParent. It
        // then adds a tree node for it under every tree node that shows pParent, and returns the
        // one under pParentNode, or null if pParentNode is not among them.
        int i;
        HN_TreeNode newpObj = null;
        // The rank path is recorded from the selection as it was before the new node is added.
        SetPathNodeRank((HN_TreeNode)TreeViewGroup.SelectedNode,E_RANK_RETRIEVE_NODE.E_RANK_POPULATION);
        m_rCurrentEditedObject=pObject;
       
        // Groups are kept in the group list and every other type in the current item list.
        if(pObject.TypeObject==VELRANEX_pt_type.PT_GROUP)
            m_pCurrentGroupList.AddItem(pObject);
        else
            m_pCurrentList.AddItem(pObject);
        // Refreshes pParent from the stored object before its link list is changed.
        pParent.ReadPropertyFromVELRANEXObject();


        // When the parent is the main group, the link is saved with PLACE_FROM_RECYCLEBIN and a
        // path built as "K/" + m_sMainGroupName + "RecycleBin", with PT_GROUP as the type. Any
        // other parent gets PLACE_NONE, an empty path and PT_EMPTY.
        if(pParent.Code ==  m_sMainGroupCode)
                    pParent.AddSaveLinkInGroup(pObject.Code,
                                              type,
                                              E_PLACE.PLACE_FROM_RECYCLEBIN,
                                              "K/" + m_sMainGroupName + "RecycleBin",
                                              VELRANEX_pt_type.PT_GROUP);
        else
            pParent.AddSaveLinkInGroup(pObject.Code,
                                              type,
                                              E_PLACE.PLACE_NONE,
                                              "",
                                              VELRANEX_pt_type.PT_EMPTY);
        // update the m_pGroupWhereIsAddedNewPermanentData attribute to: cancel last command with control Z
        m_pGroupWhereIsAddedNewPermanentData = pParent;

        // A group can be shown at several places in the tree, so each of its tree nodes receives
        // its own new HN_TreeNode for the same object.
        for(i=0;
                  i < pParent.TreeNodeList.Count;
                  i++)
        {
            HN_TreeNode newNode=null;
            newNode=new HN_TreeNode(pObject);

            pParent.TreeNodeList[i].Nodes.Add(newNode);
            if(pParent.TreeNodeList[i]==pParentNode)
                newpObj=newNode;
        }
        {
           Velranex.IDlg_WU_ManagedAncestor  ancestmanaged;
           ancestmanaged=m_pEmbededListRoot;
        // The embedded list is updated only when the shown form is the root list.
        if(m_pEmbededForm==ancestmanaged)
        {
            // List events are turned off during the update and the earlier setting is restored
            // afterwards.
            bool saveEvent=ancestmanaged.NoEventOnList;
            m_pEmbededListRoot.NoEventOnList=true;
            // Either inserts the single object or, when bRefreshComplete is set, rebuilds the list
            // from the whole current list.
            if(!bRefreshComplete)
                m_pEmbededListRoot.InsertObject(pObject);
            else
                m_pEmbededListRoot.RebuildList(m_pCurrentList);
            // The record searched for is pObj's code, which is the selection taken before
            // creation, not the new object.
            m_pEmbededListRoot.FindRecord(pObj.Code,true,false,true);
            m_pEmbededListRoot.NoEventOnList=saveEvent;
        }
    }
        return newpObj;
    }
    // =====================================================================================
    public void ReplaceJobItem(E_OBJECT_CREATION_MODE AObjectReplaceMode)
    {
        // Only runs when the current edited object is an article.
        HN_Item currentItem=m_rCurrentEditedObject as HN_Item;
        if(currentItem!=null && currentItem.TypeObject==VELRANEX_pt_type.PT_ARTICLE)
        {
            E_TREE_VIEW_MODE eOriginalMode= m_eTreeViewMode;
            // The article is put in edit mode unless the tree is read-only, and the current object
            // is cast again afterwards and checked for null.
            if(eOriginalMode!=E_TREE_VIEW_MODE.E_TV_READ_ONLY)
                EditCurrentObject();
            currentItem=m_rCurrentEditedObject as HN_Item;
            if(currentItem!=null)
            {
                HN_TreeNode currnode=(HN_TreeNode)TreeViewGroup.SelectedNode;
                if(currnode!=null && currnode.ItemData!=null)
                {
                    // Before replacing, the node's item is closed and UpdateOnGet is cleared on
                    // each add-costs row bound in its item dialog, if that dialog exists.
                    currnode.ItemData.Close();
                    {
                        Velranex.Dlg_WU_Item aDlgParent=(Velranex.Dlg_WU_Item)currnode.ItemData.LocalForm;
                        if(aDlgParent!=null)
                        {
                            foreach(HN_JobItemAddCostsAndHoursRow line in aDlgParent.BindingSourceAddCosts)
                                line.UpdateOnGet=false;
                        }
                    }
                }
                currentItem.ReplaceJobItem(AObjectReplaceMode);

                HN_TreeNode result=(HN_TreeNode)TreeViewGroup.SelectedNode;
                // After the replacement the dialogs are synchronized to the selected node and
                // every node showing the current object has its text refreshed.
                SynchronizeDialogs(result);
                HN_EditedObject eoToEdit=m_rCurrentEditedObject;
                RefreshTextNode(TreeViewGroup.Nodes,eoToEdit);
            }
        }
    }
    // =====================================================================================
    public Boolean LoadConstructionFromFile(bool bForReplace)
    {
        // Only an article is put in edit mode, and only outside read-only mode. Loading from file
        // runs for any current object type.
        if(m_rCurrentEditedObject.TypeObject==VELRANEX_pt_type.PT_ARTICLE)
            if(m_eTreeViewMode!=E_TREE_VIEW_MODE.E_TV_READ_ONLY)
                EditCurrentObject();

        // The load result is returned unchanged after the embedded form's controls are reset from
        // the object and the node text is refreshed.
        Boolean retour= m_rCurrentEditedObject.LoadItemFromFile(bForReplace);
        (m_pEmbededForm as Velranex.IDlg_WU_ManagedAncestorEdit).InitControlsFromObject();

        HN_EditedObject eoToEdit=m_rCurrentEditedObject;
        // Refreshes the text of the tree nodes that show the current object after the load.
        RefreshTextNode(TreeViewGroup.Nodes,eoToEdit);

        return retour;
    }
    // =====================================================================================
    public void RefreshTextNodeJobItemDescription(
        TreeNodeCollection aCurrentCollection)

    {
        // Walks the whole tree. Pricing display data is recomputed for articles and phases before
        // each node's text is rebuilt from NodeText. Children are visited even when a node has no
        // item.
        int i;
        HN_TreeNode curnode;
        HN_EditedObject myEo;
        for(i=0;i < aCurrentCollection.Count;i++)
        {
            curnode=aCurrentCollection[i] as HN_TreeNode;
            if(curnode.ItemData!=null)
            {
                myEo=curnode.ItemData;

                if(myEo.TypeObject==VELRANEX_pt_type.PT_ARTICLE )
                {
                    HN_Item   j = myEo as HN_Item;
                    if(j!=null)
                        j.GetPricingDisplayData();
                }
                else
                if(myEo.TypeObject==VELRANEX_pt_type.PT_PHASE )
                {
                    HN_Phase   j = myEo as HN_Phase;
                    if(j!=null)
                        j.GetPricingDisplayData();
                }
                curnode.Text=myEo.NodeText();
            }
            if(curnode.Nodes.Count> 0)
                RefreshTextNodeJobItemDescription(curnode.Nodes);
        }
    }
    // =====================================================================================
    public void UnselectNodesSelection(
        TreeNodeCollection aCurrentCollection)
    {
        // Does nothing unless multi-selection is enabled, and otherwise clears Selected on every
        // node in the subtree.
        if(this.MultiSelectionEnabled)
        {
            int i;
            for(i=0;i < aCurrentCollection.Count;i++)
            {
                HN_TreeNode curnode=aCurrentCollection[i] as HN_TreeNode;
                curnode.Selected=false;
                // check child nodes
                if(curnode.Nodes.Count> 0)
                    UnselectNodesSelection(curnode.Nodes);
            }
        }
    }
    // =====================================================================================
    public void CheckAllNodes()
    {
        (TreeViewGroup.Nodes[0] as HN_TreeNode).Checked=true;
    }
    // =====================================================================================
    public void CheckUncheckSelection(
        TreeNodeCollection aCurrentCollection,bool bSelectUnselect)

    {
        // Applies to selected nodes only, and only with multi-selection enabled. Each one is
        // checked or unchecked, an article's item is also selected or deselected, and its children
        // are handled by CheckAllChilds. Unlike the selection walks above, selected nodes are also
        // descended into.
        if(this.MultiSelectionEnabled)
        {
           int i;
            for(i=0;i < aCurrentCollection.Count;i++)
            {
                HN_TreeNode curnode=aCurrentCollection[i] as HN_TreeNode;
                if(curnode.Selected)
                {
                    // Current-object events are turned off while Checked changes and restored to
                    // their earlier value afterwards.
                    Boolean tmp=this.m_bEventOnCurrentObject;
                    this.m_bEventOnCurrentObject=false;
                    curnode.Checked=bSelectUnselect;
                    if(curnode.ItemData.TypeObject==VELRANEX_pt_type.PT_ARTICLE)
                                                        (curnode.ItemData as HN_Item).Select(curnode.Checked);

                    Boolean checkVarien =CheckAllChilds(curnode.Nodes,bSelectUnselect);
                    // The job form's Optimized flag is turned off when CheckAllChilds returns true
                    // or the node is an article.
                    if(checkVarien || curnode.ItemData.TypeObject==VELRANEX_pt_type.PT_ARTICLE)
                    {
                        // i_12929 workaround to deactivate tree before modify check status
                        (this.m_rCurrentEditedJob.LocalForm as Dlg_WU_Job).Optimized=false;
                       
                    }

                    this.m_bEventOnCurrentObject=tmp;
                }
                // check child nodes
                if(curnode.Nodes.Count> 0)
                    CheckUncheckSelection( curnode.Nodes,bSelectUnselect);
            }
        }
    }
    // =====================================================================================
    public void CheckUncheckNode(
        HN_TreeNode node,bool bSelectUnselect)

    {
        // Sets Checked on the node and its whole subtree. Each nested call saves the already-false
        // flag, so only the outermost call restores the original m_bEventOnCurrentObject value.
        int i;
        HN_TreeNode curnode;
        Boolean tmp;
        tmp=m_bEventOnCurrentObject;
        m_bEventOnCurrentObject=false;
        node.Checked=bSelectUnselect;

        for(i=0;i < node.Nodes.Count;i++)
        {
            curnode=node.Nodes[i] as HN_TreeNode;
            CheckUncheckNode(curnode,bSelectUnselect);
        }
        m_bEventOnCurrentObject=tmp;
    }

    public HN_TreeNode GetSelectNode(
        TreeNodeCollection aCurrentCollection)

    {
        // Returns the first selected node in depth-first order, or null when multi-selection is
        // off or nothing is selected. Children of a selected node are not examined.
        int i;
        HN_TreeNode resultnode;
        resultnode=null;
        if(this.MultiSelectionEnabled)
        {
            for(i=0;i < aCurrentCollection.Count;i++)
            {
                HN_TreeNode curnode=aCurrentCollection[i] as HN_TreeNode;
                if(curnode.Selected)
                {
                    resultnode=curnode;
                }
                else
                    if(curnode.Nodes.Count> 0)
                    resultnode=GetSelectNode( curnode.Nodes);

                if(resultnode!=null)
                    break;
            }
        }
        return resultnode;
    }
    // =====================================================================================
    public void SelectAllNode(
        TreeNodeCollection aCurrentCollection)
    {
        // Marks every node in the subtree selected, and only when multi-selection is enabled.
        if(this.MultiSelectionEnabled)
        {
           int i;
            for(i=0;i < aCurrentCollection.Count;i++)
            {
                HN_TreeNode curnode=aCurrentCollection[i] as HN_TreeNode;
                curnode.Selected=true;

                if(curnode.Nodes.Count> 0)
                    SelectAllNode( curnode.Nodes);
            }
        }

    }
    // =====================================================================================
    public unsafe string DefineParentTextItemMenuNew(
        int bFrom, // 1 from left click, 2 from right click
        HN_TreeNode aRootNode , //root node
        HN_TreeNode aSelectedNode ,   // this is a copy of selected node
        VELRANEX_pt_type aTypeObject
        )
    {
        // z is only used as the true value that ReadOnly() is compared against below.
        bool z=true;

        string text="";
        HN_TreeNode parent = null;
        text="";
        // Returns an empty string for a null node. Otherwise it returns the translated group text
        // in parentheses, for example " (In Group X)".
        if (aSelectedNode != null)
        {
            string strParentGroup=Translation.TransStatic(24,"In Group");
            string strNoParentGroup = Translation.TransStatic(25,"Not include in a group");
            if (aSelectedNode.Parent != null) //it shoud not occur
            {
                parent=aSelectedNode.Parent;
            }
            // A job parent is passed over, so a job's group is used as the parent.
            if (parent !=null && parent.TypeObject == VELRANEX_pt_type.PT_JOB) //not possible to add group in this configuration
            {
                parent = parent.Parent;
            }

            // bFrom equal to 2 takes the right-click rules. Any other value takes the shorter
            // rules in the else branch.
            if(bFrom==2 /*FROM RIGHT CLICK*/)// from right click
            {
                // In admin configuration, the user group is named for the root node or for a
                // read-only or missing parent. Any other parent is named itself.
                if(m_TheUserConfiguration->IsAdminConfiguration())
                {
                    if(aSelectedNode==aRootNode)
                    {
                        if(m_pUserGroup!=null)
                        {
                            HN_Group theUserGroup=m_pUserGroup;
                            text=strParentGroup+" "+BuildCodeDescription(theUserGroup);
                        }
                    }
                    else if(parent!=null && !parent.ItemData.ReadOnly())
                        text=strParentGroup+" "+BuildCodeDescription(parent.ItemData);
                    else
                    {
                        if(m_pUserGroup!=null)
                        {
                            HN_Group theUserGroup=m_pUserGroup;
                            text= strParentGroup + " " + BuildCodeDescription(theUserGroup);
                        }
                    }
                }
                else
                if(aSelectedNode.ItemData==m_pDataNotInAnyGroup)
                {
                    // The node is the not-in-any-group holder itself.
                    text=strNoParentGroup;

                }

                else
                    if(parent!=null &&parent.ItemData==m_pDataNotInAnyGroup)
                 {
                     text=strNoParentGroup;
                 }

                else
                if(aSelectedNode==aRootNode)
                {
                    // On the root node only a new group is said to go into the root; other types
                    // are reported as not in a group.
                    if(aTypeObject == VELRANEX_pt_type.PT_GROUP)
                    {
                        HN_EditedObject aEditedObject1=
                            aSelectedNode.ItemData;
                        text=strParentGroup + " " + BuildCodeDescription(aEditedObject1);
                    }
                    else
                    {
                        text=strNoParentGroup;
                    }
                }
                else
                {
                    if(parent!=null)
                    {
                        // A read-only parent is replaced by the user group in the text, if one
                        // exists, and so is a missing parent.
                        if(parent.ItemData.ReadOnly()==z)
                        {
                            if(m_pUserGroup!=null)
                            {
                                HN_EditedObject aEditedObject1=
                                    m_pUserGroup;
                                text=strParentGroup+" "+BuildCodeDescription(aEditedObject1);
                            }
                        } else
                        {
                            text=strParentGroup + " "+BuildCodeDescription(parent.ItemData);
                        }
                    }
                    else
                    {
                        if(m_pUserGroup!=null)
                        {
                            HN_EditedObject aEditedObject1=
                                m_pUserGroup;
                            text= strParentGroup + " " + BuildCodeDescription(aEditedObject1);
                        }
                    }
                }
            }
            else
            {
                // Outside the right-click path, admins always see the user group and other users
                // always see the not-in-a-group text.
                if(m_TheUserConfiguration->IsAdminConfiguration())
                {
                    if(m_pUserGroup!=null)
                    {
                        HN_EditedObject  aEditedObject1=
                            m_pUserGroup;
                        text= strParentGroup + " " + BuildCodeDescription(aEditedObject1);
                    }
                }
                else
                {
                    text=strNoParentGroup;
                }
            }

            if(text!="")
            {
                // Only non-empty text is wrapped, so callers can append the result directly to a
                // menu label.
                text=" ("+text+")";
            }
        }

        return text;
    }
    // =====================================================================================
    public void RefreshCustomerNameInJobList(string aAddressCode,string aName)
    {
        // Only acts when the current list holds jobs. Every job whose customer address code
        // matches gets the new name, not just the first.
        if(m_pCurrentList.TypeObject== VELRANEX_pt_type.PT_JOB)
        {
            int i;
            HN_JobList ljoblist=m_pCurrentList as HN_JobList;
            for(i=0;i < ljoblist.Count;i++)
            {
                HN_Job thejob=ljoblist[i];
                if(thejob.CustomerAddress.Code==aAddressCode)
                {
                    thejob.CustomerAddressName=aName;
                }
            }
        }
    }
    // ====================================================================================
    public HN_TreeNode SearchNodesByCode(
        TreeNodeCollection aCurrentCollection,
        string aSearchedCode, VELRANEX_pt_type aType)
    {
        HN_TreeNode thisnode,resultnode;
        int i;
        resultnode=null;

        // Depth-first search that returns the first node whose item matches both code and type.
        // Nodes with a null item are skipped, and a match's children are not searched.
        for(i=0;i < aCurrentCollection.Count;i++)
        {
            thisnode=aCurrentCollection[i] as HN_TreeNode;
            // not work if empty element in group
            HN_EditedObject ltmpEo=thisnode.ItemData;

            if(ltmpEo != null &&
                 ltmpEo.Code==aSearchedCode &&
                 ltmpEo.TypeObject == aType
             )
            {
                resultnode=thisnode;
                break;
            }
            else
            if(thisnode.Nodes.Count> 0)
            {
                resultnode=this.SearchNodesByCode(thisnode.Nodes,aSearchedCode, aType);
                if(resultnode != null)
                    break;
            }
        }

        return resultnode;
    }
    // ====================================================================================
    public void Remove_Group_Object(HN_TreeNode aSelectedNode)
    {
        // Disposes the group items below aSelectedNode, deepest first. Each group's own sub-groups
        // are handled before the group is disposed. Non-group children and the item of
        // aSelectedNode itself are left alone.
        int i;
        for(i=0;i < aSelectedNode.Nodes.Count;i++)
        {
            HN_TreeNode current = (HN_TreeNode)aSelectedNode.Nodes[i];
            HN_EditedObject aObject=current.ItemData;
            if(aObject != null && aObject.TypeObject==VELRANEX_pt_type.PT_GROUP)
            {
                Remove_Group_Object(current);
                if(aObject != null &&
                     aObject.TypeObject==VELRANEX_pt_type.PT_GROUP)
                    aObject.Dispose();
            }
        }
    }
    // =====================================================================================
    // return the count of object like aSelectedObject (PT_ARTICLE or job)
    public Int32 CountOccurenceNumber(
        TreeNodeCollection aCurrentCollection,HN_EditedObject aSelectedObject)
    {

        // Counts nodes whose item has the same code and type as aSelectedObject. A matching node's
        // children are not counted. The loop stops once the running total passes 1, so 0 and 1 are
        // exact and any higher value only means "more than one". Two matches at one level return 2
        // without looking further.
        int i=0;
        Int32 number=0;
        for(i=0;i < aCurrentCollection.Count;i++)
        {
            HN_TreeNode current=aCurrentCollection[i] as HN_TreeNode;
            HN_EditedObject eo=current.ItemData;
            if(eo != null &&
                        eo.Code ==aSelectedObject.Code &&
                        eo.TypeObject == aSelectedObject.TypeObject
               )
            {
                number= number +1;
            }
            else
                if(current.Nodes.Count> 0)
                number=number + this.CountOccurenceNumber(current.Nodes,aSelectedObject);
            if(number >1)
                break;
        }
        return number;
    }
    // ====================================================================================
    public void RefreshTranslatedText()
    {
        (m_rDlgMain as Dlg_WF_Main).RefreshTranslatedText();
    }
    // ==================================================================
    public Boolean DeleteLinkAllowed(
        HN_TreeNode aSelectedNode)
    {
        // A missing node or a top-level node has no link that can be deleted.
        if(aSelectedNode==null)
            return false;
        if(aSelectedNode.Parent==null)
            return false;

        HN_TreeNode parent=aSelectedNode.Parent;
        HN_EditedObject aSelectedObject=aSelectedNode.ItemData;
        HN_EditedObject parentObject = parent.ItemData;

        // Both the node's and its parent's items must be present, otherwise false is returned.
        if(aSelectedObject!=null && parentObject!=null)
        {
            // Three spaces are appended so that Substring(0,1) always has a character to take,
            // even for an empty code.
            string sc =(aSelectedObject.Code+"   ").Substring(0,1);
           // An item whose code starts with "K" and which appears only once in the whole tree
           // cannot have its link deleted. Any other item with a parent item can.
           if(sc=="K" && CountOccurenceNumber(TreeViewGroup.Nodes,aSelectedObject) ==1)

                return false;

            return true;
        }

        return false;
    }
}    // class HN_Manager
