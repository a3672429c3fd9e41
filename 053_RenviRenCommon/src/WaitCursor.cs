using System;
using System.Windows.Forms;

namespace RenviRen.Common
{
    /// <summary>
    /// Shows the wait cursor, on the given control or for the application, until disposed; the
    /// cursor shown before comes back then.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Control _control;
        private readonly Cursor _previous;

        public WaitCursor() : this(null) { }

        public WaitCursor(Control control)
        {
            _control = control;
            if (_control != null)
            {
                _previous = _control.Cursor;
                _control.Cursor = Cursors.WaitCursor;
            }
            else
            {
                _previous = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        public void Dispose()
        {
            if (_control != null)
                _control.Cursor = _previous;
            else
                Cursor.Current = _previous;
        }
    }
}
