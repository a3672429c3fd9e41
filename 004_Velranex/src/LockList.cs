using System;
using System.Collections.Generic;

/// <summary>
/// The objects locked for one operation; UnlockDB disposes them, which releases their locks.
/// </summary>
public class LockList : IDisposable
{
	private readonly List<IDisposable> m_List = new List<IDisposable>();

	public int size()
	{
		return m_List.Count;
	}

	public IDisposable this[int index]
	{
		get { return m_List[index]; }
		set { m_List[index] = value; }
	}

	public void push_back(IDisposable locked)
	{
		m_List.Add(locked);
	}

	public void clear()
	{
		m_List.Clear();
	}

	public void Dispose()
	{
		Velranex.Module1.UnlockDB(this);
	}
}
