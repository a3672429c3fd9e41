/*
 * A Windows Forms dialog that lets the user pick a family template file and then imports a project
 * fetched from a service into a Revit document, all within one transaction. The caller must set
 * RevitDoc before the user clicks Import Model, or the click only shows a message. Browse opens a
 * file dialog that starts at the text box's current path and writes the chosen path back only on
 * OK. Import fetches the project, writes a serialized XML copy to disk when the project is
 * serializable, and then passes it to Importer. Any exception is shown and the transaction is
 * rolled back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;



namespace QuateRex
{
    /// <summary>
    /// Form to import a DRAVATROProject
    /// </summary>
    public class FormImport : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Button bnImportModel;
        private TextBox txtFamilyTemplate;
        private Button bnBrowse;        
        /// <summary>
        /// Target document for the import, supplied by the caller through RevitDoc and never
        /// disposed by this form.
        /// </summary>
        Autodesk.Revit.DB.Document m_revitDoc;

        /// <summary>
        /// Cleanup all mem hogs
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released, and only on an explicit dispose, not during
            // finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.bnImportModel = new System.Windows.Forms.Button();
            this.txtFamilyTemplate = new System.Windows.Forms.TextBox();
            this.bnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bnImportModel
            // 
            this.bnImportModel.Location = new System.Drawing.Point(12, 38);
            this.bnImportModel.Name = "bnImportModel";
            this.bnImportModel.Size = new System.Drawing.Size(120, 23);
            this.bnImportModel.TabIndex = 0;
            this.bnImportModel.Text = "Import Model";
            this.bnImportModel.UseVisualStyleBackColor = true;
            this.bnImportModel.Click += new System.EventHandler(this.bnImportModel_Click);
            // 
            // txtFamilyTemplate
            // 
            this.txtFamilyTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFamilyTemplate.Location = new System.Drawing.Point(12, 12);
            this.txtFamilyTemplate.Name = "txtFamilyTemplate";
            this.txtFamilyTemplate.Size = new System.Drawing.Size(593, 20);
            this.txtFamilyTemplate.TabIndex = 1;
            this.txtFamilyTemplate.Text = "C:\\Dokumente und Einstellungen\\All Users\\Anwendungsdaten\\Autodesk\\RAC 2010\\Metric " +
                "Templates\\Metric Column.rft";
            // 
            // bnBrowse
            // 
            this.bnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bnBrowse.Location = new System.Drawing.Point(611, 10);
            this.bnBrowse.Name = "bnBrowse";
            this.bnBrowse.Size = new System.Drawing.Size(75, 23);
            this.bnBrowse.TabIndex = 2;
            this.bnBrowse.Text = "Browse";
            this.bnBrowse.UseVisualStyleBackColor = true;
            this.bnBrowse.Click += new System.EventHandler(this.bnBrowse_Click);
            // 
            // FormImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 72);
            this.Controls.Add(this.bnBrowse);
            this.Controls.Add(this.txtFamilyTemplate);
            this.Controls.Add(this.bnImportModel);
            this.Name = "FormImport";
            this.Text = "Import Model";
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        /// <summary>
        /// Must be assigned before Import Model is clicked, because the click handler refuses to
        /// run while this is null.
        /// </summary>
        public Autodesk.Revit.DB.Document RevitDoc
        {
            set { m_revitDoc = value; }
            get { return m_revitDoc; }
        }



        public FormImport()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Starting as null makes a form shown without a document refuse to import.
            m_revitDoc = null;
        }


        /// <summary>
        /// Select a filename dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnBrowse_Click(object sender, EventArgs e)
        {
            using( OpenFileDialog ofDlg = new OpenFileDialog() ) 
            {
                ofDlg.Title = "Select Family Template";
                ofDlg.Filter = "Family Template File(*.rft)|*.rft";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not change relative path resolution elsewhere.
                ofDlg.RestoreDirectory = true;
                ofDlg.FileName = this.txtFamilyTemplate.Text;
                // Cancel leaves the text box unchanged.
                if( DialogResult.OK == ofDlg.ShowDialog() )
                {
                    this.txtFamilyTemplate.Text = ofDlg.FileName;
                }
            }
        }


        private void bnImportModel_Click(object sender, System.EventArgs e)
        {
            // Get the current DRAVATROProject from service.
            if (m_revitDoc == null)
            {
                // Returning here means no transaction is ever created for a missing document.
                System.Windows.Forms.MessageBox.Show("No Revit document active!");
                return;
            }

            Autodesk.Revit.DB.Transaction createTransaction = new Autodesk.Revit.DB.Transaction(m_revitDoc);
            // Fetch, debug export and import all run inside this one transaction, so any exception
            // escaping them rolls back every change to the document. Commit is reached only after
            // ImportProject returns.
            if (Autodesk.Revit.DB.TransactionStatus.Started == createTransaction.Start("ImportDravatroModel"))
            {
                try
                {
                    // export xml for debugging purposes
                    RennoTix.DRAVATROProject dravatroProject = DRAVATRORevitApp.DRAVATROService.DRAVATROServiceClient.GetDRAVATROConstruction("dummyConstructionId");
                    // The XML dump is written only for a serializable project; either way the
                    // import below still runs.
                    if (RennoTix.WcfSerializationHelpers.IsWcfSerializable(dravatroProject))
                    {
                        string xml = RennoTix.WcfSerializationHelpers.WcfSerializeToString<RennoTix.DRAVATROProject>(dravatroProject);
                        try
                        {
                            // Passing false overwrites any existing file, and the file is written
                            // in UTF-16 because of Encoding.Unicode.
                            System.IO.TextWriter xmlStream = new System.IO.StreamWriter("c:/projekte/tmp/project.xml", false, System.Text.Encoding.Unicode);
                            xmlStream.Write(xml);
                            xmlStream.Close();
                        }
                        catch (System.IO.IOException)
                        {
                            // The debug file is optional; the import continues without it.
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // The debug file is optional; the import continues without it.
                        }
                    }
                    else
                    {
                        // This message is informational only: execution falls through to the
                        // import.
                        MessageBox.Show("Error : Project not serializable");
                    }

                    Importer importer = new Importer();
                    {
                        // The identity transform imports elements at their own coordinates without
                        // any offset or rotation.
                        importer.ImportProject(dravatroProject, m_revitDoc, Autodesk.Revit.DB.Transform.Identity);
                    };
                    createTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // The error is reported before RollBack, so the message appears while the
                    // transaction is still open.
                    DRAVATRORevitApp.Show(ex);
                    createTransaction.RollBack();
                }
            }
            else
            {
                // The handler reaches this branch only when Start did not return Started, so the
                // document was not changed.
                System.Windows.Forms.MessageBox.Show("Could not start transaction!");
            }
        }

    }
}
