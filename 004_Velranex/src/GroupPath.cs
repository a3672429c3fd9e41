using System;
using System.Collections.Generic;

/// <summary>The objects visited while the recycle bin or the orphans are walked.</summary>
public class GroupPath : IDisposable
{
	private readonly List<HN_EditedObject> m_List = new List<HN_EditedObject>();

	public int index(HN_EditedObject anObject)
	{
		return m_List.IndexOf(anObject);
	}

	public void push_back(HN_EditedObject anObject)
	{
		m_List.Add(anObject);
	}

	public void pop_back()
	{
		m_List.RemoveAt(m_List.Count - 1);
	}

	public int size()
	{
		return m_List.Count;
	}

	public HN_EditedObject this[int i] => m_List[i];

	public void Dispose()
	{
		m_List.Clear();
	}
}
