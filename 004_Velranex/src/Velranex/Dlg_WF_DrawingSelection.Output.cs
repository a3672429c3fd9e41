/*
 * Lists the drawings of a job's items in a grid and lets the user filter and check them. It writes
 * each checked, visible drawing to the printer and to PDF, DXF and DWG folders. The job item and
 * job result pointers come from the caller. The DXF configuration is created in the constructor
 * and freed by ReleaseUnmanagedResources.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The drawings of a job's items and the files they are written to: printed, and as PDF, DXF
    /// (with its text coding) and DWG (with its version) files in the folders chosen.
    /// </summary>
    public partial class Dlg_WF_DrawingSelection
    {
        public unsafe Dlg_WF_DrawingSelection(HN_Manager manager, H_JobItemList* jobItems, H_JobResultHandler* jobResult)
        {
            InitializeComponent();
            m_pManager = manager;
            m_pJobItems = jobItems;
            m_pJobResult = jobResult;
            m_pDxfConfig = global::Module1.DxfConfig_New();
            m_pSIListTextMode = new HN_SelectItemList();
            m_pSIListVersions = new HN_SelectItemList();
        }

        /// <summary>One row per drawing of the job's items, all checked; the outputs take the user's last folders.</summary>
        private unsafe void Dlg_WF_DrawingSelection_Load(object sender, EventArgs e)
        {
            Translate();
            dgvDrawingsNames.Rows.Clear();
            foreach (string[] drawing in global::Module1.JobItems_Drawings(m_pJobItems))
            {
                // Rows follow the order JobItems_Drawings returns, and the output run passes a
                // row's index back as the drawing's index; the first cell is the check state.
                dgvDrawingsNames.Rows.Add(true, drawing[0], drawing[1]);
            }
            // Every row starts checked, so the selected count equals the row count.
            m_NumberSelectedRows = dgvDrawingsNames.RowCount;
            string[] codings = global::Module1.DxfConfig_TextModes();
            CB_DxfCoding.Items.AddRange(codings);
            string[] versions = global::Module1.DxfConfig_DwgVersions();
            CB_DwgVersion.Items.AddRange(versions);
            // Setting SelectedIndex on an empty list would throw, hence the count checks;
            // otherwise the first coding and version are preselected.
            if (CB_DxfCoding.Items.Count != 0)
            {
                CB_DxfCoding.SelectedIndex = 0;
            }
            if (CB_DwgVersion.Items.Count != 0)
            {
                CB_DwgVersion.SelectedIndex = 0;
            }
            siducPDF.SetDefaultValue(Kernel.dotnet.HN_UserConfiguration.GetInstance().GetDefaultDrawingSelectionReport());
            CheckGroup_Print_CheckedChanged(sender, e);
        }

        private void BT_PDFPath_Click(object sender, EventArgs e)
        {
            ChooseFolder(TXT_PDFPath);
        }

        private void BT_DxfPath_Click(object sender, EventArgs e)
        {
            ChooseFolder(TXT_DxfPath);
        }

        private void BT_DWGPath_Click(object sender, EventArgs e)
        {
            ChooseFolder(TXT_DWGPath);
        }

        private void ChooseFolder(TextBox path)
        {
            // The browser opens at the box's current folder; cancelling leaves the text unchanged.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = path.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    path.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>Explains the filter: a drawing name with * for any text and ? for one character.</summary>
        private void DisplayHelp()
        {
            HN_Translation translation = new HN_Translation("WF_DRAWSEL");
            MessageBox.Show(this, translation.TransStatic(20, "__Filter on the drawing names: * stands for any text, ? for one character."), LabelFilter.Text);
            translation.Dispose();
        }

        /// <summary>Shows only the drawings whose name matches the filter; an empty filter shows them all.</summary>
        private void ApplyFilter()
        {
            string filter = TextFilter.Text.Trim();
            // Everything is escaped first, then the escaped * and ? become wildcards again, so
            // other regex characters stay literal: "ab*1?" becomes ^ab.*1.$, which matches
            // "AB-x-12" but not "AB-x-1".
            Regex pattern = new Regex("^" + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            // Clearing the current cell first keeps it off any row about to be hidden.
            dgvDrawingsNames.CurrentCell = null;
            foreach (DataGridViewRow row in dgvDrawingsNames.Rows)
            {
                // An empty filter would give ^$, which matches only empty names, so every row is
                // shown instead.
                row.Visible = filter.Length == 0 || pattern.IsMatch(Convert.ToString(row.Cells["DrawingName"].Value));
            }
        }

        /// <summary>Writes each checked drawing to each output chosen, the progress bar counting the drawings.</summary>
        private unsafe void BT_PrintAll_DoClick()
        {
            // The bar steps once for every row, skipped ones included, so it ends full.
            OpenProgressBar(dgvDrawingsNames.RowCount);
            // Each result starts true and is ANDed with every output call, so one failure leaves
            // that output's flag false for the whole run.
            m_bRetPrint = m_bRetPDF = m_bRetDXF = m_bRetDWG = true;
            for (int i = 0; i < dgvDrawingsNames.RowCount; i++)
            {
                DataGridViewRow row = dgvDrawingsNames.Rows[i];
                // Hidden rows are skipped even when checked.
                if (row.Visible && (bool)row.Cells[0].Value)
                {
                    LabeProcessingFile.Text = Convert.ToString(row.Cells["DrawingName"].Value);
                    if (CheckGroup_Print.Checked)
                    {
                        // Printing passes the print selection's text and null; the file outputs
                        // pass their folder with the PDF selection, the DXF coding or the DWG
                        // version.
                        m_bRetPrint &= global::Module1.JobItems_OutputDrawing(m_pJobItems, i, "PRINT", siducPrint.GetText(), null);
                    }
                    if (CheckGroup_PDF.Checked)
                    {
                        m_bRetPDF &= global::Module1.JobItems_OutputDrawing(m_pJobItems, i, "PDF", TXT_PDFPath.Text, siducPDF.GetText());
                    }
                    if (CheckGroup_DXF.Checked)
                    {
                        m_bRetDXF &= global::Module1.JobItems_OutputDrawing(m_pJobItems, i, "DXF", TXT_DxfPath.Text, CB_DxfCoding.Text);
                    }
                    if (CheckGroup_DWG.Checked)
                    {
                        m_bRetDWG &= global::Module1.JobItems_OutputDrawing(m_pJobItems, i, "DWG", TXT_DWGPath.Text, CB_DwgVersion.Text);
                    }
                }
                TSB_ProgressBar.PerformStep();
            }
            LabeProcessingFile.Text = "";
            CloseProgressBar();
        }

        private unsafe void ReleaseUnmanagedResources()
        {
            // The null check and reset let this run more than once without deleting the
            // configuration twice.
            if (m_pDxfConfig != null)
            {
                global::Module1.delete(m_pDxfConfig, 0);
                m_pDxfConfig = null;
            }
        }
    }
}
