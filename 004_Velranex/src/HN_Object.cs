using System;
using System.Runtime.ExceptionServices;

/// <summary>
/// Base of the managed objects over the kernel: Dispose(true) releases what the object holds,
/// Dispose(false) only its native part.
/// </summary>
public class HN_Object : IDisposable
{
	private bool m_bDisposed;

	public HN_Object()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		if (m_bDisposed)
		{
			return;
		}
		m_bDisposed = true;
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public bool IsDisposed => m_bDisposed;
}
