using System.Collections.Generic;
using Velranex;

/// <summary>
/// The kind of permanent data the manager shows in the main tree (its objects and groups as the
/// kernel holds them), the objects made for the kernel's objects, the return from the job mode and
/// the clipboard commands on the tree.
/// </summary>
public partial class HN_Manager
{
	/// <summary>
	/// Shows the kind of permanent data below its entry in the main tree, the entry of the kind's
	/// main group: the groups linked below it with the objects they link (the user's group, the
	/// recycle bin and the group of the data in no group among them), read from the kernel. Shown
	/// again, the kind keeps the objects it had, with what is being edited in them.
	/// </summary>
	public void OpenPermanentDataKind(VELRANEX_pt_type type, HN_TreeNode rootNode)
	{
		bool eventOnCurrentObject = m_bEventOnCurrentObject;
		m_bEventOnCurrentObject = false;
		CopyCut.Reset();
		// The kind shown until now is folded away with the entries of its objects.
		if (m_pRootGroup != null && m_pRootGroup.TreeNodeList.Count > 0)
		{
			RemoveChildNodes(m_pRootGroup.TreeNodeList[0]);
		}
		RemoveChildNodes(rootNode);
		bool again = type == m_iDataTypeObjectComboIndex;
		HN_List objects = m_pCurrentList;
		HN_GroupList groupList = m_pCurrentGroupList;
		m_iDataTypeObjectComboIndex = type;
		m_sMainGroupName = PermanentData.MainGroupName(type);
		m_pRootGroup = (HN_Group)rootNode.ItemData;
		m_sMainGroupCode = m_pRootGroup.Code;
		m_sMainGroupDescr = m_pRootGroup.Description;
		m_pCurrentList = new HN_List(type, this);
		foreach (string code in Module1.PermanentData_Codes((int)type))
		{
			m_pCurrentList.AddItem((again ? objects.Search(code) : null) ?? ReadFromKernel(NewEditedObject(type, code, "")));
		}
		m_pCurrentGroupList = new HN_GroupList(type, this);
		HN_GroupList groups = HN_GroupList.GetContent(this, type);
		for (int i = 0; i < groups.Count; i++)
		{
			string code = groups[i].Code;
			m_pCurrentGroupList.AddItem(code == m_sMainGroupCode ? m_pRootGroup : (again ? groupList.Search(code) : null) ?? ReadFromKernel(groups[i]));
		}
		m_pUserGroup = m_pCurrentGroupList.Search("K/" + m_sMainGroupName);
		UpdateRecycleBinGroup();
		UpdateDataNotInAnyGroup();
		FillNode(rootNode);
		rootNode.Expand();
		if (m_pEmbededListRoot == null)
		{
			EmbededListRoot = new Dlg_WU_PermanentDataList(this);
		}
		m_bEventOnCurrentObject = eventOnCurrentObject;
	}

	private void RemoveChildNodes(HN_TreeNode node)
	{
		for (int i = node.Nodes.Count - 1; i >= 0; i--)
		{
			((HN_TreeNode)node.Nodes[i]).RemoveNode(this);
		}
	}

	/// <summary>The object's code, description and links as the kernel holds them.</summary>
	private static HN_EditedObject ReadFromKernel(HN_EditedObject anObject)
	{
		if (anObject.OpenVELRANEXObjectFromDB(false) != E_DB_ACCESS.NO_ACCESS)
		{
			anObject.ReadPropertyFromVELRANEXObject();
		}
		anObject.CloseVELRANEXObject();
		return anObject;
	}

	/// <summary>Whether the text New makes is a WYSIWYG report (else an ASCII text).</summary>
	public bool NewTextIsWYSIWYGReport { get; set; }

	/// <summary>The program's object for the kernel's object of the type and code.</summary>
	private HN_EditedObject NewEditedObject(VELRANEX_pt_type type, string code, string parentCode)
	{
		switch (type)
		{
			case (VELRANEX_pt_type)31:
				return new HN_FormLanguageText(code, parentCode, "", NewTextIsWYSIWYGReport, this);
			case VELRANEX_pt_type.E_PT_GROUP:
				return new HN_Group(code, parentCode, "", this);
			case VELRANEX_pt_type.E_PT_JOB:
				return new HN_Job(code, "", this);
			case VELRANEX_pt_type.E_PT_ORDER:
				return new HN_Order(code, "", this);
			case VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE:
				return new HN_PieceArticle(code, "", type, this);
			case VELRANEX_pt_type.E_PT_ROLE:
				return new HN_Role(code, "", this);
			case VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY:
				return new HN_Address { Code = code, TypeObject = type, m_pManager = this };
			default:
				return new HN_EditedObject(code, "", type, this);
		}
	}

	/// <summary>
	/// Leaves the job mode: the tree shows the permanent data again, with the job's entry
	/// selected. False when the tree was not in the job mode.
	/// </summary>
	public bool SwitchTo_TVMClient_Mode()
	{
		HN_Job job = m_rCurrentEditedJob;
		if (m_eTreeViewMode != E_TREE_VIEW_MODE.TVM_JOB)
		{
			return false;
		}
		CopyCut.Reset();
		bool eventOnCurrentObject = m_bEventOnCurrentObject;
		m_bEventOnCurrentObject = false;
		ClearTreeView();
		SetCheckBoxOnTreeView(aShow: false);
		TreeViewMode = E_TREE_VIEW_MODE.TVM_CLIENT;
		m_rCurrentEditedJob = null;
		((Dlg_WF_Main)m_rDlgMain).RefreshBrowser();
		m_bEventOnCurrentObject = eventOnCurrentObject;
		SelectNodeFromObject(job == null ? null : m_pCurrentList.Search(job.Code), true);
		return true;
	}

	/// <summary>Cuts the entries from the groups above them; a paste then moves them.</summary>
	public void Cut(List<HN_TreeNode> nodes)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			if (i == 0)
			{
				Cut(nodes[0], nodes[0].Parent, true);
			}
			else
			{
				CopyCut.Add(nodes[i].ItemData);
			}
		}
	}

	/// <summary>
	/// Pastes what was copied or cut into the selected group, or the group of the selected entry;
	/// the tree is then built again, as the main group and the group of the data in no group are
	/// not refreshed alone.
	/// </summary>
	public void PasteIntoSelection()
	{
		HN_TreeNode node = TreeViewGroup.SelectedNode as HN_TreeNode;
		PasteInto(node?.ItemData as HN_Group ?? node?.Parent?.ItemData as HN_Group);
		((Dlg_WF_Main)m_rDlgMain).RefreshBrowser();
	}
}
