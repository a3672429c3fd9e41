using System;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// The main window's tabs of open permanent data: each tab's Tag holds a PermanentDataInfo,
    /// and one container panel, shown in the selected tab, hosts the editor of that data.
    /// </summary>
    public class PermanentDataTabControl : TabControl
    {
        /// <summary>
        /// What a tab shows: the code of its permanent data.
        /// </summary>
        public class PermanentDataInfo
        {
            public PermanentDataInfo(string id)
            {
                ID = id;
            }

            public string ID { get; private set; }
        }

        /// <summary>
        /// State an editor saves when its tab is left, to be shown again when the tab comes back.
        /// </summary>
        public class BackupState
        {
        }

        private readonly Panel container = new Panel { Dock = DockStyle.Fill };

        public Panel GetPermanentDataContainer()
        {
            return container;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedTab != null && container.Parent != SelectedTab)
                SelectedTab.Controls.Add(container);
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (container.Parent == null && SelectedTab != null)
                SelectedTab.Controls.Add(container);
        }
    }
}
