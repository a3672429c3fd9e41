/// <summary>The groups of one permanent data kind.</summary>
public class HN_GroupList : HN_List
{
	public HN_GroupList(VELRANEX_pt_type type, HN_Manager manager)
		: base(type, manager)
	{
	}

	public new HN_Group Search(string sCode)
	{
		return (HN_Group)base.Search(sCode);
	}

	public new HN_Group this[int index] => (HN_Group)fList[index];

	public HN_Group op_Subscript(int index)
	{
		return (HN_Group)fList[index];
	}

	/// <summary>The groups the kernel holds for the data kind.</summary>
	public static unsafe HN_GroupList GetContent(HN_Manager manager, VELRANEX_pt_type type)
	{
		HN_GroupList list = new HN_GroupList(type, manager);
		int count = Module1.Group_Count((int)type);
		for (int i = 0; i < count; i++)
		{
			list.AddItem(new HN_Group(Module1.Group_Code((int)type, i), "", "", manager));
		}
		return list;
	}
}
