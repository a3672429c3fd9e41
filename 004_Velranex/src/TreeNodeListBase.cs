/*
 * Stores tree nodes in an untyped ArrayList, adding them with push_back and casting back to
 * HN_TreeNode on indexed reads. Dispose does no cleanup beyond suppressing finalization.
 */
using System;
using System.Collections;
using System.Runtime.ExceptionServices;

public partial class TreeNodeListBase : IDisposable
{

	public TreeNodeListBase()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public void push_back(HN_TreeNode v)
	{
		m_lList.Add(v);
	}

	public HN_TreeNode this[int i]
	{
		get
		{
			return (HN_TreeNode)m_lList[i];
		}
		set
		{
			m_lList[i] = value;
		}
	}

	private readonly ArrayList m_lList = new ArrayList();
}
