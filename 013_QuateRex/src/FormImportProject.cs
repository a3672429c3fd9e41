/*
 * Lets the user pick a construction XML file, build a material mapping for it and import it into
 * the Revit document inside one transaction. Choosing a file reads the project, collects its
 * material names into a mapping, merges in the mapping file named in the registry, and points any
 * Revit material missing from the document at _DefaultMaterial. The Materials button hands that
 * mapping to FormMaterial for editing, and StartImport passes the project, mapping and check boxes
 * to Importer. RevitDoc must be set before the form is shown, because the Load handler reads the
 * document's materials and the file selection depends on that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace QuateRex
{
    public partial class FormImportProject : Form
    {
        Autodesk.Revit.DB.Document m_revitDoc;
        Dictionary<RennoTix.DRAVATROProfileType, string> m_profiles;
        MaterialMapping m_materialMapping;
        MaterialMapping m_materialMappingFromProject;
        RennoTix.DRAVATROProject m_project;
        string m_projectPath;
        SortedDictionary<string, string> m_availableMaterials;
        string m_mappingFileName;

        #region Properties

        public Autodesk.Revit.DB.Document RevitDoc
        {
            get { return m_revitDoc; } set { m_revitDoc = value; }
        }

        #endregion

        #region methods

        public FormImportProject()
        {
            InitializeComponent();
            m_revitDoc = null;
            m_profiles = null;
            m_project = null;
            m_materialMapping = null;
            m_availableMaterials = null;
            // The mapping file name is taken from the registry when the form is built; the Load
            // handler shows it in MappingName.
            m_mappingFileName = MaterialMapping.ReadMaterialMappingFilenameFromRegistry();
            m_projectPath = "";
        }

        void bnImportTestModel_Click(object sender, EventArgs e)
        {
            if (m_revitDoc == null)
            {
                MessageBox.Show("Revit Application not set!");
                return;
            }

            // All changes the importer makes go into one transaction, so they are committed
            // together or rolled back together.
            Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(m_revitDoc);
            if (trans.Start("ImportDravatroModel") == Autodesk.Revit.DB.TransactionStatus.Started)
            {
                try
                {
                    Importer importer = new Importer();
                    // The progress bar is passed in so the importer can report its progress on
                    // this form.
                    importer.ImportProject(m_projectPath, m_project, m_materialMapping, m_revitDoc, UpdateConstructions.Checked, ImportFineRepresentation.Checked, ImportProgressBar);
                    trans.Commit();
                }
                catch (Exception Ex)
                {
                    DRAVATRORevitApp.Show(Ex);
                    // Rolling back discards whatever the importer had already changed before the
                    // exception.
                    trans.RollBack();
                }
            }
            else
            {
                MessageBox.Show("Could not start transaction!");
            }

            // The form closes in every case: after a commit, after a rollback, or when the
            // transaction could not start.
            Close();
        }

        void Materials_Click(object sender, EventArgs e)
        {
            // The form is TopMost, so it is hidden while FormMaterial is open and shown again
            // afterwards, even if that form throws.
            Hide();

            try
            {
                FormMaterial form = new FormMaterial();
                form.InitControls(m_materialMapping, m_availableMaterials);
                form.ShowDialog();
                MaterialMapping mapping = form.MappingResult();
                if (mapping != null)
                {
                    m_materialMapping = mapping;
                    // The name is read again from the registry so the label shows whatever mapping
                    // file the registry now holds.
                    m_mappingFileName = MaterialMapping.ReadMaterialMappingFilenameFromRegistry();
                    MappingName.Text = m_mappingFileName;
                }
            }
            catch (Exception)
            {
            }

            Show();
        }

        void SelectConstruction_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            openFileDlg.FilterIndex = 1;

            // The dialog opens in an Import folder beside the assembly that contains Importer.
            string workingDirectory = Path.GetDirectoryName(typeof(Importer).Assembly.Location);
            workingDirectory = Path.Combine(workingDirectory, "Import");
            openFileDlg.InitialDirectory = workingDirectory;
            openFileDlg.RestoreDirectory = true;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // parse file based event
                m_project = RennoTix.WcfSerializationHelpers.ReadProjectFromFile(openFileDlg.FileName);
            }
            else
            {
                return;
            }

            if (m_project != null)
            {
                // The project's folder is kept for the collector and the importer.
                m_projectPath = Path.GetDirectoryName(openFileDlg.FileName);
                // Traverse the project and look for all materials:
                MaterialCollector collector = new MaterialCollector(m_projectPath);
                RennoTix.DRAVATROStructureTraverser traverser = new RennoTix.DRAVATROStructureTraverser(collector);
                // An invalid project is reported, but the mapping is still built from whatever the
                // collector gathered.
                if (!traverser.Traverse(m_project))
                {
                    MessageBox.Show("Error : Project not valid");
                }

                m_materialMappingFromProject = new MaterialMapping();
                var numItems = collector.MaterialNames().Count;
                for (var item = 0; item < numItems; item++)
                {
                    // Each collected name pair is copied into a mapping of its own before it is
                    // merged.
                    m_materialMappingFromProject.AddEntry(collector.MaterialNames().ElementAt(item).Key, collector.MaterialNames().ElementAt(item).Value);
                }

                m_materialMapping = new MaterialMapping();
                m_materialMapping.AddMapping(m_materialMappingFromProject);
                // Entries from the registry's mapping file are merged after the project's own
                // names; with no file name only the project's names are used.
                if (!String.IsNullOrEmpty(m_mappingFileName))
                {
                    // Returns true if the file exists but cannot be opened for read and write.
                    FileLocked(m_mappingFileName); // check if locked
                    MaterialMapping mappingFromFile = MaterialMapping.ReadMaterialMappingFromFile(m_mappingFileName);
                    FileLocked(m_mappingFileName); // check if locked
                    m_materialMapping.AddMapping(mappingFromFile);
                }
                // Check if Materials are available  - if not use default to avoid exceptions
                int numMats = m_materialMapping.NumEntries();
                for (int iMat = 0; iMat < numMats; iMat++)
                {
                    string refMat, material;
                    m_materialMapping.GetEntryPairAt(iMat, out refMat, out material);
                    // m_availableMaterials is built in the Load handler, so this runs only after
                    // the form has loaded. For example, a pair ("Alu", "Aluminium") in a document
                    // with no Aluminium material is mapped to ("Alu", "_DefaultMaterial") instead.
                    if (!m_availableMaterials.ContainsKey(material))
                    {
                        m_materialMapping.AddEntry(refMat, "_DefaultMaterial");
                    }
                }
                Filename.Text = openFileDlg.FileName;
                // Import and material editing become possible only once a project has been read.
                StartImport.Enabled = true;
                Materials.Enabled = true;
            }
            else
            {
                Filename.Text = "Select construction ...";
                StartImport.Enabled = false;
                Materials.Enabled = false;

            }
        }

        public bool FileLocked(string filename)
        {
            // A missing file counts as not locked.
            if (!File.Exists(filename))
                return false;

            //try and open the file for read/write, locking it from other access
            try
            {
                // Opening for read and write fails if another process holds the file or it cannot
                // be written; the stream is closed again at once.
                FileStream fs = System.IO.File.Open(filename, FileMode.Open, FileAccess.ReadWrite);
                fs.Close();
            }
            catch
            {
                return true;
            }
            return false;
        }

        void FormImportProject_Load(object sender, EventArgs e)
        {
            MappingName.Text = m_mappingFileName;

            // create Material List from Doc       
            m_availableMaterials = new SortedDictionary<string, string>();
            // _DefaultMaterial is added first so the fallback used in the file selection is always
            // in the list.
            m_availableMaterials.Add("_DefaultMaterial", "_DefaultMaterial");
            foreach (Autodesk.Revit.DB.Material revitMat in m_revitDoc.Settings.Materials)
            {
                // The indexer is used rather than Add, so a repeated name or a document material
                // called _DefaultMaterial does not throw.
                m_availableMaterials[revitMat.Name] = revitMat.Name;
            }
        }
        #endregion
    }
}
