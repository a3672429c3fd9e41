using System;
using System.Windows.Forms;

namespace RenviRen.Common.Forms
{
    /// <summary> Utility class for displaying splash screen and setting status.
    /// </summary>
    public static class SplashUtility<T> where T : ISplashForm
    {
        private static T _splash;
        private static bool _closeRequested;
        private static readonly object _closeLock = new object();

        public static void Show()
        {
            // The splash form is created and shown modally on a thread-pool thread, so Show
            // returns at once and the form runs its own message loop.
            _closeRequested = false;
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
                                                               {
                                                                   _splash = Activator.CreateInstance<T>();
                                                                   _splash.TopMost = true;
                                                                   _splash.UseWaitCursor = true;
                                                                   // A close asked for before the form was shown closes it once it is.
                                                                   ((Form)(object)_splash).Shown += delegate { lock (_closeLock) if (_closeRequested) _splash.Close(); };
                                                                   _splash.ShowDialog(null);
                                                               });
        }

        public static void Close()
        {
            // SetStatusText does nothing until the form is open. A close made before then is
            // kept and done when the form is shown.
            lock (_closeLock)
            {
                _closeRequested = true;
                if (_splash != null
                    && _splash.IsOpen)
                {
                    // BeginInvoke runs the close on the splash form's own thread, because the form
                    // cannot be touched safely from other threads.
                    _splash.BeginInvoke(new MethodInvoker(delegate { _splash.Close(); }));
                }
            }
        }

        public static void SetStatusText(string text)
        {
            if (_splash != null
                && _splash.IsOpen)
            {
                _splash.BeginInvoke(new MethodInvoker(delegate { _splash.SetStatusText(text); }));
            }
        }
    }
}
