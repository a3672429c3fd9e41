/*
 * Lists report configurations with check boxes and stores the ids that are checked. The
 * constructor reads the selected and available id lists from Module1 and gets the configurations
 * from the main form's GetConfs. It checks those whose Id is in the selected list. OK collects the
 * checked ids in list order and stores them. When printing was asked for and a job is being
 * edited, OK also prints that job with the same ids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The report configurations "print all documents" prints, chosen among those the permanent
    /// data offers. With print set the chosen documents of the current job are printed on OK;
    /// otherwise only the choice is kept.
    /// </summary>
    public class Dlg_WF_PrintAllDocuments : Form
    {
        private readonly HN_Manager m_pManager;
        /// <summary>
        /// Chosen by the caller; without it OK only stores the choice.
        /// </summary>
        private readonly bool m_bPrint;
        private CheckedListBox clbDocuments;
        private FlowLayoutPanel flpButtons;
        private Button btnOK;
        private Button btnCancel;

        public Dlg_WF_PrintAllDocuments(HN_Manager manager, bool print)
        {
            m_pManager = manager;
            m_bPrint = print;
            InitializeComponent();
            using (HN_Translation tr = new HN_Translation("WF_PRINTALL"))
            {
                Text = tr.TransStatic(0, Text);
                btnOK.Text = tr.TransDefButton(1, btnOK.Text);
                btnCancel.Text = tr.TransDefButton(2, btnCancel.Text);
            }
            List<int> selected = new List<int>(global::Module1.PrintAllDocuments_SelectedIds());
            List<int> available = new List<int>(global::Module1.PrintAllDocuments_AvailableIds());
            // If the manager is null or its DlgMain is not a Dlg_WF_Main, the list stays empty,
            // and OK then stores an empty selection.
            if (manager?.DlgMain is Dlg_WF_Main form)
            {
                foreach (IReport_ConfigurationItem configuration in form.GetConfs(selected, available))
                {
                    // Entries start checked when their Id is in the stored selection; others start
                    // unchecked.
                    clbDocuments.Items.Add(new ConfigurationEntry(configuration), selected.Contains(configuration.Id));
                }
            }
        }

        /// <summary>A configuration as the list shows it.</summary>
        private class ConfigurationEntry
        {
            public ConfigurationEntry(IReport_ConfigurationItem configuration)
            {
                Configuration = configuration;
            }

            public IReport_ConfigurationItem Configuration { get; }

            public override string ToString()
            {
                return Configuration.ToString();
            }
        }

        private void InitializeComponent()
        {
            this.clbDocuments = new CheckedListBox();
            this.flpButtons = new FlowLayoutPanel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.clbDocuments.Name = "clbDocuments";
            this.clbDocuments.Dock = DockStyle.Fill;
            this.clbDocuments.CheckOnClick = true;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "__OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Click += new EventHandler(this.OnOkClicked);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "__Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.flpButtons.Dock = DockStyle.Bottom;
            this.flpButtons.AutoSize = true;
            this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnOK);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 300);
            this.Controls.Add(this.clbDocuments);
            this.Controls.Add(this.flpButtons);
            this.Name = "Dlg_WF_PrintAllDocuments";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "__Print all documents";
            this.ResumeLayout(false);
        }

        private unsafe void OnOkClicked(object sender, EventArgs e)
        {
            List<int> ids = new List<int>();
            // CheckedItems follows the list order, so the stored ids keep the order of the
            // entries.
            foreach (ConfigurationEntry entry in clbDocuments.CheckedItems)
            {
                ids.Add(entry.Configuration.Id);
            }
            // Stored even when m_bPrint is false.
            global::Module1.PrintAllDocuments_SetSelectedIds(ids.ToArray());
            // Without a current job only the selection is stored.
            if (m_bPrint && m_pManager?.CurrentEditedJob != null)
            {
                global::Module1.PrintAllDocuments_Print(m_pManager.CurrentEditedJob.GetJob(), ids.ToArray());
            }
        }
    }
}
