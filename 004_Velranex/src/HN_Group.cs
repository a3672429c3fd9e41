using System.Collections.Generic;

/// <summary>
/// A group of the main tree: an ordered list of links to the objects and sub-groups it holds, kept
/// with the group's kernel object. The links are walked with reset/Next/GetChildId.
/// </summary>
public class HN_Group : HN_EditedObject
{
	/// <summary>One link of the group: the child and, for the recycle bin, where it came from.</summary>
	internal class Link
	{
		public string Code;
		public VELRANEX_pt_type Type;
		public E_PLACE Place;
		public string PlaceCode;
		public VELRANEX_pt_type PlaceType;
	}

	private List<Link> m_Links = new List<Link>();
	private int m_iCursor = -1;

	public HN_Group(string code, string parentCode, string description, HN_Manager manager)
		: base(code, parentCode, description, VELRANEX_pt_type.E_PT_GROUP, manager)
	{
	}

	public override unsafe void ReadPropertyFromVELRANEXObject()
	{
		base.ReadPropertyFromVELRANEXObject();
		HP_VelranexPtObject* hpObject = GetHPObject();
		if (hpObject != null)
		{
			List<Link> links = Module1.VelranexObject_GetValue(hpObject, "links") as List<Link>;
			m_Links = links == null ? new List<Link>() : new List<Link>(links);
		}
		m_iCursor = -1;
	}

	public override unsafe void WritePropertyToVELRANEXObject()
	{
		base.WritePropertyToVELRANEXObject();
		HP_VelranexPtObject* hpObject = GetHPObject();
		if (hpObject != null)
		{
			Module1.VelranexObject_SetValue(hpObject, "links", new List<Link>(m_Links));
		}
	}

	#region Walking the links

	public void reset()
	{
		m_iCursor = -1;
	}

	public bool Next()
	{
		if (m_iCursor + 1 < m_Links.Count)
		{
			m_iCursor++;
			return true;
		}
		return false;
	}

	public string GetChildId()
	{
		return m_Links[m_iCursor].Code;
	}

	public VELRANEX_pt_type GetChild_Pt_Type()
	{
		return m_Links[m_iCursor].Type;
	}

	public int LinkCount => m_Links.Count;

	#endregion

	#region Changing the links

	/// <summary>Adds a link to the object and saves the group.</summary>
	public void AddSaveLinkInGroup(string code, VELRANEX_pt_type type, E_PLACE place, string placeCode, VELRANEX_pt_type placeType)
	{
		m_Links.Add(new Link { Code = code, Type = type, Place = place, PlaceCode = placeCode, PlaceType = placeType });
		InternalSave();
	}

	/// <summary>Appends the object; the group it was taken from is kept as its place.</summary>
	public void Append(HN_EditedObject anObject, HN_Group fromGroup)
	{
		m_Links.Add(new Link
		{
			Code = anObject.Code,
			Type = anObject.TypeObject,
			Place = fromGroup == null ? E_PLACE.PLACE_NONE : E_PLACE.PLACE_FROM_RECYCLEBIN,
			PlaceCode = fromGroup?.Code ?? "",
			PlaceType = fromGroup == null ? VELRANEX_pt_type.PT_EMPTY : VELRANEX_pt_type.E_PT_GROUP,
		});
	}

	/// <summary>Removes the first link to this code and type; true when there was one.</summary>
	public bool DeleteLinkInGroup(string code, VELRANEX_pt_type type)
	{
		int index = m_Links.FindIndex(l => l.Code == code && l.Type == type);
		if (index < 0)
		{
			return false;
		}
		m_Links.RemoveAt(index);
		if (index <= m_iCursor)
		{
			m_iCursor--;
		}
		return true;
	}

	public bool Extract(HN_EditedObject anObject)
	{
		return anObject != null && DeleteLinkInGroup(anObject.Code, anObject.TypeObject);
	}

	public bool Contains(HN_EditedObject anObject)
	{
		return anObject != null && m_Links.Exists(l => l.Code == anObject.Code && l.Type == anObject.TypeObject);
	}

	/// <summary>
	/// With recursive set, the object is also looked for in the sub-groups, leaving out the
	/// sub-group whose code is excludedGroupCode (and what is below it).
	/// </summary>
	public bool Contains(HN_EditedObject anObject, bool recursive, string excludedGroupCode = null)
	{
		return Contains(anObject, recursive, excludedGroupCode, new HashSet<string>());
	}

	private bool Contains(HN_EditedObject anObject, bool recursive, string excludedGroupCode, HashSet<string> visited)
	{
		if (!visited.Add(Code))
		{
			return false;
		}
		bool opened = Opened;
		if (!opened && OpenVELRANEXObjectFromDB(false) == E_DB_ACCESS.NO_ACCESS)
		{
			return false;
		}
		if (!opened)
		{
			ReadPropertyFromVELRANEXObject();
		}
		List<Link> links = new List<Link>(m_Links);
		if (!opened)
		{
			CloseVELRANEXObject();
		}
		if (Contains(anObject))
		{
			return true;
		}
		if (!recursive || m_pManager == null)
		{
			return false;
		}
		foreach (Link link in links)
		{
			if (link.Type != VELRANEX_pt_type.E_PT_GROUP || link.Code == excludedGroupCode)
			{
				continue;
			}
			HN_Group child = m_pManager.CurrentGroupList.Search(link.Code);
			if (child != null && child.Contains(anObject, true, excludedGroupCode, visited))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>The group the linked object was taken from, for links in the recycle bin.</summary>
	public string GetChildPlaceCode()
	{
		return m_Links[m_iCursor].PlaceCode;
	}

	/// <summary>Sub-groups first, then the other links, each by code; the group keeps the order.</summary>
	public void SortGroupElements()
	{
		bool opened = Opened;
		if (!opened)
		{
			if (OpenVELRANEXObjectFromDB(false) == E_DB_ACCESS.NO_ACCESS)
			{
				return;
			}
			ReadPropertyFromVELRANEXObject();
		}
		m_Links.Sort((a, b) =>
		{
			bool aGroup = a.Type == VELRANEX_pt_type.E_PT_GROUP;
			bool bGroup = b.Type == VELRANEX_pt_type.E_PT_GROUP;
			if (aGroup != bGroup)
			{
				return aGroup ? -1 : 1;
			}
			return string.CompareOrdinal(a.Code, b.Code);
		});
		m_iCursor = -1;
		InternalSave();
		if (!opened)
		{
			CloseVELRANEXObject();
		}
	}

	#endregion
}
