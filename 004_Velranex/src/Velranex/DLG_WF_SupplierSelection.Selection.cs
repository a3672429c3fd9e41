using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The order's supplier chosen in the embedded selection; confirmed, the result is OK (1).</summary>
    public partial class Dlg_WF_SupplierSelection
    {
        public Dlg_WF_SupplierSelection(HN_Manager manager, bool allowEmptySupplier)
        {
            m_pManager = manager;
            m_bAllowEmptySupplier = allowEmptySupplier ? 1 : 0;
            InitializeComponent();
            m_pDlgSupplierSelection = new Dlg_WU_SupplierSelection(manager);
            m_pDlgSupplierSelection.Dock = DockStyle.Fill;
            PNL_General.Controls.Add(m_pDlgSupplierSelection);
        }

        /// <summary>Without a supplier, confirming is refused unless an empty supplier is allowed.</summary>
        private void Dlg_WF_SupplierSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                m_ocfResult = 2;
                return;
            }
            if (SupplierAddress == null && m_bAllowEmptySupplier == 0)
            {
                e.Cancel = true;
                return;
            }
            m_ocfResult = 1;
        }
    }
}
