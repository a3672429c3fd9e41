/*
 * Edits a material mapping with a combo box of DRAVATRO names, a list view of name pairs and a
 * combo box of Revit materials. InitControls must be called before the form is shown, since the
 * Load handler reads both the mapping and the list of available materials. Selecting a row or a
 * DRAVATRO name keeps the other two controls in step, and picking a new Revit material changes the
 * mapping and rebuilds the controls. Loading a file replaces the mapping; saving writes it if a
 * file is chosen and closes the form, and MappingResult returns the mapping the form holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuateRex
{
    public partial class FormMaterial : Form
    {
        /// <summary>
        /// -1 means no row is selected; the Load handler sets it to 0 when the mapping has entries.
        /// </summary>
        int m_selectedIndex = -1;

        MaterialMapping m_mapping;
        MaterialMapping m_result;

        SortedDictionary<string, string> m_availableMaterials;
        /// <summary>
        /// Add throws on a repeated DRAVATRO name, so mapping entries must have distinct names.
        /// </summary>
        Dictionary<string, int> m_DRAVATRONameToIndex;
        /// <summary>
        /// Maps each Revit material name to its position in RevitMaterialSelect.
        /// </summary>
        Dictionary<string, int> m_RevitNameToIndex;

        #region Methods

        public FormMaterial()
        {
            m_mapping = null;

            InitializeComponent();

            // columns
            MaterialMappingListView.Columns.Add("DRAVATRO Material", 30, HorizontalAlignment.Left);  //Add column headers
            MaterialMappingListView.Columns.Add("Revit Material", 30, HorizontalAlignment.Right);
        }

        public void InitControls(MaterialMapping mapping, SortedDictionary<string, string> availableMaterials)
        {
            m_mapping = mapping;
            m_availableMaterials = availableMaterials;
        }

        public void UpdateControls()
        {
            // Both controls are rebuilt from the mapping in its own order, but the list view sorts
            // ascending, so row order and combo order can differ; the dictionary keeps each name's
            // combo position. With entries "Wood", "Alu" the combo holds Wood at 0 and Alu at 1,
            // while the list shows Alu first.
            m_DRAVATRONameToIndex = new Dictionary<string, int>();

            DRAVATROMaterialSelect.Items.Clear();
            MaterialMappingListView.Items.Clear();
            int numItems = m_mapping.NumEntries();
            for (int iItem = 0; iItem < numItems; iItem++)
            {
                string refMat = null;
                string material = null;
                m_mapping.GetEntryPairAt(iItem, out refMat, out material);
                DRAVATROMaterialSelect.Items.Add(refMat);
                m_DRAVATRONameToIndex.Add(refMat, DRAVATROMaterialSelect.Items.Count - 1);

                ListViewItem viewItem = MaterialMappingListView.Items.Add(refMat, 0);
                viewItem.SubItems.Add(material);
            }
        }

        public MaterialMapping MappingResult()
        {
            return m_mapping;
        }


        #endregion

        #region event handling


        void UpdateSelection(bool updateListView)
        {
            // Selection events can fire before the window handle exists.
            if (IsHandleCreated == false)
                return; // to do not crash while form not initialized properly

            if (updateListView)
            {
                MaterialMappingListView.SelectedIndices.Clear();
                string selectedName = DRAVATROMaterialSelect.Items[m_selectedIndex].ToString();
                // First finds a row because combo items and rows come from the same entries.
                MaterialMappingListView.Items.Cast<ListViewItem>().First(item => item.Text == selectedName).Selected = true;
            }
            DRAVATROMaterialSelect.SelectedIndex = m_selectedIndex;

            // A list view row must be selected here, either by the caller or by the step above.
            ListViewItem itemOne = MaterialMappingListView.SelectedItems[0];
            string subitemOne = itemOne.SubItems[1].Text;
            // IndexOf gives -1 for a Revit material not in the combo, which clears the combo's
            // selection.
            int revitIndex = RevitMaterialSelect.Items.IndexOf(subitemOne);
            RevitMaterialSelect.SelectedIndex = revitIndex;

        
        }

        void MaterialMappingListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting the old row raises this event with nothing selected; only the event with
            // one selected row is handled.
            if (MaterialMappingListView.SelectedIndices.Count == 1)
            {
                m_selectedIndex = m_DRAVATRONameToIndex[MaterialMappingListView.SelectedItems[0].Text];
                UpdateSelection(false);
            }
        }

        void LoadMapping_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "mapping.xml files (*.mapping.xml)|*.mapping.xml|All files (*.*)|*.*";
            openFileDlg.FilterIndex = 1;
            openFileDlg.RestoreDirectory = true;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // The loaded file replaces the whole mapping, not just matching entries.
                m_mapping = MaterialMapping.ReadMaterialMappingFromFile(openFileDlg.FileName);
                UpdateControls();
            }
        }

        void SaveMapping_Click(object sender, EventArgs e)
        {
            //Open a Dialog Window and ask for the filename to save to:
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "mapping.xml files (*.mapping.xml)|*.mapping.xml|All files (*.*)|*.*";
            saveFileDlg.FilterIndex = 1;
            saveFileDlg.RestoreDirectory = true;
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                m_mapping.WriteToFile(saveFileDlg.FileName);
            }
            // The result is set and the form closes even when the save dialog is cancelled.
            m_result = m_mapping;
            Close();
        }

        void DRAVATROMaterialSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedIndex = DRAVATROMaterialSelect.SelectedIndex;
            UpdateSelection(true);
        }

        void RevitMaterialSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check if valid change - if so change mapping
            string dravatroMaterial = DRAVATROMaterialSelect.SelectedItem.ToString();
            string revitMaterial = RevitMaterialSelect.SelectedItem.ToString();
            string oldRevitMaterial = m_mapping.GetEntry(dravatroMaterial);
            // Only entries that already have a Revit material can be changed. If Wood maps to Oak,
            // choosing Oak again does nothing, while choosing Pine updates the entry and rebuilds
            // the controls.
            if ((!String.IsNullOrEmpty(oldRevitMaterial)) &&                            // Old one exists
                (!String.IsNullOrEmpty(revitMaterial)) &&                               // new Selection valid
                revitMaterial != oldRevitMaterial)                                      // if it is a valid change
            {
                m_mapping.AddEntry(dravatroMaterial, revitMaterial);
                UpdateControls();
            }

        }
        void FormMaterial_Load(object sender, EventArgs e)
        {
            m_RevitNameToIndex = new Dictionary<string, int>();
            UpdateControls();

            // SortedDictionary enumerates keys in order, so the Revit combo lists materials
            // alphabetically.
            int numMat = m_availableMaterials.Count;
            for (int iMat = 0; iMat < numMat; iMat++)
            {
                RevitMaterialSelect.Items.Add(m_availableMaterials.ElementAt(iMat).Key);
                m_RevitNameToIndex.Add(m_availableMaterials.ElementAt(iMat).Key, RevitMaterialSelect.Items.Count - 1);
            }

            // UpdateSelection reads the DRAVATRO combo item at m_selectedIndex, so the first entry
            // is selected only when the mapping has entries.
            if (m_mapping.NumEntries() > 0)
            {
                m_selectedIndex = 0;
                UpdateSelection(true);
            }
        }
        #endregion
    }
}
