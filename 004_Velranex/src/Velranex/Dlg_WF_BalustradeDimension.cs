namespace Velranex
{
	using System.Windows.Forms;
	using EvnoroComponents;

	public partial class Dlg_WF_BalustradeDimension : Form
    {
        /// <summary>
        /// Called only when disposing; ReleaseUnmanagedResources also runs on the finalizer path.
        /// </summary>
        private void ReleaseManagedResources()
        {
            if (components != null)
            {
                components.Dispose();
            }
            ReleaseUnmanagedResources();
        }

        
    }
}
