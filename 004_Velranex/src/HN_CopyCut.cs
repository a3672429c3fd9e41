using System.Collections.Generic;

/// <summary>
/// What the user copied or cut in the main tree: the objects in order, the group they were taken
/// from and whether they move (cut) or are linked again (copy).
/// </summary>
public class HN_CopyCut
{
	private readonly HN_Manager m_pManager;
	private readonly List<HN_EditedObject> m_Objects = new List<HN_EditedObject>();

	public HN_CopyCut(HN_Manager manager)
	{
		m_pManager = manager;
	}

	public HN_CP_MODE Mode { get; private set; } = HN_CP_MODE.COPY;

	/// <summary>The group the objects were cut from; null for a copy.</summary>
	public HN_EditedObject SourceParent { get; private set; }

	public int Count => m_Objects.Count;

	/// <summary>The object at the index, or null past the end.</summary>
	public HN_EditedObject this[int index] => index >= 0 && index < m_Objects.Count ? m_Objects[index] : null;

	public void Reset()
	{
		m_Objects.Clear();
		SourceParent = null;
		Mode = HN_CP_MODE.COPY;
		m_pManager?.TreeViewGroup?.Invalidate();
	}

	/// <summary>Starts a copy with the object; the parent is kept as the source.</summary>
	public void CopyReference(HN_EditedObject parent, HN_EditedObject anObject)
	{
		Reset();
		Mode = HN_CP_MODE.COPY;
		SourceParent = parent;
		Add(anObject);
	}

	/// <summary>Starts a cut of the object from the parent; strikeout marks its tree entries.</summary>
	public void Cut(HN_EditedObject parent, HN_EditedObject anObject, bool strikeout)
	{
		Reset();
		Mode = HN_CP_MODE.CUT;
		SourceParent = parent;
		Add(anObject);
		if (strikeout && anObject != null)
		{
			for (int i = 0; i < anObject.TreeNodeList.Count; i++)
			{
				anObject.TreeNodeList[i].Strikeout = true;
			}
		}
	}

	public void Add(HN_EditedObject anObject)
	{
		if (anObject != null && !m_Objects.Contains(anObject))
		{
			m_Objects.Add(anObject);
		}
	}

	/// <summary>An object that was deleted leaves the clipboard.</summary>
	public void ControlDeletedObject(HN_EditedObject anObject)
	{
		m_Objects.Remove(anObject);
		if (m_Objects.Count == 0)
		{
			SourceParent = null;
		}
	}
}
