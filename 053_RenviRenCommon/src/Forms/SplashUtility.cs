using System;
using System.Windows.Forms;

namespace RenviRen.Common.Forms
{
    /// <summary> Utility class for displaying splash screen and setting status.
    /// </summary>
    public static class SplashUtility<T> where T : ISplashForm
    {
        private static T _splash;

        public static void Show()
        {
            // The splash form is created and shown modally on a thread-pool thread, so Show
            // returns at once and the form runs its own message loop.
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
                                                               {
                                                                   _splash = Activator.CreateInstance<T>();
                                                                   _splash.TopMost = true;
                                                                   _splash.UseWaitCursor = true;
                                                                   _splash.ShowDialog(null);
                                                               });
        }

        public static void Close()
        {
            // Close and SetStatusText do nothing until the worker thread has assigned _splash. A
            // call made straight after Show may be ignored.
            if (_splash != null
                && _splash.IsOpen)
            {
                // BeginInvoke runs the close on the splash form's own thread, because the form
                // cannot be touched safely from other threads.
                _splash.BeginInvoke(new MethodInvoker(delegate { _splash.Close(); }));
            }
        }

        public static void SetStatusText(string text)
        {
            if (_splash != null)
            {
                _splash.BeginInvoke(new MethodInvoker(delegate { _splash.SetStatusText(text); }));
            }
        }
    }
}
