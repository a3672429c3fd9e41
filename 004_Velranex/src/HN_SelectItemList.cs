/// <summary>
/// The lists HN_SelectItemList fills from the kernel: language texts of a group, the choices of a
/// table, the partner and fabricator prefixes and the library of the open permanent data.
/// </summary>
public partial class HN_SelectItemList
{
	/// <summary>Opens the language text group that AddLanguageText reads from.</summary>
	public unsafe void OpenLanguageGroup(string languageGroupName)
	{
		m_LanguageGroupName = languageGroupName;
		GetVelranexObj();
	}

	/// <summary>Adds the text number code of the open group as the item aID.</summary>
	public void AddLanguageText(int code, int aID)
	{
		using (HN_Translation tr = new HN_Translation(m_LanguageGroupName))
		{
			Add(new HN_SelectItem(aID, tr.TransStatic(code, "")));
		}
	}

	public int GetCount()
	{
		return Count;
	}

	/// <summary>Index of the first entry from start on whose ID is the type; -1 when none.</summary>
	public int Find(VELRANEX_pt_type type, int start)
	{
		for (int i = start < 0 ? 0 : start; i < Count; i++)
		{
			if (this[i].ID == (int)type)
			{
				return i;
			}
		}
		return -1;
	}

	public HN_SelectItem get_ItemByID(string id)
	{
		return this[id];
	}

	/// <summary>Empties the library of the container.</summary>
	public unsafe void Clear(H_DataBaseContainer* container)
	{
		Clear();
	}

	/// <summary>Fills the library with the kinds of permanent data the container holds.</summary>
	public unsafe void LoadAll(H_DataBaseContainer* container)
	{
		int count = global::Module1.DataBaseContainer_LibraryCount(container);
		for (int i = 0; i < count; i++)
		{
			Add(new HN_SelectItem(global::Module1.DataBaseContainer_LibraryType(container, i), global::Module1.DataBaseContainer_LibraryName(container, i)));
		}
	}

	/// <summary>The entries of the choice table of the id, by number.</summary>
	public unsafe void PopulateWithChoice(HN_DbId aDbId)
	{
		int count = global::Module1.Choice_Count((int)aDbId.Type, aDbId.Code);
		for (int i = 0; i < count; i++)
		{
			Add(new HN_SelectItem(global::Module1.Choice_ID((int)aDbId.Type, aDbId.Code, i), global::Module1.Choice_Text((int)aDbId.Type, aDbId.Code, i)));
		}
	}

	/// <summary>The entries of the choice table of the id, by their alphanumeric code.</summary>
	public unsafe void PopulateWithChoiceAlphaCode(HN_DbId aDbId)
	{
		int count = global::Module1.Choice_Count((int)aDbId.Type, aDbId.Code);
		for (int i = 0; i < count; i++)
		{
			Add(new HN_SelectCalcVar(global::Module1.Choice_AlphaCode((int)aDbId.Type, aDbId.Code, i), global::Module1.Choice_Text((int)aDbId.Type, aDbId.Code, i)));
		}
	}

	/// <summary>The partner prefixes the user may use, with a "-" entry first when asked.</summary>
	public unsafe void PopulateWithPartnerPrefix(bool bWithMinusItem)
	{
		AddPrefixes(global::Module1.Prefix_Partner(), bWithMinusItem);
	}

	/// <summary>The fabricator prefixes for specific data, with a "-" entry first when asked.</summary>
	public unsafe void PopulateWithFabricatorPrefixForSpecificity(bool bWithMinusItem)
	{
		AddPrefixes(global::Module1.Prefix_Fabricator(), bWithMinusItem);
	}

	internal void AddPrefixes(string[] prefixes, bool bWithMinusItem)
	{
		int id = 0;
		if (bWithMinusItem)
		{
			Add(new HN_SelectItem(id++, "-"));
		}
		foreach (string prefix in prefixes)
		{
			Add(new HN_SelectItem(id++, prefix));
		}
	}
}
