using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The jobs the program saved automatically: one folder per job in the auto-save folder, one
    /// folder per save in it, named after its date and time. A save is loaded again; checked jobs
    /// are deleted with all their saves.
    /// </summary>
    public partial class Dlg_WF_LoadAutoSave
    {
        private readonly HN_Manager m_pManager;
        private readonly string m_sAutoSaveFolder;

        public Dlg_WF_LoadAutoSave(HN_Manager manager)
        {
            InitializeComponent();
            m_pManager = manager;
            m_sAutoSaveFolder = global::Module1.AutoSave_Folder();
            Translate();
            FillListView_Job();
            // The size warning shows only when the saves take more than the maximum the kernel keeps (Mo).
            long size = Directory.Exists(m_sAutoSaveFolder) ? new DirectoryInfo(m_sAutoSaveFolder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length) : 0;
            long maximum = global::Module1.AutoSave_MaxSize();
            PNL_WarningSize.Visible = size > maximum * 1024 * 1024;
            TXT_WarningSize.Text = TXT_WarningSize.Text.Replace("@(1)", (size / 1048576.0).ToString("0.#")).Replace("@(2)", maximum.ToString());
        }

        /// <summary>The folder of the save chosen, once it was loaded.</summary>
        public string LoadedSave { get; private set; }

        private void FillListView_Job()
        {
            listView_Job.Items.Clear();
            if (!Directory.Exists(m_sAutoSaveFolder))
            {
                return;
            }
            foreach (string job in Directory.GetDirectories(m_sAutoSaveFolder))
            {
                ListViewItem item = new ListViewItem(Path.GetFileName(job));
                item.SubItems.Add(Directory.GetDirectories(job).Length.ToString());
                listView_Job.Items.Add(item);
            }
        }

        /// <summary>The saves of the job chosen, as date and time.</summary>
        private void FillListView_DateTime()
        {
            listView_DateTime.Items.Clear();
            if (listView_Job.SelectedItems.Count != 1)
            {
                return;
            }
            foreach (string save in Directory.GetDirectories(Path.Combine(m_sAutoSaveFolder, listView_Job.SelectedItems[0].Text)))
            {
                string[] dateAndTime = global::Module1.FolderDtToDialog(Path.GetFileName(save));
                listView_DateTime.Items.Add(new ListViewItem(dateAndTime) { Tag = save });
            }
        }

        private void bStart_Click(object sender, EventArgs e)
        {
            if (listView_DateTime.SelectedItems.Count == 1)
            {
                LoadedSave = (string)listView_DateTime.SelectedItems[0].Tag;
                global::Module1.AutoSave_Load(LoadedSave);
                DialogResult = DialogResult.OK;
            }
        }

        private void bDeleteJobs_Click(object sender, EventArgs e)
        {
            if (listView_Job.CheckedItems.Count == 0 || MessageBox.Show(this, toolTip1.GetToolTip(bDeleteJobs) + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            foreach (ListViewItem job in listView_Job.CheckedItems)
            {
                Directory.Delete(Path.Combine(m_sAutoSaveFolder, job.Text), true);
            }
            FillListView_Job();
            listView_DateTime.Items.Clear();
            bDeleteJobs.Enabled = false;
        }
    }
}
