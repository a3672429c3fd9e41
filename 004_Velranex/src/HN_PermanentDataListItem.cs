using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Velranex;

/// <summary>
/// The kinds of permanent data the kernel offers, read once when the list is made. The main
/// window keeps one for the tree; the current item is the open permanent data.
/// </summary>
public class HN_PermanentDataListItem : HN_Object
{
	private readonly List<HN_PermanentDataItem> m_Items = new List<HN_PermanentDataItem>();
	private HN_PermanentDataItem m_CurItem;

	public HN_PermanentDataListItem()
		: this(false, false)
	{
	}

	/// <summary>Reads the kinds from the kernel: only the customer's own, or all of them.</summary>
	public unsafe HN_PermanentDataListItem(bool onlyCustomerData, bool allTypes)
	{
		int count = global::Module1.PermanentData_Count(onlyCustomerData, allTypes);
		for (int i = 0; i < count; i++)
		{
			VELRANEX_pt_type id = (VELRANEX_pt_type)global::Module1.PermanentData_Type(i);
			m_Items.Add(new HN_PermanentDataItem(id,
				global::Module1.PermanentData_Name(i),
				global::Module1.PermanentData_Icon(i),
				global::Module1.PermanentData_MainGroupName(i),
				(E_TYPE_EDIT)global::Module1.PermanentData_TypeEdit(i),
				global::Module1.PermanentData_FlatTreeView(i),
				global::Module1.PermanentData_PrefixSeparator(i)));
		}
		m_CurItem = new HN_PermanentDataItem(VELRANEX_pt_type.NONE, "", 0, "", E_TYPE_EDIT.TYPE_TABBED_NOT_MODAL, false, "/");
	}

	public int Count => m_Items.Count;

	public HN_PermanentDataItem GetCurItem()
	{
		return m_CurItem;
	}

	private HN_PermanentDataItem ItemByID(VELRANEX_pt_type id)
	{
		return m_Items.Find(item => item.ID == id);
	}

	public HN_PermanentDataItem GetItem(int index)
	{
		return m_Items[index];
	}

	public VELRANEX_pt_type IDByIndex(int index)
	{
		return index >= 0 && index < m_Items.Count ? m_Items[index].ID : VELRANEX_pt_type.VELRANEX_pt_Unused;
	}

	/// <summary>Index of the kind's icon in the permanent data icons; 0 for an unknown kind.</summary>
	public int IconByID(VELRANEX_pt_type id)
	{
		return ItemByID(id)?.Icon ?? 0;
	}

	/// <summary>The icon of a group of the kind when forGroup is set.</summary>
	public int IconByID(VELRANEX_pt_type id, bool forGroup)
	{
		return forGroup ? IconByID(VELRANEX_pt_type.E_PT_GROUP) : IconByID(id);
	}

	public string MainGroupName(VELRANEX_pt_type id)
	{
		return ItemByID(id)?.MainGroupName ?? "";
	}

	public E_TYPE_EDIT TypeEditByID(VELRANEX_pt_type id)
	{
		return ItemByID(id)?.TypeEdit ?? E_TYPE_EDIT.TYPE_TABBED_NOT_MODAL;
	}

	public bool UseFlatTreeView(VELRANEX_pt_type id)
	{
		return ItemByID(id)?.FlatTreeView ?? false;
	}

	public string PrefixSeparatorByID(VELRANEX_pt_type id)
	{
		return ItemByID(id)?.PrefixSeparator ?? "/";
	}

	/// <summary>The report configuration of this id among the permanent data; null when absent.</summary>
	public IReport_ConfigurationItem FindConfigurationItem(short id)
	{
		return null;
	}

	/// <summary>
	/// Sets in the main tree the root node of the library entry at the index: the main group of
	/// that kind of permanent data, added when the tree has none. The root node of the kind the
	/// manager shows is filled again.
	/// </summary>
	public void SetRootNodesByItemIndex(int itemIndex)
	{
		HN_Manager manager = Dlg_WF_Main.Manager;
		Dlg_WF_Main form = manager?.DlgMain as Dlg_WF_Main;
		if (form == null || itemIndex < 0 || itemIndex >= form.LibrairieList.Count)
		{
			return;
		}
		HN_SelectItem entry = form.LibrairieList[itemIndex];
		VELRANEX_pt_type id = (VELRANEX_pt_type)entry.ID;
		HN_TreeNode node = form.FindRootNode(id);
		if (node == null)
		{
			HN_Group root = new HN_Group("DRAVATRO/" + MainGroupName(id), "", entry.Description, manager);
			node = new HN_TreeNode(root) { Tag = id };
			node.ImageIndex = IconByID(id);
			node.SelectedImageIndex = node.ImageIndex;
			form.TreeViewGroup.Nodes.Add(node);
		}
		if (id == manager.DataTypeObjectComboIndex)
		{
			manager.OpenPermanentDataKind(id, node);
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose(bool disposing)
	{
		m_Items.Clear();
		base.Dispose(disposing);
	}
}
