using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HDialogs.Utils
{
    /// <summary>
    /// A copy or paste of the drawing dialogs. The clipboard can only be used on the window's
    /// thread, so the action runs there; Status tells whether it is still running, and an action
    /// set with SetActionOnFinish runs after it.
    /// </summary>
    public class CopyPasteTask
    {
        private readonly Task _task;

        public CopyPasteTask(Action action, Control owner)
        {
            _task = new Task(() => owner.Invoke(action));
        }

        public TaskStatus Status
        {
            get { return _task.Status; }
        }

        public void Start()
        {
            _task.Start();
        }

        public void SetActionOnFinish(Action action, Control owner)
        {
            _task.ContinueWith(t => owner.BeginInvoke(action));
        }

        /// <summary>
        /// What puts a copied item on the clipboard under its key.
        /// </summary>
        public static Action<string, object> GetClipboardInsertAction()
        {
            return (key, data) => Clipboard.SetData(key, data);
        }
    }
}
