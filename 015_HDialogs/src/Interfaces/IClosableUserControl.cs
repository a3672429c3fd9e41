/*
 * A disposable control that reports whether it may close.
 */
using System;

namespace HDialogs.Interfaces
{
	public interface IClosableUserControl: IDisposable
	{
		bool CanClose();
	}
}
