/*
 * User control that splits its area into a host panel on the left, showing either the graphics
 * control or one other content panel, and a library manager on the right that the toggle button
 * collapses or shows. Size changes of the host panel are passed on through HostPanel_Resized.
 */
using System;
using System.Windows.Forms;
using Welnevan.LibraryManager;
using Welnevan.UIControls;
using Welnevan.VisualModeler3.Presentation.UI;

namespace RenviRen.Common
{
    public partial class ContentContainer : UserControl
    {
        public LibraryManagerUC LibraryManager { get; }
        public GraphicsControl XnaControl { get; }
        public Panel ContainerPanel { get { return pnlContainer; } }
        public int PanelWidth { get { return splitContainer1.Panel1.Width; } }
        public int PanelHeight { get { return splitContainer1.Panel1.Height; } }

        /// <summary>
        /// A public delegate field, not an event; invoked with no arguments on each resize of the
        /// left split panel, and only if assigned.
        /// </summary>
        public Action HostPanel_Resized;

        public ContentContainer(LibraryManagerUC libMgr, GraphicsControl xnaControl)
        {
            InitializeComponent();
            LibraryManager = libMgr;
            XnaControl = xnaControl;

            XnaControl.Dock = DockStyle.Fill;
            LibraryManager.Dock = DockStyle.Fill;

            // The library manager is not allowed to show the ViewType user control.
            LibraryManager.IsViewTypeVisible = false;

            LibraryManager.OperationMode = OperationModes.Library;

            LibraryManager.Init(null, null);

            AddControlToContainer(XnaControl);
            splitContainer1.Panel2.Controls.Add(LibraryManager);

            splitContainer1.Panel1.Resize += (s, e) => CallHostPanelResized();
        }

        private void CallHostPanelResized()
        {
            if (HostPanel_Resized != null)
                HostPanel_Resized();
        }

        /// <summary>
        /// Clears first, so the host panel holds exactly one control at a time.
        /// </summary>
        private void AddControlToContainer(Control control)
        {
            pnlContainer.Controls.Clear();
            pnlContainer.Controls.Add(control);
        }

        #region Event Handlers
        /// <summary>
        /// Checked shows the library pane; unchecked collapses it so the host panel takes the full
        /// width.
        /// </summary>
        private void cbLibraryManager_CheckedChanged(object sender, EventArgs e)
        {
            this.splitContainer1.Panel2Collapsed = !cbLibraryManager.Checked;
        }
        #endregion

        /// <summary>
        /// Does nothing when the panel is already shown, so repeated calls do not re-add it.
        /// </summary>
        public void SwitchToContentPanel(Control panel)
        {
            if (!pnlContainer.Controls.Contains(panel))
            {
                AddControlToContainer(panel);
            }
        }

        public void SwitchToModel()
        {
            if (!pnlContainer.Controls.Contains(XnaControl))
            {
                AddControlToContainer(XnaControl);
            }
        }
    }
}
