using System;

/// <summary>The manager's clipboard; disposed with the manager.</summary>
public class ClipboardWrapper : ClipBoard, IDisposable
{
	public void Dispose()
	{
	}
}
