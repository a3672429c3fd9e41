using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>Choosing the file of job related article sets and importing it through the kernel.</summary>
    public partial class Dlg_WF_LocalSourcingImport
    {
        public Dlg_WF_LocalSourcingImport()
        {
            InitializeComponent();
            ControlTextTranslation();
            ToolTipTextTranslation();
        }

        /// <summary>Chooses the file and shows the id code and description it holds.</summary>
        private void BTN_SelectFilePath_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.FileName = TXT_FilePath.Text;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                TXT_FilePath.Text = dialog.FileName;
            }
            TXT_IDCode_Value.Text = global::Module1.LocalSourcing_FileCode(TXT_FilePath.Text) ?? "";
            TXT_Description_Value.Text = global::Module1.LocalSourcing_FileDescription(TXT_FilePath.Text) ?? "";
        }

        /// <summary>
        /// Imports the file, replacing the sets of the same code, or deleting all sets first; the
        /// dialog closes when the import succeeded.
        /// </summary>
        private void BTN_OK_Click(object sender, EventArgs e)
        {
            m_bImportOK = global::Module1.LocalSourcing_Import(TXT_FilePath.Text, RAD_DeleteReplace.Checked);
            if (m_bImportOK != 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
