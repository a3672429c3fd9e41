/*
 * Provides a panel for choosing a wind zone and a terrain category, and turns the checked radio
 * buttons into integer codes and back. Wind zones 1 to 4 are picked directly; in the city mode the
 * zone comes from a district picked through linked state and city combo boxes filled from an
 * HN_GermanDepartments instance. The Load event fills the state combo, and selecting a state
 * rebuilds the city combo. MakeTranslation stores the translator that the Trans_ methods and the
 * combo fills use, so combo text is translated only if it runs before Load. Clicking the map
 * picture or zoom button opens a modal map dialog whose region clicks check the matching zone
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;
using EvnoroComponents;

namespace WindLoad
{
    internal class DLG_StandardMethodView : UserControl
    {
        /// <summary>
        /// Stays null until MakeTranslation gets a non-null translator; while null,
        /// Trans_TerrainCat and Trans_WindZone return null and the combo fills show raw department
        /// names.
        /// </summary>
        private HN_Translator m_translator=null;
        /// <summary>
        /// Kept only to be passed, together with m_close_name, to each map dialog this control
        /// opens.
        /// </summary>
        private string m_caption;
        /// <summary>
        /// Holds the state and district list behind both combos and the city-mode zone lookup; this
        /// control creates it and disposes it.
        /// </summary>
        private HN_GermanDepartments m_Departments;

        public DLG_StandardMethodView(string caption, string close_name)
        {
            InitializeComponent();

            this.m_caption = caption;
            this.m_close_name = close_name;

            m_Departments = new HN_GermanDepartments();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the components or the
            // department list throws.
            try
            {
                if(disposing)
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }

                    if(m_Departments != null)
                    {
                        m_Departments.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Gets the wind zone from the dialog.
        /// </summary>
        /// <returns>Wind Zone</returns>
        public int GetWindZone()
        {
            // The first checked button wins; zones 1 to 4 map directly. In city mode the zone is
            // read from the district whose id is in the selected city item's Tag, e.g. a Tag of 17
            // gives GetDistrict(17).getZone(). The result is -1 when no city is selected or no
            // button is checked.
            if (this.velranexRadioButtonWindZone1.Checked == true)
                return 1;
            if (this.velranexRadioButtonWindZone2.Checked == true)
                return 2;
            if (this.velranexRadioButtonWindZone3.Checked == true)
                return 3;
            if (this.velranexRadioButtonWindZone4.Checked == true)
                return 4;
            if (this.velranexRadioButtonWindZoneUnset.Checked == true)
            {
                ComboItem item = (ComboItem)this.velranexComboBoxCity.SelectedItem;

                if (item != null)
                {
                    int cityID = (int)item.Tag;
                    return m_Departments.GetDistrict(cityID).getZone();
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Gets the terrain category from the dialog.
        /// </summary>
        /// <returns>Terrain category</returns>
        public int GetTerraincategory()
        {
            // The four buttons map to codes 0, 2, 4 and 5, which SetTerrainCategory accepts back;
            // 6 is returned when none is checked. Example: the third button gives 4.
            if (this.velranexRadioButtonTerrCat1.Checked == true)
                return 0;
            if (this.velranexRadioButtonTerrCat2.Checked == true)
                return 2;
            if (this.velranexRadioButtonTerrCat3.Checked == true)
                return 4;
            if (this.velranexRadioButtonTerrCat4.Checked == true)
                return 5;

            return 6;
        }

        /// <summary>
        /// Gets the city code from the dialog.
        /// </summary>
        /// <returns>city</returns>
        public int GetCity()
        {
            // The city id is reported only in city mode; with a fixed zone checked, or no city
            // selected, the result is -1.
            if (this.velranexRadioButtonWindZoneUnset.Checked == true)
            {
                ComboItem item = (ComboItem)this.velranexComboBoxCity.SelectedItem;

                if (item == null)
                    return -1;

                return (int)item.Tag;
            }
            return -1;
        }

        /// <summary>
        /// Gets the state code from the dialog.
        /// </summary>
        /// <returns>state</returns>
        public int GetState()
        {
            // Reads the state id from the Tag of the selected state item, which FillComboboxes set
            // to the department id.
            if (this.velranexRadioButtonWindZoneUnset.Checked == true)
            {
                ComboItem item = (ComboItem)this.velranexComboBoxState.SelectedItem;

                return (int)item.Tag;
            }
            return -1;
        }

        /// <summary>
        /// Gets the translation id of the selected city.
        /// </summary>
        /// <returns>id</returns>
        public int GetTransID()
        {
            // The result is -1 in three cases: no city selected, no district found for the city
            // id, or no translation data for the district's code.
            if (GetCity() < 0)
                return -1;

            HN_Department district = m_Departments.GetDistrict(GetCity());

            if (district == null)
                return -1;

            TranslationData data = m_translator.GetTranslationData(district.getCode());

            if (data == null)
                return -1;

            return data.TransID;
        }

        /// <summary>
        /// Gets the translation group of the selected city.
        /// </summary>
        /// <returns>area</returns>
        public string GetTransArea()
        {
            // The two markers differ: "???" means no city is selected, and an empty string means
            // the district or its translation data was not found.
            if (GetCity() < 0)
                return "???";

            HN_Department district = m_Departments.GetDistrict(GetCity());

            if (district == null)
                return "";

            TranslationData data = m_translator.GetTranslationData(district.getCode());

            if (data == null)
                return "";

            return data.TransGroup;
        }

        /// <summary>
        /// Gets the translation data of the selected state.
        /// </summary>
        /// <returns>translation data</returns>
        public TranslationData Trans_Canton()
        {
            // Searches the department list for the entry whose id equals the selected state id and
            // looks up its translation data by its code. The result is null when no state is
            // selected or no entry matches.
            if (GetState() < 0)
                return null;

            foreach (HN_Department department in m_Departments.GetDepartmentsList())
            {
                if (department.GetId() == GetState())
                    return m_translator.GetTranslationData(department.getCode());
            }

            return null;
        }

        /// <summary>
        /// Gets the translation data of the selected terrain category.
        /// </summary>
        /// <returns>translation data</returns>
        public TranslationData Trans_TerrainCat()
        {
            if (m_translator == null)
                return null;

            // The checked button's control Name is the translation key, the same key
            // MakeTranslation uses for its caption; the key stays null if no button is checked.
            string TranslationGroup = null;

            if (this.velranexRadioButtonTerrCat1.Checked == true)
                TranslationGroup = this.velranexRadioButtonTerrCat1.Name;
            else if (this.velranexRadioButtonTerrCat2.Checked == true)
                TranslationGroup = this.velranexRadioButtonTerrCat2.Name;
            else if (this.velranexRadioButtonTerrCat3.Checked == true)
                TranslationGroup = this.velranexRadioButtonTerrCat3.Name;
            else if (this.velranexRadioButtonTerrCat4.Checked == true)
                TranslationGroup = this.velranexRadioButtonTerrCat4.Name;

            return m_translator.GetTranslationData(TranslationGroup);
        }

        /// <summary>
        /// Gets the translation data of the selected wind zone.
        /// </summary>
        /// <returns>translation data</returns>
        public TranslationData Trans_WindZone()
        {
            if (m_translator == null)
                return null;

            // Same lookup as Trans_TerrainCat, with the city-mode button as a fifth possible key.
            string TranslationGroup = null;
            if (this.velranexRadioButtonWindZone1.Checked == true)
                TranslationGroup = this.velranexRadioButtonWindZone1.Name;
            else if (this.velranexRadioButtonWindZone2.Checked == true)
                TranslationGroup = this.velranexRadioButtonWindZone2.Name;
            else if (this.velranexRadioButtonWindZone3.Checked == true)
                TranslationGroup = this.velranexRadioButtonWindZone3.Name;
            else if (this.velranexRadioButtonWindZone4.Checked == true)
                TranslationGroup = this.velranexRadioButtonWindZone4.Name;
            else if (this.velranexRadioButtonWindZoneUnset.Checked == true)
                TranslationGroup = this.velranexRadioButtonWindZoneUnset.Name;

            return m_translator.GetTranslationData(TranslationGroup);
        }

        /// <summary>
        /// Sets the wind zone using zone from dialog.
        /// </summary>
        /// <param name="zone">Wind Zone</param>
        public void SetWindZone(int zone)
        {
            // Zone 5 selects city mode, though GetWindZone then reports the district's zone rather
            // than 5. Any other value keeps the current selection. ToggleCityState is called here
            // as well, because checking an already checked button raises no CheckedChanged.
            if (zone == 1)
                this.velranexRadioButtonWindZone1.Checked = true;
            else if (zone == 2)
                this.velranexRadioButtonWindZone2.Checked = true;
            else if (zone == 3)
                this.velranexRadioButtonWindZone3.Checked = true;
            else if (zone == 4)
                this.velranexRadioButtonWindZone4.Checked = true;
            else if (zone == 5)
                this.velranexRadioButtonWindZoneUnset.Checked = true;

            ToggleCityState();
        }

        /// <summary>
        /// Sets the terrain category using category code from dialog.
        /// </summary>
        /// <param name="category">Terrain category</param>
        public void SetTerrainCategory(int category)
        {
            // Inverse of GetTerraincategory; 6 and any other code not in 0, 2, 4, 5 leave the
            // current selection unchanged.
            if (category == 0)
                this.velranexRadioButtonTerrCat1.Checked = true;
            else if (category == 2)
                this.velranexRadioButtonTerrCat2.Checked = true;
            else if (category == 4)
                this.velranexRadioButtonTerrCat3.Checked = true;
            else if (category == 5)
                this.velranexRadioButtonTerrCat4.Checked = true;
        }

        /// <summary>
        /// Sets the city using the city code from dialog.
        /// </summary>
        /// <param name="city">city code</param>
        public void SetCity(int city) { }

        /// <summary>
        /// Makes the translation for dialog.
        /// </summary>
        /// <param name="translator">translation structures</param>
        public void MakeTranslation(HN_Translator translator)
        {
            // A null translator changes nothing, and any translator stored earlier is kept. Each
            // caption is looked up by its control name, with the current text as the fallback.
            if (translator != null)
            {
                this.m_translator = translator;
                this.velranexGroupBoxWindZones.Text = translator.GetTranslation("velranexGroupBoxWindZones", this.velranexGroupBoxWindZones.Text);
                this.velranexRadioButtonWindZone1.Text = translator.GetTranslation("velranexRadioButtonWindZone1", this.velranexRadioButtonWindZone1.Text);
                this.velranexRadioButtonWindZone2.Text = translator.GetTranslation("velranexRadioButtonWindZone2", this.velranexRadioButtonWindZone2.Text);
                this.velranexRadioButtonWindZone3.Text = translator.GetTranslation("velranexRadioButtonWindZone3", this.velranexRadioButtonWindZone3.Text);
                this.velranexRadioButtonWindZone4.Text = translator.GetTranslation("velranexRadioButtonWindZone4", this.velranexRadioButtonWindZone4.Text);
                this.velranexRadioButtonWindZoneUnset.Text = translator.GetTranslation("velranexRadioButtonWindZoneUnset", this.velranexRadioButtonWindZoneUnset.Text);
                this.velranexLabelState.Text = translator.GetTranslation("velranexLabelState", this.velranexLabelState.Text);
                this.velranexLabelCity.Text = translator.GetTranslation("velranexLabelCity", this.velranexLabelCity.Text);
                this.velranexGroupBoxTerrainCat.Text = translator.GetTranslation("velranexGroupBoxTerrainCat", this.velranexGroupBoxTerrainCat.Text);
                this.velranexRadioButtonTerrCat1.Text = translator.GetTranslation("velranexRadioButtonTerrCat1", this.velranexRadioButtonTerrCat1.Text);
                this.velranexRadioButtonTerrCat2.Text = translator.GetTranslation("velranexRadioButtonTerrCat2", this.velranexRadioButtonTerrCat2.Text);
                this.velranexRadioButtonTerrCat3.Text = translator.GetTranslation("velranexRadioButtonTerrCat3", this.velranexRadioButtonTerrCat3.Text);
                this.velranexRadioButtonTerrCat4.Text = translator.GetTranslation("velranexRadioButtonTerrCat4", this.velranexRadioButtonTerrCat4.Text);
                // The zoom button has no caption, so its tooltip is the only translated text it
                // gets; the fallback is a single space.
                this.toolTip1.SetToolTip(this.velranexButtonZoom, translator.GetTranslation("velranexLabelCnlarge", " "));
            }
        }

        /// <summary>
        /// Toggles the state/city combobox enable/disable.
        /// </summary>
        private void ToggleCityState()
        {
            // The state and city combos and their labels are active only in city mode. The
            // designer starts them disabled to match zone 1 being checked by default.
            if (this.velranexRadioButtonWindZoneUnset.Checked == true)
            {
                this.velranexComboBoxCity.Enabled = true;
                this.velranexComboBoxState.Enabled = true;
                this.velranexLabelState.Enabled = true;
                this.velranexLabelCity.Enabled = true;
            }
            else
            {
                this.velranexComboBoxCity.Enabled = false;
                this.velranexComboBoxState.Enabled = false;
                this.velranexLabelState.Enabled = false;
                this.velranexLabelCity.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the combobox with the departments/state.
        /// </summary>
        private void FillComboboxes()
        {
            // The empty check keeps a second Load from adding the states twice. Setting
            // SelectedItem raises SelectedIndexChanged, which fills the city combo. Because the
            // combo is Sorted, Items[0] is the item with the alphabetically first text, not the
            // first department in the list.
            if (this.velranexComboBoxState.Items.Count == 0)
            {
                ComboItem item;
                foreach (HN_Department depart in m_Departments.GetDepartmentsList())
                {
                    item = new ComboItem();

                    if (m_translator != null)
                    {
                        // The department code is the translation key and its name is the fallback
                        // text.
                        item.Text = m_translator.GetTranslation(depart.getCode(), depart.getName());
                    }
                    else
                    {
                        item.Text = depart.getName();
                    }

                    // The Tag id is what GetState and the SelectedIndexChanged handler read back.
                    item.Tag = depart.GetId();
                
                    this.velranexComboBoxState.Items.Add(item);
                }

                this.velranexComboBoxState.SelectedItem = this.velranexComboBoxState.Items[0];
            }
        }        

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Given with m_caption to each DLG_GermanyMap this control opens.
        /// </summary>
        private string m_close_name;
        private Button velranexButtonZoom;
        private Panel velranexPanelV2Background;
        private RadioButton velranexRadioButtonWindZone1;
        private RadioButton velranexRadioButtonWindZone2;
        private RadioButton velranexRadioButtonWindZone3;
        private RadioButton velranexRadioButtonWindZone4;
        private RadioButton velranexRadioButtonWindZoneUnset;
        private Label velranexLabelState;
        private Label velranexLabelCity;
        private EvnoroComponents.VelranexComboBox velranexComboBoxState;
        private EvnoroComponents.VelranexComboBox velranexComboBoxCity;
        private GroupBox velranexGroupBoxWindZones;
        private RadioButton velranexRadioButtonTerrCat1;
        private RadioButton velranexRadioButtonTerrCat2;
        private RadioButton velranexRadioButtonTerrCat3;
        private RadioButton velranexRadioButtonTerrCat4;
        private GroupBox velranexGroupBoxTerrainCat;
        private PictureBox pictureBoxGermany;

        /// <summary>
        /// Map region ids 1 to 4 check the matching zone button, and other ids are ignored.
        /// Checking a button raises CheckedChanged, which disables the city-mode combos.
        /// </summary>
        private void onRegionClick(object sender, MapControlEventArgs me)
        {
            switch ((int)me.id)
            {
                case 1:
                    this.velranexRadioButtonWindZone1.Checked = true;
                    break;

                case 2:
                    this.velranexRadioButtonWindZone2.Checked = true;
                    break;

                case 3:
                    this.velranexRadioButtonWindZone3.Checked = true;
                    break;

                case 4:
                    this.velranexRadioButtonWindZone4.Checked = true;
                    break;
            }
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_StandardMethodView));
            this.velranexPanelV2Background = new System.Windows.Forms.Panel();
            this.velranexGroupBoxTerrainCat = new System.Windows.Forms.GroupBox();
            this.velranexRadioButtonTerrCat4 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonTerrCat3 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonTerrCat2 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonTerrCat1 = new System.Windows.Forms.RadioButton();
            this.velranexGroupBoxWindZones = new System.Windows.Forms.GroupBox();
            this.velranexButtonZoom = new System.Windows.Forms.Button();
            this.pictureBoxGermany = new System.Windows.Forms.PictureBox();
            this.velranexComboBoxCity = new EvnoroComponents.VelranexComboBox();
            this.velranexComboBoxState = new EvnoroComponents.VelranexComboBox();
            this.velranexLabelCity = new System.Windows.Forms.Label();
            this.velranexLabelState = new System.Windows.Forms.Label();
            this.velranexRadioButtonWindZoneUnset = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonWindZone4 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonWindZone3 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonWindZone2 = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonWindZone1 = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.velranexPanelV2Background.SuspendLayout();
            this.velranexGroupBoxTerrainCat.SuspendLayout();
            this.velranexGroupBoxWindZones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGermany)).BeginInit();
            this.SuspendLayout();
            // 
            // velranexPanelV2Background
            // 
            this.velranexPanelV2Background.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.velranexPanelV2Background.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelV2Background.Controls.Add(this.velranexGroupBoxTerrainCat);
            this.velranexPanelV2Background.Controls.Add(this.velranexGroupBoxWindZones);
            this.velranexPanelV2Background.Location = new System.Drawing.Point(0, 0);
            this.velranexPanelV2Background.Name = "velranexPanelV2Background";
            this.velranexPanelV2Background.Size = new System.Drawing.Size(427, 500);
            this.velranexPanelV2Background.TabIndex = 0;
            // 
            // velranexGroupBoxTerrainCat
            // 
            this.velranexGroupBoxTerrainCat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.velranexGroupBoxTerrainCat.Controls.Add(this.velranexRadioButtonTerrCat4);
            this.velranexGroupBoxTerrainCat.Controls.Add(this.velranexRadioButtonTerrCat3);
            this.velranexGroupBoxTerrainCat.Controls.Add(this.velranexRadioButtonTerrCat2);
            this.velranexGroupBoxTerrainCat.Controls.Add(this.velranexRadioButtonTerrCat1);
            this.velranexGroupBoxTerrainCat.Location = new System.Drawing.Point(8, 203);
            this.velranexGroupBoxTerrainCat.Name = "velranexGroupBoxTerrainCat";
            this.velranexGroupBoxTerrainCat.Size = new System.Drawing.Size(415, 198);
            this.velranexGroupBoxTerrainCat.TabIndex = 50;
            this.velranexGroupBoxTerrainCat.TabStop = false;
            this.velranexGroupBoxTerrainCat.Text = "__Terrain categories";
            // 
            // velranexRadioButtonTerrCat4
            // 
            this.velranexRadioButtonTerrCat4.AutoSize = true;
            this.velranexRadioButtonTerrCat4.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonTerrCat4.Location = new System.Drawing.Point(12, 116);
            this.velranexRadioButtonTerrCat4.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonTerrCat4.Name = "velranexRadioButtonTerrCat4";
            this.velranexRadioButtonTerrCat4.Size = new System.Drawing.Size(140, 20);
            this.velranexRadioButtonTerrCat4.TabIndex = 53;
            this.velranexRadioButtonTerrCat4.Text = "__Gelandekategorien IV";
            this.velranexRadioButtonTerrCat4.UseVisualStyleBackColor = false;
            // 
            // velranexRadioButtonTerrCat3
            // 
            this.velranexRadioButtonTerrCat3.AutoSize = true;
            this.velranexRadioButtonTerrCat3.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonTerrCat3.Location = new System.Drawing.Point(12, 84);
            this.velranexRadioButtonTerrCat3.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonTerrCat3.Name = "velranexRadioButtonTerrCat3";
            this.velranexRadioButtonTerrCat3.Size = new System.Drawing.Size(139, 20);
            this.velranexRadioButtonTerrCat3.TabIndex = 52;
            this.velranexRadioButtonTerrCat3.Text = "__Gelandekategorien III";
            this.velranexRadioButtonTerrCat3.UseVisualStyleBackColor = false;
            // 
            // velranexRadioButtonTerrCat2
            // 
            this.velranexRadioButtonTerrCat2.AutoSize = true;
            this.velranexRadioButtonTerrCat2.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonTerrCat2.Location = new System.Drawing.Point(12, 52);
            this.velranexRadioButtonTerrCat2.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonTerrCat2.Name = "velranexRadioButtonTerrCat2";
            this.velranexRadioButtonTerrCat2.Size = new System.Drawing.Size(136, 20);
            this.velranexRadioButtonTerrCat2.TabIndex = 51;
            this.velranexRadioButtonTerrCat2.Text = "__Gelandekategorien II";
            this.velranexRadioButtonTerrCat2.UseVisualStyleBackColor = false;
            // 
            // velranexRadioButtonTerrCat1
            // 
            this.velranexRadioButtonTerrCat1.AutoSize = true;
            this.velranexRadioButtonTerrCat1.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonTerrCat1.Checked = true;
            this.velranexRadioButtonTerrCat1.Location = new System.Drawing.Point(12, 20);
            this.velranexRadioButtonTerrCat1.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonTerrCat1.Name = "velranexRadioButtonTerrCat1";
            this.velranexRadioButtonTerrCat1.Size = new System.Drawing.Size(133, 20);
            this.velranexRadioButtonTerrCat1.TabIndex = 50;
            this.velranexRadioButtonTerrCat1.TabStop = true;
            this.velranexRadioButtonTerrCat1.Text = "__Gelandekategorien I";
            this.velranexRadioButtonTerrCat1.UseVisualStyleBackColor = false;
            // 
            // velranexGroupBoxWindZones
            // 
            this.velranexGroupBoxWindZones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexButtonZoom);
            this.velranexGroupBoxWindZones.Controls.Add(this.pictureBoxGermany);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexComboBoxCity);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexComboBoxState);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexLabelCity);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexLabelState);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexRadioButtonWindZoneUnset);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexRadioButtonWindZone4);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexRadioButtonWindZone3);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexRadioButtonWindZone2);
            this.velranexGroupBoxWindZones.Controls.Add(this.velranexRadioButtonWindZone1);
            this.velranexGroupBoxWindZones.Location = new System.Drawing.Point(8, 6);
            this.velranexGroupBoxWindZones.Name = "velranexGroupBoxWindZones";
            this.velranexGroupBoxWindZones.Size = new System.Drawing.Size(415, 190);
            this.velranexGroupBoxWindZones.TabIndex = 49;
            this.velranexGroupBoxWindZones.TabStop = false;
            this.velranexGroupBoxWindZones.Text = "__Wind Zones";
            // 
            // velranexButtonZoom
            // 
            this.velranexButtonZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonZoom.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonZoom.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonZoom.Image")));
            this.velranexButtonZoom.Location = new System.Drawing.Point(366, 147);
            this.velranexButtonZoom.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonZoom.Name = "velranexButtonZoom";
            this.velranexButtonZoom.Size = new System.Drawing.Size(20, 20);
            this.velranexButtonZoom.TabIndex = 57;
            this.velranexButtonZoom.Text = " ";
            this.velranexButtonZoom.UseVisualStyleBackColor = false;
            this.velranexButtonZoom.Click += new System.EventHandler(this.velranexButtonZoom_Click);
            // 
            // pictureBoxGermany
            // 
            this.pictureBoxGermany.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxGermany.BackgroundImage")));
            this.pictureBoxGermany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxGermany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxGermany.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxGermany.Location = new System.Drawing.Point(274, 11);
            this.pictureBoxGermany.Name = "pictureBoxGermany";
            this.pictureBoxGermany.Size = new System.Drawing.Size(112, 133);
            this.pictureBoxGermany.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxGermany.TabIndex = 56;
            this.pictureBoxGermany.TabStop = false;
            this.pictureBoxGermany.Click += new System.EventHandler(this.pictureBoxGermany_Click);
            this.pictureBoxGermany.DoubleClick += new System.EventHandler(this.pictureBoxGermany_Click);
            // 
            // velranexComboBoxCity
            // 
            this.velranexComboBoxCity.AutoSizeDropDown = true;
            this.velranexComboBoxCity.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.velranexComboBoxCity.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxCity.DisplayMember = "Text";
            this.velranexComboBoxCity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.velranexComboBoxCity.DropDownHeight = 200;
            this.velranexComboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.velranexComboBoxCity.Enabled = false;
            this.velranexComboBoxCity.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.velranexComboBoxCity.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.velranexComboBoxCity.FormattingEnabled = true;
            this.velranexComboBoxCity.IntegralHeight = false;
            this.velranexComboBoxCity.IsStandalone = false;
            this.velranexComboBoxCity.ItemHeight = 14;
            this.velranexComboBoxCity.Location = new System.Drawing.Point(132, 157);
            this.velranexComboBoxCity.MaxDropDownItems = 60;
            this.velranexComboBoxCity.Name = "velranexComboBoxCity";
            this.velranexComboBoxCity.Size = new System.Drawing.Size(133, 20);
            this.velranexComboBoxCity.Sorted = true;
            this.velranexComboBoxCity.TabIndex = 55;
            // 
            // velranexComboBoxState
            // 
            this.velranexComboBoxState.AutoSizeDropDown = true;
            this.velranexComboBoxState.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.velranexComboBoxState.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexComboBoxState.DisplayMember = "Text";
            this.velranexComboBoxState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.velranexComboBoxState.DropDownHeight = 200;
            this.velranexComboBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.velranexComboBoxState.Enabled = false;
            this.velranexComboBoxState.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.velranexComboBoxState.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.velranexComboBoxState.FormattingEnabled = true;
            this.velranexComboBoxState.IntegralHeight = false;
            this.velranexComboBoxState.IsStandalone = false;
            this.velranexComboBoxState.ItemHeight = 14;
            this.velranexComboBoxState.Location = new System.Drawing.Point(132, 135);
            this.velranexComboBoxState.MaxDropDownItems = 60;
            this.velranexComboBoxState.Name = "velranexComboBoxState";
            this.velranexComboBoxState.Size = new System.Drawing.Size(133, 20);
            this.velranexComboBoxState.Sorted = true;
            this.velranexComboBoxState.TabIndex = 53;
            this.velranexComboBoxState.SelectedIndexChanged += new System.EventHandler(this.velranexComboBoxState_SelectedIndexChanged);
            // 
            // velranexLabelCity
            // 
            this.velranexLabelCity.BackColor = System.Drawing.Color.Transparent;
            this.velranexLabelCity.Enabled = false;
            this.velranexLabelCity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexLabelCity.Location = new System.Drawing.Point(10, 159);
            this.velranexLabelCity.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabelCity.Name = "velranexLabelCity";
            this.velranexLabelCity.Size = new System.Drawing.Size(117, 15);
            this.velranexLabelCity.TabIndex = 52;
            this.velranexLabelCity.Text = "__District/City/Region";
            // 
            // velranexLabelState
            // 
            this.velranexLabelState.BackColor = System.Drawing.Color.Transparent;
            this.velranexLabelState.Enabled = false;
            this.velranexLabelState.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexLabelState.Location = new System.Drawing.Point(10, 137);
            this.velranexLabelState.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabelState.Name = "velranexLabelState";
            this.velranexLabelState.Size = new System.Drawing.Size(116, 15);
            this.velranexLabelState.TabIndex = 51;
            this.velranexLabelState.Text = "__Federal State";
            // 
            // velranexRadioButtonWindZoneUnset
            // 
            this.velranexRadioButtonWindZoneUnset.AutoSize = true;
            this.velranexRadioButtonWindZoneUnset.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonWindZoneUnset.Location = new System.Drawing.Point(11, 109);
            this.velranexRadioButtonWindZoneUnset.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonWindZoneUnset.Name = "velranexRadioButtonWindZoneUnset";
            this.velranexRadioButtonWindZoneUnset.Size = new System.Drawing.Size(54, 20);
            this.velranexRadioButtonWindZoneUnset.TabIndex = 50;
            this.velranexRadioButtonWindZoneUnset.Text = "__City";
            this.velranexRadioButtonWindZoneUnset.UseVisualStyleBackColor = false;
            this.velranexRadioButtonWindZoneUnset.CheckedChanged += new System.EventHandler(this.velranexRadioButtonWindZone1_CheckedChanged);
            // 
            // velranexRadioButtonWindZone4
            // 
            this.velranexRadioButtonWindZone4.AutoSize = true;
            this.velranexRadioButtonWindZone4.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonWindZone4.Location = new System.Drawing.Point(11, 85);
            this.velranexRadioButtonWindZone4.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonWindZone4.Name = "velranexRadioButtonWindZone4";
            this.velranexRadioButtonWindZone4.Size = new System.Drawing.Size(99, 20);
            this.velranexRadioButtonWindZone4.TabIndex = 49;
            this.velranexRadioButtonWindZone4.Text = "__Wind Zone 4";
            this.velranexRadioButtonWindZone4.UseVisualStyleBackColor = false;
            this.velranexRadioButtonWindZone4.CheckedChanged += new System.EventHandler(this.velranexRadioButtonWindZone1_CheckedChanged);
            // 
            // velranexRadioButtonWindZone3
            // 
            this.velranexRadioButtonWindZone3.AutoSize = true;
            this.velranexRadioButtonWindZone3.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonWindZone3.Location = new System.Drawing.Point(11, 63);
            this.velranexRadioButtonWindZone3.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonWindZone3.Name = "velranexRadioButtonWindZone3";
            this.velranexRadioButtonWindZone3.Size = new System.Drawing.Size(99, 20);
            this.velranexRadioButtonWindZone3.TabIndex = 48;
            this.velranexRadioButtonWindZone3.Text = "__Wind Zone 3";
            this.velranexRadioButtonWindZone3.UseVisualStyleBackColor = false;
            this.velranexRadioButtonWindZone3.CheckedChanged += new System.EventHandler(this.velranexRadioButtonWindZone1_CheckedChanged);
            // 
            // velranexRadioButtonWindZone2
            // 
            this.velranexRadioButtonWindZone2.AutoSize = true;
            this.velranexRadioButtonWindZone2.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonWindZone2.Location = new System.Drawing.Point(11, 41);
            this.velranexRadioButtonWindZone2.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonWindZone2.Name = "velranexRadioButtonWindZone2";
            this.velranexRadioButtonWindZone2.Size = new System.Drawing.Size(99, 20);
            this.velranexRadioButtonWindZone2.TabIndex = 47;
            this.velranexRadioButtonWindZone2.Text = "__Wind Zone 2";
            this.velranexRadioButtonWindZone2.UseVisualStyleBackColor = false;
            this.velranexRadioButtonWindZone2.CheckedChanged += new System.EventHandler(this.velranexRadioButtonWindZone1_CheckedChanged);
            // 
            // velranexRadioButtonWindZone1
            // 
            this.velranexRadioButtonWindZone1.AutoSize = true;
            this.velranexRadioButtonWindZone1.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonWindZone1.Checked = true;
            this.velranexRadioButtonWindZone1.Location = new System.Drawing.Point(11, 19);
            this.velranexRadioButtonWindZone1.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonWindZone1.Name = "velranexRadioButtonWindZone1";
            this.velranexRadioButtonWindZone1.Size = new System.Drawing.Size(99, 20);
            this.velranexRadioButtonWindZone1.TabIndex = 46;
            this.velranexRadioButtonWindZone1.TabStop = true;
            this.velranexRadioButtonWindZone1.Text = "__Wind Zone 1";
            this.velranexRadioButtonWindZone1.UseVisualStyleBackColor = false;
            this.velranexRadioButtonWindZone1.CheckedChanged += new System.EventHandler(this.velranexRadioButtonWindZone1_CheckedChanged);
            // 
            // DLG_StandardMethodView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.velranexPanelV2Background);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "DLG_StandardMethodView";
            this.Size = new System.Drawing.Size(427, 403);
            this.Load += new System.EventHandler(this.DLG_StandardMethodView_Load);
            this.velranexPanelV2Background.ResumeLayout(false);
            this.velranexGroupBoxTerrainCat.ResumeLayout(false);
            this.velranexGroupBoxTerrainCat.PerformLayout();
            this.velranexGroupBoxWindZones.ResumeLayout(false);
            this.velranexGroupBoxWindZones.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGermany)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Shared by all five zone buttons. It runs for the button losing the check and for the one
        /// gaining it, and ToggleCityState gives the same result either way.
        /// </summary>
        private void velranexRadioButtonWindZone1_CheckedChanged(object sender, EventArgs e)
        {
            ToggleCityState();
        }

        /// <summary>
        /// Fills the state list, which in turn fills the city list for the first state.
        /// </summary>
        private void DLG_StandardMethodView_Load(object sender, EventArgs e)
        {
            FillComboboxes();
        }

        private void velranexComboBoxState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The state id comes from the Tag of the item just selected. The city list is cleared
            // first, so districts of the previous state never remain.
            int stateID = (int)((ComboItem)((EvnoroComponents.VelranexComboBox)sender).SelectedItem).Tag;

            this.velranexComboBoxCity.Items.Clear();

            ComboItem item;
            // Districts get their text and Tag the same way states do in FillComboboxes, so
            // GetCity returns a district id.
            foreach (HN_Department department in m_Departments.GetDistrictList(stateID))
            {
                item = new ComboItem();
                if (m_translator != null)
                {
                    item.Text = m_translator.GetTranslation(department.getCode(), department.getName());
                }
                else
                {
                    item.Text = department.getName();
                }

                item.Tag = department.GetId();

                this.velranexComboBoxCity.Items.Add(item);
            }

            // A city is selected automatically only when the state has exactly one district;
            // otherwise GetCity stays -1 until the user picks one.
            if (this.velranexComboBoxCity.Items.Count == 1)
            {
                this.velranexComboBoxCity.SelectedItem = this.velranexComboBoxCity.Items[0];
            }
        }

        /// <summary>
        /// Wired to both Click and DoubleClick. Each click builds a new modal dialog, and its
        /// RegionClick is handled by onRegionClick so map picks change the zone while the dialog is
        /// open.
        /// </summary>
        private void pictureBoxGermany_Click(object sender, EventArgs e)
        {
            DLG_GermanyMap dlg = new DLG_GermanyMap(this.m_caption, this.m_close_name);

            dlg.RegionClick += new MapControlEventHandler(this.onRegionClick);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens the same map dialog as clicking the picture.
        /// </summary>
        private void velranexButtonZoom_Click(object sender, EventArgs e)
        {
            DLG_GermanyMap dlg = new DLG_GermanyMap(this.m_caption, this.m_close_name);

            dlg.RegionClick += new MapControlEventHandler(this.onRegionClick);
            dlg.ShowDialog();
        }
    }
}
