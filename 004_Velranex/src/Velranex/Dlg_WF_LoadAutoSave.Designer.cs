using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WF_LoadAutoSave : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView_Job;
        private System.Windows.Forms.Panel panelBar;
        private System.Windows.Forms.Button bStart;
        private System.Windows.Forms.Button bDeleteJobs;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.ListView listView_DateTime;
        private System.Windows.Forms.Label lDates;
        private System.Windows.Forms.Label lText;
        private System.Windows.Forms.Label lJobs;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel PNL_WarningSize;
        private System.Windows.Forms.TextBox TXT_WarningSize;
        private System.Windows.Forms.PictureBox PNG_WarningSize;
        private System.Windows.Forms.Button BTN_UnCheckAll;
        private System.Windows.Forms.Button BTN_CheckAll;
        private System.Windows.Forms.ToolTip toolTip1;
        public void SelectJob(string sJob)
        {
            ListViewItem lviItem = this.listView_Job.FindItemWithText(sJob);
            if ((lviItem != null))
            {
                lviItem.Selected = true;
            }
        }

        public void SelectDate(string sDate)
        {
            int i;
            ListViewItem item;
            string[] sSplit;
            sSplit = global::Module1.FolderDtToDialog(sDate);
            i = 0;
            if ((0 < this.listView_DateTime.Items.Count))
            {
                do
                {
                    item = this.listView_DateTime.Items[i];
                    if (((((string)item.SubItems[0].Text) == ((string)sSplit[0])) && (((string)item.SubItems[1].Text) == ((string)sSplit[1]))))
                    {
                        item.Selected = true;
                        this.listView_DateTime.Select();
                    }
                    i = (i + 1);
                }
                while ((i < this.listView_DateTime.Items.Count));
            }
        }

        private void DisposeComponents()
        {
            System.ComponentModel.IContainer rcomponents;
            rcomponents = this.components;

            if ((rcomponents != null))
            {
                rcomponents.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void Translate()
        {
            HN_Translation dwfdoubleclicking = new HN_Translation("WF_LOAD_AS");
            HN_Translation tltpLoadAutoSave = new HN_Translation("TOOLTIP");
            if ((tltpLoadAutoSave != null))
            {
                toolTip1.SetToolTip(this.bDeleteJobs,tltpLoadAutoSave.TransMess(17,"__Delete"));
            }
            // 
            // listView_DateTime
            // 
            this.listView_DateTime.Columns.Add(dwfdoubleclicking.TransStatic(4,"__Date"), this.listView_DateTime.Width / 2);
            this.listView_DateTime.Columns.Add(dwfdoubleclicking.TransStatic(5,"__Time"), this.listView_DateTime.Width / 2);
            // 
            // listView_Job
            // 
            this.listView_Job.Columns.Add(dwfdoubleclicking.TransStatic(6,"__Job"), (int)(this.listView_Job.Width * 0.65));
            this.listView_Job.Columns.Add(dwfdoubleclicking.TransStatic(7,"__Ver."), (int)(this.listView_Job.Width * 0.35));
            HN_Translation ddialogmain = new HN_Translation("BUTT_TXT");
            if ((ddialogmain != null))
            {
                // 
                // bStart
                // 
                this.bStart.Text = ddialogmain.TransMess(80,"__Load");
                // 
                // bClose
                // 
                this.bClose.Text = ddialogmain.TransMess(9,"__Close");
            }
            dwfdoubleclicking.TranslateLabel(this.lJobs, 2);
            dwfdoubleclicking.TranslateLabel(this.lDates, 3);
            dwfdoubleclicking.TranslateFormTitle(this, 8);
            this.toolTip1.SetToolTip(this.BTN_CheckAll, dwfdoubleclicking.TransStatic(1002, "Check 'To use' for all"));
            this.toolTip1.SetToolTip(this.BTN_UnCheckAll, dwfdoubleclicking.TransStatic(1003, "Uncheck 'To use' for all"));
            if ((dwfdoubleclicking != null))
            {
                dwfdoubleclicking.Dispose();
            }
            if ((ddialogmain != null))
            {
                ddialogmain.Dispose();
            }
            if ((tltpLoadAutoSave != null))
            {
                tltpLoadAutoSave.Dispose();
            }
        }

        private void CheckUncheck(bool bCheck)
        {
            int i;

            i = this.listView_Job.Items.Count - 1;
            if ((0 <= i))
            {
                do
                {
                    this.listView_Job.Items[i].Checked = bCheck;
                    i = (i - 1);
                } while ((0 <= i));
            }

            if ((0 < this.listView_Job.CheckedItems.Count))
            {
                this.bDeleteJobs.Enabled = true;
            }
            else
            {
                this.bDeleteJobs.Enabled = false;
            }
        }

        private void listView_DateTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.listView_DateTime.SelectedItems.Count == 1))
            {
                this.bStart.Enabled = true;
            }
            else
            {
                this.bStart.Enabled = false;
            }
        }

        private void listView_DateTime_DoubleClick(object sender, EventArgs e)
        {
            if ((this.listView_DateTime.SelectedItems.Count == 1))
            {
                this.bStart_Click(null, null);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void listView_DateTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (((e.KeyCode == System.Windows.Forms.Keys.Return) && (this.listView_DateTime.SelectedItems.Count == 1)))
            {
                this.bStart_Click(null, null);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void listView_Job_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.bStart.Enabled = false;
            this.listView_DateTime.Items.Clear();
            if ((0 < this.listView_Job.CheckedItems.Count))
            {
                this.bDeleteJobs.Enabled = true;
            }
            else
            {
                this.bDeleteJobs.Enabled = false;
            }
            this.FillListView_DateTime();
        }

        private void listView_DateTime_Enter(object sender, EventArgs e)
        {

        }

        private void listView_Job_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete))
            {
                this.bDeleteJobs_Click(null, null);
            }
        }

        private void Dlg_WF_LoadAutoSave_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.Escape))
            {
                this.bClose.PerformClick();
            }
        }

        private void listView_Job_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if ((0 < this.listView_Job.CheckedItems.Count))
            {
                this.bDeleteJobs.Enabled = true;
            }
            else
            {
                this.bDeleteJobs.Enabled = false;
            }
        }

        private void BTN_CheckAll_Click(object sender, EventArgs e)
        {
            this.CheckUncheck(true);
        }

        private void BTN_UnCheckAll_Click(object sender, EventArgs e)
        {
            this.CheckUncheck(false);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_LoadAutoSave));
            this.listView_DateTime = new System.Windows.Forms.ListView();
            this.listView_Job = new System.Windows.Forms.ListView();
            this.panelBar = new System.Windows.Forms.Panel();
            this.bStart = new System.Windows.Forms.Button();
            this.bDeleteJobs = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.lDates = new System.Windows.Forms.Label();
            this.lText = new System.Windows.Forms.Label();
            this.lJobs = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.BTN_UnCheckAll = new System.Windows.Forms.Button();
            this.BTN_CheckAll = new System.Windows.Forms.Button();
            this.PNL_WarningSize = new System.Windows.Forms.Panel();
            this.PNG_WarningSize = new System.Windows.Forms.PictureBox();
            this.TXT_WarningSize = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelBar.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.PNL_WarningSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PNG_WarningSize)).BeginInit();
            this.SuspendLayout();
            // 
            // listView_DateTime
            // 
            this.listView_DateTime.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listView_DateTime.Anchor = AnchorStyles.Bottom|AnchorStyles.Top|AnchorStyles.Left;
            this.listView_DateTime.FullRowSelect = true;
            this.listView_DateTime.GridLines = true;
            this.listView_DateTime.Location = new System.Drawing.Point(229, 119);
            this.listView_DateTime.MultiSelect = false;
            this.listView_DateTime.Name = "listView_DateTime";
            this.listView_DateTime.Size = new System.Drawing.Size(212, 365);
            this.listView_DateTime.TabIndex = 3;
            this.listView_DateTime.UseCompatibleStateImageBehavior = false;
            this.listView_DateTime.View = System.Windows.Forms.View.Details;
            this.listView_DateTime.SelectedIndexChanged += new System.EventHandler(this.listView_DateTime_SelectedIndexChanged);
            this.listView_DateTime.DoubleClick += this.listView_DateTime_DoubleClick;
            this.listView_DateTime.Enter += this.listView_DateTime_Enter;
            this.listView_DateTime.KeyDown += this.listView_DateTime_KeyDown;
            // 
            // listView_Job
            // 
            this.listView_Job.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listView_Job.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left;
            this.listView_Job.CheckBoxes = true;
            this.listView_Job.FullRowSelect = true;
            this.listView_Job.GridLines = true;
            this.listView_Job.Location = new System.Drawing.Point(11, 119);
            this.listView_Job.MultiSelect = false;
            this.listView_Job.Name = "listView_Job";
            this.listView_Job.Size = new System.Drawing.Size(210, 365);
            this.listView_Job.TabIndex = 9;
            this.listView_Job.UseCompatibleStateImageBehavior = false;
            this.listView_Job.View = System.Windows.Forms.View.Details;
            this.listView_Job.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_Job_ItemChecked);
            this.listView_Job.SelectedIndexChanged += new System.EventHandler(this.listView_Job_SelectedIndexChanged);
            this.listView_Job.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_Job_KeyDown);
            // 
            // panelBar
            // 
            this.panelBar.BackColor = System.Drawing.SystemColors.Control;
            this.panelBar.Controls.Add(this.bStart);
            this.panelBar.Controls.Add(this.bDeleteJobs);
            this.panelBar.Controls.Add(this.bClose);
            this.panelBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBar.Location = new System.Drawing.Point(0, 487);
            this.panelBar.Name = "panelBar";
            this.panelBar.Size = new System.Drawing.Size(449, 35);
            this.panelBar.TabIndex = 16;
            // 
            // bStart
            // 
            this.bStart.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bStart.BackColor = System.Drawing.Color.Transparent;
            this.bStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bStart.Enabled = false;
            this.bStart.Location = new System.Drawing.Point(282, 6);
            this.bStart.Name = "bStart";
            this.bStart.Size = new System.Drawing.Size(75, 23);
            this.bStart.TabIndex = 1;
            this.bStart.Text = "Start";
            this.bStart.UseVisualStyleBackColor = false;
            this.bStart.Click += new System.EventHandler(this.bStart_Click);
            // 
            // bDeleteJobs
            // 
            this.bDeleteJobs.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bDeleteJobs.BackColor = System.Drawing.Color.Transparent;
            this.bDeleteJobs.Enabled = false;
            this.bDeleteJobs.Image = ((System.Drawing.Image)(resources.GetObject("bDeleteJobs.Image")));
            this.bDeleteJobs.Location = new System.Drawing.Point(12, 7);
            this.bDeleteJobs.Name = "bDeleteJobs";
            this.bDeleteJobs.Size = new System.Drawing.Size(20, 20);
            this.bDeleteJobs.TabIndex = 2;
            this.bDeleteJobs.UseVisualStyleBackColor = false;
            this.bDeleteJobs.Click += new System.EventHandler(this.bDeleteJobs_Click);
            // 
            // bClose
            // 
            this.bClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bClose.BackColor = System.Drawing.Color.Transparent;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Location = new System.Drawing.Point(363, 6);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 0;
            this.bClose.Text = "Close";
            this.bClose.UseVisualStyleBackColor = false;
            // 
            // lDates
            // 
            this.lDates.BackColor = System.Drawing.Color.Transparent;
            this.lDates.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lDates.Location = new System.Drawing.Point(229, 100);
            this.lDates.Name = "lDates";
            this.lDates.Size = new System.Drawing.Size(174, 21);
            this.lDates.TabIndex = 14;
            this.lDates.Text = "Date and time";
            // 
            // lText
            // 
            this.lText.Anchor = AnchorStyles.Top|AnchorStyles.Left| AnchorStyles.Right;
            this.lText.BackColor = System.Drawing.Color.Transparent;
            this.lText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lText.Location = new System.Drawing.Point(11, 12);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(425, 60);
            this.lText.TabIndex = 15;
            // 
            // lJobs
            // 
            this.lJobs.BackColor = System.Drawing.Color.Transparent;
            this.lJobs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lJobs.Location = new System.Drawing.Point(13, 100);
            this.lJobs.Name = "lJobs";
            this.lJobs.Size = new System.Drawing.Size(164, 21);
            this.lJobs.TabIndex = 17;
            this.lJobs.Text = "Jobs";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.BTN_UnCheckAll);
            this.panelMain.Controls.Add(this.BTN_CheckAll);
            this.panelMain.Controls.Add(this.PNL_WarningSize);
            this.panelMain.Controls.Add(this.listView_DateTime);
            this.panelMain.Controls.Add(this.listView_Job);
            this.panelMain.Controls.Add(this.lJobs);
            this.panelMain.Controls.Add(this.lText);
            this.panelMain.Controls.Add(this.lDates);
            this.panelMain.Controls.Add(this.panelBar);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.MinimumSize = new System.Drawing.Size(0, 21);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(449, 522);
            this.panelMain.TabIndex = 40;
            // 
            // BTN_UnCheckAll
            // 
            this.BTN_UnCheckAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_UnCheckAll.BackColor = System.Drawing.Color.Transparent;
            this.BTN_UnCheckAll.Location = new System.Drawing.Point(39, 80);
            this.BTN_UnCheckAll.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_UnCheckAll.MinimumSize = new System.Drawing.Size(20, 20);
            this.BTN_UnCheckAll.Name = "BTN_UnCheckAll";
            this.BTN_UnCheckAll.Size = new System.Drawing.Size(20, 20);
            this.BTN_UnCheckAll.TabIndex = 20;
            this.BTN_UnCheckAll.UseVisualStyleBackColor = false;
            this.BTN_UnCheckAll.Click += new System.EventHandler(this.BTN_UnCheckAll_Click);
            // 
            // BTN_CheckAll
            // 
            this.BTN_CheckAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_CheckAll.BackColor = System.Drawing.Color.Transparent;
            this.BTN_CheckAll.Location = new System.Drawing.Point(13, 80);
            this.BTN_CheckAll.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_CheckAll.MinimumSize = new System.Drawing.Size(20, 20);
            this.BTN_CheckAll.Name = "BTN_CheckAll";
            this.BTN_CheckAll.Size = new System.Drawing.Size(20, 20);
            this.BTN_CheckAll.TabIndex = 19;
            this.BTN_CheckAll.UseVisualStyleBackColor = false;
            this.BTN_CheckAll.Click += new System.EventHandler(this.BTN_CheckAll_Click);
            // 
            // PNL_WarningSize
            // 
            this.PNL_WarningSize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PNL_WarningSize.Controls.Add(this.PNG_WarningSize);
            this.PNL_WarningSize.Controls.Add(this.TXT_WarningSize);
            this.PNL_WarningSize.Location = new System.Drawing.Point(11, 8);
            this.PNL_WarningSize.Name = "PNL_WarningSize";
            this.PNL_WarningSize.Size = new System.Drawing.Size(430, 64);
            this.PNL_WarningSize.TabIndex = 18;
            // 
            // PNG_WarningSize
            // 
            this.PNG_WarningSize.Location = new System.Drawing.Point(18, 4);
            this.PNG_WarningSize.Name = "PNG_WarningSize";
            this.PNG_WarningSize.Size = new System.Drawing.Size(55, 54);
            this.PNG_WarningSize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.PNG_WarningSize.TabIndex = 1;
            this.PNG_WarningSize.TabStop = false;
            // 
            // TXT_WarningSize
            // 
            this.TXT_WarningSize.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_WarningSize.Enabled = false;
            this.TXT_WarningSize.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_WarningSize.Location = new System.Drawing.Point(89, 3);
            this.TXT_WarningSize.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_WarningSize.Multiline = true;
            this.TXT_WarningSize.Name = "TXT_WarningSize";
            this.TXT_WarningSize.Size = new System.Drawing.Size(337, 58);
            this.TXT_WarningSize.TabIndex = 0;
            this.TXT_WarningSize.Text = "__Bakup folder size @(1)Mo is greater than Maximum backup \r\nsize @(2)Mo set in \'G" +
    "eneral options\'.";
            this.TXT_WarningSize.WordWrap = false;
            // 
            // Dlg_WF_LoadAutoSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(449, 522);
            this.Controls.Add(this.panelMain);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(407, 550);
            this.Name = "Dlg_WF_LoadAutoSave";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load AutoSave Backup";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Dlg_WF_LoadAutoSave_KeyDown);
            this.panelBar.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.PNL_WarningSize.ResumeLayout(false);
            this.PNL_WarningSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PNG_WarningSize)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
