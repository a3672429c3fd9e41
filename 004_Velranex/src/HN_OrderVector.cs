/*
 * Wraps an ArrayList of orders behind vector-style methods; the indexer throws for an index
 * outside the list, and Dispose releases nothing because Dispose(bool) is empty.
 */
using System;
using System.Collections;

public class HN_OrderVector : IDisposable
{
	public HN_OrderVector()
	{
	}

	public HN_Order this[int i]
	{
		get
		{
			return (HN_Order)this.m_lList[i];
		}
		set
		{
			this.m_lList[i] = value;
		}
	}

	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	public void push_back(HN_Order v)
	{
		this.m_lList.Add(v);
	}

	public void erase(int i)
	{
		this.m_lList.RemoveAt(i);
	}

	public void clear()
	{
		this.m_lList.Clear();
	}

	public int size()
	{
		return this.m_lList.Count;
	}

	private readonly ArrayList m_lList = new ArrayList();
}
