using System.Collections;
using System.Runtime.ExceptionServices;

/// <summary>
/// The objects of one type that the main window lists, in the order they were added.
/// </summary>
public class HN_List : HN_Object
{
	protected ArrayList fList = new ArrayList();

	private readonly VELRANEX_pt_type m_eTypeObject;
	private readonly HN_Manager m_pManager;

	public HN_List(VELRANEX_pt_type type, HN_Manager manager)
	{
		m_eTypeObject = type;
		m_pManager = manager;
	}

	public HN_List(HN_Manager manager)
		: this(VELRANEX_pt_type.NONE, manager)
	{
	}

	public VELRANEX_pt_type TypeObject => m_eTypeObject;

	public HN_Manager Manager => m_pManager;

	public int Count => fList.Count;

	public HN_EditedObject this[int index] => (HN_EditedObject)fList[index];

	public void AddItem(HN_EditedObject item)
	{
		fList.Add(item);
	}

	public void RemoveAt(int index)
	{
		fList.RemoveAt(index);
	}

	/// <summary>Takes the object out of the list; it is not disposed.</summary>
	public void Remove(HN_EditedObject item)
	{
		fList.Remove(item);
	}

	/// <summary>The first object with this code, or null.</summary>
	public virtual HN_EditedObject Search(string sCode)
	{
		foreach (HN_EditedObject item in fList)
		{
			if (item != null && item.Code == sCode)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>Takes the first object with this code out of the list and disposes it.</summary>
	public void Delete(string sCode)
	{
		HN_EditedObject item = Search(sCode);
		if (item != null)
		{
			fList.Remove(item);
			item.Dispose();
		}
	}

	/// <summary>Empties the list; with dispose the objects are disposed as well.</summary>
	public void Clear(bool dispose)
	{
		if (dispose)
		{
			foreach (HN_EditedObject item in fList)
			{
				item?.Dispose();
			}
		}
		fList.Clear();
	}

	/// <summary>Drops what the user's role may not see; lists of a restricted kind override it.</summary>
	public virtual void BlockAccess()
	{
	}

	public virtual void BlockAccessToGroups()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			fList.Clear();
		}
		base.Dispose(disposing);
	}
}
