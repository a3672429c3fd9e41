using System;

namespace Velranex
{
    /// <summary>
    /// Chooses what to export as ASCII: the kind of permanent data and the file. The caller reads
    /// CurrentObjectType, Path and FileName once the dialog is confirmed.
    /// </summary>
    public partial class Dlg_WF_ExportAscii
    {
        public Dlg_WF_ExportAscii(HN_Manager manager)
        {
            m_Manager = manager;
            m_sPath = "";
            m_sFileName = "";
            m_SaveCurrentObjectType = manager.DataTypeObjectComboIndex;
            InitializeComponent();
            m_pPermanentDataList = new HN_PermanentDataListItem();
            for (int i = 0; i < m_pPermanentDataList.Count; i++)
            {
                CB_PermanentDataType.Items.Add(m_pPermanentDataList.GetItem(i).Name);
            }
        }

        private void CB_PermanentDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_CurrentObjectType = m_pPermanentDataList.IDByIndex(CB_PermanentDataType.SelectedIndex);
        }

        private void BT_Apply_DoClick()
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
