/*
 * Keeps edited objects in the order push_back adds them; the indexer and size read them back by
 * position.
 */
using System.Collections.Generic;

/// <summary>The objects collected for editing several at once.</summary>
public class EditedObjectList
{
	private readonly List<HN_EditedObject> m_List = new List<HN_EditedObject>();

	public int index(HN_EditedObject anObject)
	{
		// Gives -1 when the object is absent.
		return m_List.IndexOf(anObject);
	}

	public void push_back(HN_EditedObject anObject)
	{
		m_List.Add(anObject);
	}

	public int size()
	{
		return m_List.Count;
	}

	public HN_EditedObject this[int i] => m_List[i];
}
