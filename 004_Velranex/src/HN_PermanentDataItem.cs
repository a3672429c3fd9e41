/// <summary>
/// One kind of permanent data (articles, constructions, addresses, ...) as the kernel describes
/// it: its name, icon, main group and how its objects are edited.
/// </summary>
public class HN_PermanentDataItem
{
	public HN_PermanentDataItem(VELRANEX_pt_type id, string name, int icon, string mainGroupName, E_TYPE_EDIT typeEdit, bool flatTreeView, string prefixSeparator)
	{
		ID = id;
		Name = name;
		Icon = icon;
		MainGroupName = mainGroupName;
		TypeEdit = typeEdit;
		FlatTreeView = flatTreeView;
		PrefixSeparator = prefixSeparator;
	}

	public VELRANEX_pt_type ID { get; }

	public string Name { get; }

	public int Icon { get; }

	public string MainGroupName { get; }

	public E_TYPE_EDIT TypeEdit { get; }

	public bool FlatTreeView { get; }

	public string PrefixSeparator { get; }

	/// <summary>The permanent data the kernel has open, or null.</summary>
	public unsafe HP_PermanentData* GetCurrentVelranexPermanentDataPointer()
	{
		return global::Module1.PermanentData_GetCurrent();
	}

	public unsafe bool GotCurrentPermanentDataPointer()
	{
		return GetCurrentVelranexPermanentDataPointer() != null;
	}

	public override string ToString()
	{
		return Name;
	}
}
