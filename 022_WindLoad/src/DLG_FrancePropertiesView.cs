/*
 * Builds a WinForms page for choosing a French site in one of three modes: a mainland department
 * and canton, a wind region (and snow region) picked directly, or an overseas department. It also
 * shows terrain-category options, and it reports zones, altitudes and ids through the HN_IView
 * overrides. MakeTranslation has to run first, because it stores the translator in aim and fills
 * the department list from _departments. Selecting the first department fires the department
 * handler, which fills the canton list. The Load handler and each mode radio button call
 * TogleCombosBoxes, so only the active mode's inputs are enabled. Map dialogs opened from the zoom
 * handler write a clicked region back by switching to direct mode.
 */
using EvnoroComponents;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace WindLoad
{
    internal class DLG_FrancePropertiesView : HN_IView
    {
        /// <summary>
        /// Department and canton table used for every canton lookup. It stays null until
        /// FillComboboxes, GetMinAltitude, the department handler or ShowSnowLoad creates it, and
        /// ShowSnowLoad replaces it with the wind-and-snow variant.
        /// </summary>
        private HN_FranceDepartments _departments;
        /// <summary>
        /// Chooses which translation key velranexButtonZoom_Click uses for the map dialog title.
        /// </summary>
        private bool _Norm_FD_DTU_365_P3_2010_10;
        private System.Windows.Forms.Panel velranexPanelV2Background;
        private System.Windows.Forms.GroupBox velranexGroupBoxTerrainCategories;
        private System.Windows.Forms.Label velranexLabelTerraincategoryIV;
        private System.Windows.Forms.Label velranexLabelTerraincategoryIIIb;
        private System.Windows.Forms.Label velranexLabelTerraincategoryIIIa;
        private System.Windows.Forms.Label velranexLabelTerraincategoryII;
        private System.Windows.Forms.RadioButton velranexRadioButtonTerrainCategoryIV;
        private System.Windows.Forms.RadioButton velranexRadioButtonTerrainCategoryIIIb;
        private System.Windows.Forms.RadioButton velranexRadioButtonTerrainCategoryIIIa;
        private System.Windows.Forms.RadioButton velranexRadioButtonTerrainCategoryII;
        private System.Windows.Forms.Label velranexLabelTerraincategory0;
        private System.Windows.Forms.RadioButton velranexRadioButtonTerrainCategoryO;
        private System.Windows.Forms.GroupBox velranexGroupBoxVWindZones;
        private System.Windows.Forms.Label velranexLabelDepartment2;
        /// <summary>
        /// Overseas department list, which holds the four fixed items below. It is separate from
        /// velranexComboBoxDepartments, which holds the mainland list built at run time.
        /// </summary>
        private EvnoroComponents.VelranexComboBox velranexComboBoxDeparmtents;
        private DevComponents.Editors.ComboItem comboItemGuadeloupe;
        private DevComponents.Editors.ComboItem comboItemGuyane;
        private DevComponents.Editors.ComboItem comboItemMartynique;
        private DevComponents.Editors.ComboItem comboItemReunion;
        private System.Windows.Forms.RadioButton velranexRadioButtonDepartments;
        private System.Windows.Forms.Label velranexLabelRegion;
        private EvnoroComponents.VelranexComboBox velranexComboBoxRegion;
        /// <summary>
        /// Snow region list. InitializeComponent does not place it in any container; it becomes
        /// visible only when ShowSnowLoad adds it to the zone group box.
        /// </summary>
        private EvnoroComponents.VelranexComboBox velranexComboBoxRegionSnow;
        private DevComponents.Editors.ComboItem comboItemRegion1;
        private DevComponents.Editors.ComboItem comboItemRegion2;
        private DevComponents.Editors.ComboItem comboItemRegion3;
        private DevComponents.Editors.ComboItem comboItemRegion4;
        private DevComponents.Editors.ComboItem comboItemRegionA1;
        private DevComponents.Editors.ComboItem comboItemRegionA2;
        private DevComponents.Editors.ComboItem comboItemRegionB1;
        private DevComponents.Editors.ComboItem comboItemRegionB2;
        private DevComponents.Editors.ComboItem comboItemRegionC1;
        private DevComponents.Editors.ComboItem comboItemRegionC2;
        private DevComponents.Editors.ComboItem comboItemRegionD;
        private DevComponents.Editors.ComboItem comboItemRegionE;
        private System.Windows.Forms.RadioButton velranexRadioButtonFrei;
        private EvnoroComponents.VelranexComboBox velranexComboBoxCanton;
        private System.Windows.Forms.Label velranexLabelCanton;
        private System.Windows.Forms.RadioButton velranexRadioButtonFranceMertop;
        private System.Windows.Forms.PictureBox pictureBoxFrance;
        private EvnoroComponents.VelranexComboBox velranexComboBoxDepartments;
        private System.Windows.Forms.Label velranexLabelDepartment;
        private System.Windows.Forms.Button velranexButtonZoom;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Owns toolTip1, so DisposeComponents releases the tooltip through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox snowPictureBoxFrance;
        private System.Windows.Forms.Button snowVelranexButtonZoom;
        private System.Windows.Forms.Label labelSnowLoad;
        private System.Windows.Forms.Label labelWindLoad;

        public DLG_FrancePropertiesView()
        {
            // If InitializeComponent throws, the finally block disposes the partly built control
            // before the exception leaves the constructor.
            this._Norm_FD_DTU_365_P3_2010_10 = false;
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				this._departments = null;
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
        }

        /// <summary>
        /// Translates every fixed caption, using the designer text as the fallback. It then fills
        /// the lists, so the department and canton names are also translated through aim on the
        /// first call. Later calls leave the already filled lists untranslated, because
        /// FillComboboxes returns early once departments exist.
        /// </summary>
        public override void MakeTranslation(HN_Translator translator) {
			this.aim = translator;
			this.velranexRadioButtonFranceMertop.Text = translator.GetTranslation("velranexRadioButtonFranceMertop", this.velranexRadioButtonFranceMertop.Text);
			this.velranexLabelDepartment.Text = translator.GetTranslation("velranexLabelDepartment", this.velranexLabelDepartment.Text);
			this.velranexLabelCanton.Text = translator.GetTranslation("velranexLabelCanton", this.velranexLabelCanton.Text);
			this.velranexRadioButtonFrei.Text = translator.GetTranslation("velranexRadioButtonFrei", this.velranexRadioButtonFrei.Text);
			this.velranexLabelRegion.Text = translator.GetTranslation("velranexLabelRegion", this.velranexLabelRegion.Text);
			this.velranexLabelDepartment2.Text = translator.GetTranslation("velranexLabelDepartment2", this.velranexLabelDepartment2.Text);
			this.velranexGroupBoxVWindZones.Text = translator.GetTranslation("velranexGroupBoxVWindZones", this.velranexGroupBoxVWindZones.Text);
			this.comboItemGuyane.Text = translator.GetTranslation("comboItemGuyane", this.comboItemGuyane.Text);
			this.comboItemGuadeloupe.Text = translator.GetTranslation("comboItemGuadeloupe", this.comboItemGuadeloupe.Text);
			this.comboItemMartynique.Text = translator.GetTranslation("comboItemMartynique", this.comboItemMartynique.Text);
			this.comboItemReunion.Text = translator.GetTranslation("comboItemReunion", this.comboItemReunion.Text);
			this.velranexRadioButtonDepartments.Text = translator.GetTranslation("velranexRadioButtonDepartments", this.velranexRadioButtonDepartments.Text);
			this.velranexLabelTerraincategory0.Text = translator.GetTranslation("velranexLabelTerraincategory0", this.velranexLabelTerraincategory0.Text);
			this.velranexLabelTerraincategoryII.Text = translator.GetTranslation("velranexLabelTerraincategoryII", this.velranexLabelTerraincategoryII.Text);
			this.velranexLabelTerraincategoryIIIa.Text = translator.GetTranslation("velranexLabelTerraincategoryIIIa", this.velranexLabelTerraincategoryIIIa.Text);
			this.velranexLabelTerraincategoryIIIb.Text = translator.GetTranslation("velranexLabelTerraincategoryIIIb", this.velranexLabelTerraincategoryIIIb.Text);
			this.velranexLabelTerraincategoryIV.Text = translator.GetTranslation("velranexLabelTerraincategoryIV", this.velranexLabelTerraincategoryIV.Text);
			this.velranexGroupBoxTerrainCategories.Text = translator.GetTranslation("velranexGroupBoxTerrainCategories", this.velranexGroupBoxTerrainCategories.Text);
			this.comboItemRegion1.Text = translator.GetTranslation("comboItemRegion1", this.comboItemRegion1.Text);
			this.comboItemRegion2.Text = translator.GetTranslation("comboItemRegion2", this.comboItemRegion2.Text);
			this.comboItemRegion3.Text = translator.GetTranslation("comboItemRegion3", this.comboItemRegion3.Text);
			this.comboItemRegion4.Text = translator.GetTranslation("comboItemRegion4", this.comboItemRegion4.Text);
			this.comboItemRegionA1.Text = translator.GetTranslation("comboItemRegionA1", this.comboItemRegionA1.Text);
			this.comboItemRegionA2.Text = translator.GetTranslation("comboItemRegionA2", this.comboItemRegionA2.Text);
			this.comboItemRegionB1.Text = translator.GetTranslation("comboItemRegionB1", this.comboItemRegionB1.Text);
			this.comboItemRegionB2.Text = translator.GetTranslation("comboItemRegionB2", this.comboItemRegionB2.Text);
			this.comboItemRegionC1.Text = translator.GetTranslation("comboItemRegionC1", this.comboItemRegionC1.Text);
			this.comboItemRegionC2.Text = translator.GetTranslation("comboItemRegionC2", this.comboItemRegionC2.Text);
			this.comboItemRegionD.Text = translator.GetTranslation("comboItemRegionD", this.comboItemRegionD.Text);
			this.comboItemRegionE.Text = translator.GetTranslation("comboItemRegionE", this.comboItemRegionE.Text);
			// The tooltip fallback is a single space, so an untranslated key leaves an effectively
			// empty tooltip.
			this.toolTip1.SetToolTip(this.velranexButtonZoom, translator.GetTranslation("velranexLabelCnlarge", " "));
			this.labelWindLoad.Text = translator.GetTranslation("labelMapWind", this.labelWindLoad.Text);
			this.labelSnowLoad.Text = translator.GetTranslation("labelMapSnow", this.labelSnowLoad.Text);
			// This has to come after aim is set, because FillComboboxes reads aim for the item
			// texts.
			this.FillComboboxes();
		}

        /// <summary>
        /// Switches the page to the wind-and-snow layout: it shows the snow map, its zoom button
        /// and the two captions, and shifts the wind map and the region row down to fit. It then
        /// attaches the snow region list to the group box and swaps the table. If it runs before
        /// MakeTranslation, the departments are filled from the wind-and-snow table; if it runs
        /// after, the existing items are looked up in the new table by id.
        /// </summary>
        public void ShowSnowLoad()
        {
			this.snowPictureBoxFrance.Show();
			this.snowVelranexButtonZoom.Show();
			this.labelSnowLoad.Show();
			this.labelWindLoad.Show();
            System.Drawing.Point p1 = new System.Drawing.Point((261), (26));
			this.pictureBoxFrance.Location = p1;
            System.Drawing.Point p4 = new System.Drawing.Point((378), (160));
			this.velranexButtonZoom.Location = p4;
			// A hard-coded caption that a later MakeTranslation call overwrites with the wind-zone
			// translation.
			this.velranexGroupBoxVWindZones.Text = "__Wind and Snow zones";
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexComboBoxRegionSnow);
            System.Drawing.Point p2 = new System.Drawing.Point((263), (185));
			this.velranexComboBoxRegion.Location = p2;
            System.Drawing.Point p3 = new System.Drawing.Point((30), (185));
			this.velranexLabelRegion.Location = p3;
			this._departments = new HN_FranceDepartmentsWindAndSnow();
		}

        public override double GetMinAltitude()
		{
			// With no canton selected, which is always the case in direct or overseas mode, this
			// falls back to the base value.
			if (this.velranexComboBoxCanton.SelectedItem == null)
			{
				return base.GetMinAltitude();
			}
			if (this._departments == null)
			{
				this._departments = new HN_FranceDepartments();
			}
			// A canton item's Tag holds the canton id set in the department handler, so this cast
			// relies on items having been built there.
			return this._departments.GetCanton((int)((ComboItem)this.velranexComboBoxCanton.SelectedItem).Tag).GetMinAltitude();
		}

		public override double GetMaxAltitude()
		{
			// Unlike GetMinAltitude, this does not create the table and relies on _departments
			// already existing.
			if (this.velranexComboBoxCanton.SelectedItem == null)
			{
				return base.GetMaxAltitude();
			}
			return this._departments.GetCanton((int)((ComboItem)this.velranexComboBoxCanton.SelectedItem).Tag).GetMaxAltitude();
		}

		/// <summary>
		/// The region chosen directly, or the selected canton's region from the department table;
		/// the overseas departments carry no region here.
		/// </summary>
		public override int GetWindZone()
		{
			if (this.velranexRadioButtonFrei.Checked)
			{
				// SelectedIndex is zero-based, so the first item (Region 1) gives 1. With no
				// selection it returns -1.
				return this.velranexComboBoxRegion.SelectedIndex < 0 ? -1 : this.velranexComboBoxRegion.SelectedIndex + 1;
			}
			HN_Department canton = this.GetSelectedCanton();
			return canton != null ? canton.getZone() : base.GetWindZone();
		}

		public override int GetSnowZone()
		{
			if (this.velranexRadioButtonFrei.Checked)
			{
				// The snow list holds eight items, A1 through E, so index 4 (C1) maps to zone 5.
				// An empty selection maps to -1.
				int id = this.GetSelectedRegionSnowID();
				return id < 0 ? -1 : id + 1;
			}
			HN_Department canton = this.GetSelectedCanton();
			return canton != null ? canton.getSnowZone() : base.GetSnowZone();
		}

		/// <summary>
		/// Only mainland mode yields a department. The id comes from the Tag that FillComboboxes
		/// stored, and every other case gives -1.
		/// </summary>
		public override int GetDepartmentId()
		{
			return this.velranexRadioButtonFranceMertop.Checked && this.velranexComboBoxDepartments.SelectedItem != null
				? (int)((ComboItem)this.velranexComboBoxDepartments.SelectedItem).Tag : -1;
		}

		public override int GetCantonId()
		{
			HN_Department canton = this.GetSelectedCanton();
			return canton != null ? canton.GetId() : -1;
		}

		/// <summary>A mainland department of the list (the canton's, when the canton is known), and its canton.</summary>
		public override void SetRegion(int departmentId, int cantonId)
		{
			// If the table knows cantonId, the department passed in is ignored and the department
			// that owns the canton is used instead. For example, SetRegion(5, 120) selects
			// whichever department lists canton 120.
			if (this._departments != null && this._departments.GetCanton(cantonId) != null)
			{
				departmentId = this._departments.GetDepartmentsList().First(d => d.GetDistricts().Any(c => c.GetId() == cantonId)).GetId();
			}
			ComboItem department = this.velranexComboBoxDepartments.Items.Cast<ComboItem>().FirstOrDefault(i => (int)i.Tag == departmentId);
			// Returns without changing anything when the department id has no item, for example an
			// overseas or unknown id.
			if (department == null)
			{
				return;
			}
			// Checking mainland mode fires TogleCombosBoxes, and selecting the department fires
			// the department handler, which rebuilds the canton list. The canton therefore has to
			// be looked up only after these two steps.
			this.velranexRadioButtonFranceMertop.Checked = true;
			this.velranexComboBoxDepartments.SelectedItem = department;
			ComboItem canton = this.velranexComboBoxCanton.Items.Cast<ComboItem>().FirstOrDefault(i => (int)i.Tag == cantonId);
			// Selecting a canton raises the department-changed event through the canton handler.
			// If the canton id is unknown, the list is left as the rebuild set it.
			if (canton != null)
			{
				this.velranexComboBoxCanton.SelectedItem = canton;
			}
		}

		/// <summary>
		/// Returns the canton selected in mainland mode. It returns null in the other modes, with
		/// no canton selected, or before any table exists.
		/// </summary>
		private HN_Department GetSelectedCanton()
		{
			if (!this.velranexRadioButtonFranceMertop.Checked || this.velranexComboBoxCanton.SelectedItem == null || this._departments == null)
			{
				return null;
			}
			return this._departments.GetCanton((int)((ComboItem)this.velranexComboBoxCanton.SelectedItem).Tag);
		}

		public void SetNorm_FD_DTU_365_P3_2010_10(bool b)
		{
			this._Norm_FD_DTU_365_P3_2010_10 = b;
		}

		/// <summary>
		/// Maps the item selected in the region list back to the translation key MakeTranslation
		/// used for it, and returns null when nothing matches.
		/// </summary>
		private string GetSelectedRegionTranslationCode()
		{
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegion1)) {
                return "comboItemRegion1";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegion2)) {
                return "comboItemRegion2";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegion3)) {
                return "comboItemRegion3";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegion4)) {
                return "comboItemRegion4";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionA1)) {
                return "comboItemRegionA1";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionA2)) {
                return "comboItemRegionA2";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionB1)) {
                return "comboItemRegionB1";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionB2)) {
                return "comboItemRegionB2";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionC1)) {
                return "comboItemRegionC1";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionC2)) {
                return "comboItemRegionC2";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionD)) {
                return "comboItemRegionD";
            }
            if (this.velranexComboBoxRegion.SelectedItem.Equals(this.comboItemRegionE)) {
                return "comboItemRegionE";
            }
            return null;
        }

        /// <summary>
        /// Does the same for the overseas list and returns the key of Guadeloupe, Guyane,
        /// Martynique or Reunion, or null.
        /// </summary>
        private string GetSelectedOverseeTranslationCode()
        {
            if (this.velranexComboBoxDeparmtents.SelectedItem.Equals(this.comboItemGuadeloupe)) {
                return "comboItemGuadeloupe";
            }
            if (this.velranexComboBoxDeparmtents.SelectedItem.Equals(this.comboItemGuyane)) {
                return "comboItemGuyane";
            }
            if (this.velranexComboBoxDeparmtents.SelectedItem.Equals(this.comboItemMartynique)) {
                return "comboItemMartynique";
            }
            if (this.velranexComboBoxDeparmtents.SelectedItem.Equals(this.comboItemReunion)) {
                return "comboItemReunion";
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when no snow region is selected, which GetSnowZone turns into -1.
        /// </summary>
        private int GetSelectedRegionSnowID()
		{
            return this.velranexComboBoxRegionSnow.SelectedIndex;
        }

        private void DisposeComponents()
        {
            IContainer container = this.components;
            if (container != null) {
                container.Dispose();
            }
        }

        /// <summary>
        /// Designer layout. The wind map, the snow map and the snow zoom button all route to
        /// velranexButtonZoom_Click, which tells them apart by Name. The snow controls and captions
        /// start hidden, and mainland mode and terrain category 0 start checked. The canton list is
        /// Sorted, so its items appear in text order rather than in insertion order.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_FrancePropertiesView));
			this.velranexPanelV2Background = new System.Windows.Forms.Panel();
			this.velranexGroupBoxTerrainCategories = new System.Windows.Forms.GroupBox();
			this.velranexLabelTerraincategoryIV = new System.Windows.Forms.Label();
			this.velranexLabelTerraincategoryIIIb = new System.Windows.Forms.Label();
			this.velranexLabelTerraincategoryIIIa = new System.Windows.Forms.Label();
			this.velranexLabelTerraincategoryII = new System.Windows.Forms.Label();
			this.velranexRadioButtonTerrainCategoryIV = new System.Windows.Forms.RadioButton();
			this.velranexRadioButtonTerrainCategoryIIIb = new System.Windows.Forms.RadioButton();
			this.velranexRadioButtonTerrainCategoryIIIa = new System.Windows.Forms.RadioButton();
			this.velranexRadioButtonTerrainCategoryII = new System.Windows.Forms.RadioButton();
			this.velranexLabelTerraincategory0 = new System.Windows.Forms.Label();
			this.velranexRadioButtonTerrainCategoryO = new System.Windows.Forms.RadioButton();
			this.velranexGroupBoxVWindZones = new System.Windows.Forms.GroupBox();
			this.velranexButtonZoom = new System.Windows.Forms.Button();
			this.snowVelranexButtonZoom = new System.Windows.Forms.Button();
			this.labelWindLoad = new System.Windows.Forms.Label();
			this.labelSnowLoad = new System.Windows.Forms.Label();
			this.velranexLabelDepartment2 = new System.Windows.Forms.Label();
			this.velranexComboBoxDeparmtents = new EvnoroComponents.VelranexComboBox();
			this.comboItemGuadeloupe = new DevComponents.Editors.ComboItem();
			this.comboItemGuyane = new DevComponents.Editors.ComboItem();
			this.comboItemMartynique = new DevComponents.Editors.ComboItem();
			this.comboItemReunion = new DevComponents.Editors.ComboItem();
			this.velranexRadioButtonDepartments = new System.Windows.Forms.RadioButton();
			this.velranexLabelRegion = new System.Windows.Forms.Label();
			this.velranexComboBoxRegion = new EvnoroComponents.VelranexComboBox();
			this.velranexComboBoxRegionSnow = new EvnoroComponents.VelranexComboBox();
			this.comboItemRegion1 = new DevComponents.Editors.ComboItem();
			this.comboItemRegion2 = new DevComponents.Editors.ComboItem();
			this.comboItemRegion3 = new DevComponents.Editors.ComboItem();
			this.comboItemRegion4 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionA1 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionA2 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionB1 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionB2 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionC1 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionC2 = new DevComponents.Editors.ComboItem();
			this.comboItemRegionD = new DevComponents.Editors.ComboItem();
			this.comboItemRegionE = new DevComponents.Editors.ComboItem();
			this.velranexRadioButtonFrei = new System.Windows.Forms.RadioButton();
			this.velranexComboBoxCanton = new EvnoroComponents.VelranexComboBox();
			this.velranexLabelCanton = new System.Windows.Forms.Label();
			this.velranexRadioButtonFranceMertop = new System.Windows.Forms.RadioButton();
			this.pictureBoxFrance = new System.Windows.Forms.PictureBox();
			this.snowPictureBoxFrance = new System.Windows.Forms.PictureBox();
			this.velranexComboBoxDepartments = new EvnoroComponents.VelranexComboBox();
			this.velranexLabelDepartment = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.velranexPanelV2Background.SuspendLayout();
			this.velranexGroupBoxTerrainCategories.SuspendLayout();
			this.velranexGroupBoxVWindZones.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFrance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.snowPictureBoxFrance)).BeginInit();
			this.SuspendLayout();
			// 
			// velranexPanelV2Background
			// 
			this.velranexPanelV2Background.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.velranexPanelV2Background.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.velranexPanelV2Background.Controls.Add(this.velranexGroupBoxTerrainCategories);
			this.velranexPanelV2Background.Controls.Add(this.velranexGroupBoxVWindZones);
			this.velranexPanelV2Background.Location = new System.Drawing.Point(0, 0);
			this.velranexPanelV2Background.Name = "velranexPanelV2Background";
			this.velranexPanelV2Background.Size = new System.Drawing.Size(410, 500);
			this.velranexPanelV2Background.TabIndex = 0;
			// 
			// velranexGroupBoxTerrainCategories
			// 
			this.velranexGroupBoxTerrainCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexLabelTerraincategoryIV);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexLabelTerraincategoryIIIb);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexLabelTerraincategoryIIIa);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexLabelTerraincategoryII);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexRadioButtonTerrainCategoryIV);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexRadioButtonTerrainCategoryIIIb);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexRadioButtonTerrainCategoryIIIa);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexRadioButtonTerrainCategoryII);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexLabelTerraincategory0);
			this.velranexGroupBoxTerrainCategories.Controls.Add(this.velranexRadioButtonTerrainCategoryO);
			this.velranexGroupBoxTerrainCategories.Location = new System.Drawing.Point(5, 231);
			this.velranexGroupBoxTerrainCategories.Name = "velranexGroupBoxTerrainCategories";
			this.velranexGroupBoxTerrainCategories.Size = new System.Drawing.Size(402, 265);
			this.velranexGroupBoxTerrainCategories.TabIndex = 6;
			this.velranexGroupBoxTerrainCategories.TabStop = false;
			this.velranexGroupBoxTerrainCategories.Text = "__Terrain categories";
			// 
			// velranexLabelTerraincategoryIV
			// 
			this.velranexLabelTerraincategoryIV.AutoSize = true;
			this.velranexLabelTerraincategoryIV.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelTerraincategoryIV.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelTerraincategoryIV.Location = new System.Drawing.Point(57, 206);
			this.velranexLabelTerraincategoryIV.MaximumSize = new System.Drawing.Size(350, 0);
			this.velranexLabelTerraincategoryIV.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelTerraincategoryIV.Name = "velranexLabelTerraincategoryIV";
			this.velranexLabelTerraincategoryIV.Size = new System.Drawing.Size(336, 26);
			this.velranexLabelTerraincategoryIV.TabIndex = 44;
			this.velranexLabelTerraincategoryIV.Text = "__Zones urbaines dont au mois 15% de la surface sont recouverts de batiments dont" +
    " la hauteur moyenne est superieure a 15 m; forets";
			// 
			// velranexLabelTerraincategoryIIIb
			// 
			this.velranexLabelTerraincategoryIIIb.AutoSize = true;
			this.velranexLabelTerraincategoryIIIb.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelTerraincategoryIIIb.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelTerraincategoryIIIb.Location = new System.Drawing.Point(56, 163);
			this.velranexLabelTerraincategoryIIIb.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelTerraincategoryIIIb.Name = "velranexLabelTerraincategoryIIIb";
			this.velranexLabelTerraincategoryIIIb.Size = new System.Drawing.Size(299, 15);
			this.velranexLabelTerraincategoryIIIb.TabIndex = 43;
			this.velranexLabelTerraincategoryIIIb.Text = "__Zones urbanisees ou industtreielles; bocage dense; vergers";
			// 
			// velranexLabelTerraincategoryIIIa
			// 
			this.velranexLabelTerraincategoryIIIa.AutoSize = true;
			this.velranexLabelTerraincategoryIIIa.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelTerraincategoryIIIa.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelTerraincategoryIIIa.Location = new System.Drawing.Point(56, 120);
			this.velranexLabelTerraincategoryIIIa.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelTerraincategoryIIIa.Name = "velranexLabelTerraincategoryIIIa";
			this.velranexLabelTerraincategoryIIIa.Size = new System.Drawing.Size(309, 15);
			this.velranexLabelTerraincategoryIIIa.TabIndex = 42;
			this.velranexLabelTerraincategoryIIIa.Text = "__Campagne avec des haies; vignobles; bocage; habit disperse";
			// 
			// velranexLabelTerraincategoryII
			// 
			this.velranexLabelTerraincategoryII.AutoSize = true;
			this.velranexLabelTerraincategoryII.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelTerraincategoryII.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelTerraincategoryII.Location = new System.Drawing.Point(56, 76);
			this.velranexLabelTerraincategoryII.MaximumSize = new System.Drawing.Size(350, 100);
			this.velranexLabelTerraincategoryII.MinimumSize = new System.Drawing.Size(0, 30);
			this.velranexLabelTerraincategoryII.Name = "velranexLabelTerraincategoryII";
			this.velranexLabelTerraincategoryII.Size = new System.Drawing.Size(337, 30);
			this.velranexLabelTerraincategoryII.TabIndex = 41;
			this.velranexLabelTerraincategoryII.Text = "__Rase campagne, avec ou non quelques obstacles isoles (arbres, batiments, etc.) s" +
    "epares les uns des autres de plus 40 fois leur hauteur";
			// 
			// velranexRadioButtonTerrainCategoryIV
			// 
			this.velranexRadioButtonTerrainCategoryIV.AutoSize = true;
			this.velranexRadioButtonTerrainCategoryIV.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonTerrainCategoryIV.Location = new System.Drawing.Point(12, 201);
			this.velranexRadioButtonTerrainCategoryIV.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonTerrainCategoryIV.Name = "velranexRadioButtonTerrainCategoryIV";
			this.velranexRadioButtonTerrainCategoryIV.Size = new System.Drawing.Size(35, 20);
			this.velranexRadioButtonTerrainCategoryIV.TabIndex = 40;
			this.velranexRadioButtonTerrainCategoryIV.Text = "IV";
			this.velranexRadioButtonTerrainCategoryIV.UseVisualStyleBackColor = false;
			// 
			// velranexRadioButtonTerrainCategoryIIIb
			// 
			this.velranexRadioButtonTerrainCategoryIIIb.AutoSize = true;
			this.velranexRadioButtonTerrainCategoryIIIb.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonTerrainCategoryIIIb.Location = new System.Drawing.Point(12, 157);
			this.velranexRadioButtonTerrainCategoryIIIb.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonTerrainCategoryIIIb.Name = "velranexRadioButtonTerrainCategoryIIIb";
			this.velranexRadioButtonTerrainCategoryIIIb.Size = new System.Drawing.Size(40, 20);
			this.velranexRadioButtonTerrainCategoryIIIb.TabIndex = 39;
			this.velranexRadioButtonTerrainCategoryIIIb.Text = "IIIb";
			this.velranexRadioButtonTerrainCategoryIIIb.UseVisualStyleBackColor = false;
			// 
			// velranexRadioButtonTerrainCategoryIIIa
			// 
			this.velranexRadioButtonTerrainCategoryIIIa.AutoSize = true;
			this.velranexRadioButtonTerrainCategoryIIIa.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonTerrainCategoryIIIa.Location = new System.Drawing.Point(12, 114);
			this.velranexRadioButtonTerrainCategoryIIIa.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonTerrainCategoryIIIa.Name = "velranexRadioButtonTerrainCategoryIIIa";
			this.velranexRadioButtonTerrainCategoryIIIa.Size = new System.Drawing.Size(40, 20);
			this.velranexRadioButtonTerrainCategoryIIIa.TabIndex = 38;
			this.velranexRadioButtonTerrainCategoryIIIa.Text = "IIIa";
			this.velranexRadioButtonTerrainCategoryIIIa.UseVisualStyleBackColor = false;
			// 
			// velranexRadioButtonTerrainCategoryII
			// 
			this.velranexRadioButtonTerrainCategoryII.AutoSize = true;
			this.velranexRadioButtonTerrainCategoryII.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonTerrainCategoryII.Location = new System.Drawing.Point(12, 71);
			this.velranexRadioButtonTerrainCategoryII.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonTerrainCategoryII.Name = "velranexRadioButtonTerrainCategoryII";
			this.velranexRadioButtonTerrainCategoryII.Size = new System.Drawing.Size(31, 20);
			this.velranexRadioButtonTerrainCategoryII.TabIndex = 37;
			this.velranexRadioButtonTerrainCategoryII.Text = "II";
			this.velranexRadioButtonTerrainCategoryII.UseVisualStyleBackColor = false;
			// 
			// velranexLabelTerraincategory0
			// 
			this.velranexLabelTerraincategory0.AutoSize = true;
			this.velranexLabelTerraincategory0.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelTerraincategory0.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelTerraincategory0.Location = new System.Drawing.Point(56, 33);
			this.velranexLabelTerraincategory0.MaximumSize = new System.Drawing.Size(350, 0);
			this.velranexLabelTerraincategory0.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelTerraincategory0.Name = "velranexLabelTerraincategory0";
			this.velranexLabelTerraincategory0.Size = new System.Drawing.Size(329, 26);
			this.velranexLabelTerraincategory0.TabIndex = 36;
			this.velranexLabelTerraincategory0.Text = "__Mer ou zone cotiere expose  aux vent de mer; lacs et plans d\'eau parcourus par " +
    "le vent sur distance d\'au moins 5 km";
			// 
			// velranexRadioButtonTerrainCategoryO
			// 
			this.velranexRadioButtonTerrainCategoryO.AutoSize = true;
			this.velranexRadioButtonTerrainCategoryO.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonTerrainCategoryO.Checked = true;
			this.velranexRadioButtonTerrainCategoryO.Location = new System.Drawing.Point(12, 28);
			this.velranexRadioButtonTerrainCategoryO.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonTerrainCategoryO.Name = "velranexRadioButtonTerrainCategoryO";
			this.velranexRadioButtonTerrainCategoryO.Size = new System.Drawing.Size(31, 20);
			this.velranexRadioButtonTerrainCategoryO.TabIndex = 35;
			this.velranexRadioButtonTerrainCategoryO.TabStop = true;
			this.velranexRadioButtonTerrainCategoryO.Text = "0";
			this.velranexRadioButtonTerrainCategoryO.UseVisualStyleBackColor = false;
			// 
			// velranexGroupBoxVWindZones
			// 
			this.velranexGroupBoxVWindZones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexButtonZoom);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexLabelDepartment2);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexComboBoxDeparmtents);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexRadioButtonDepartments);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexLabelRegion);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexComboBoxRegion);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexRadioButtonFrei);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexComboBoxCanton);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexLabelCanton);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexRadioButtonFranceMertop);
			this.velranexGroupBoxVWindZones.Controls.Add(this.pictureBoxFrance);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexComboBoxDepartments);
			this.velranexGroupBoxVWindZones.Controls.Add(this.velranexLabelDepartment);
			this.velranexGroupBoxVWindZones.Controls.Add(this.snowPictureBoxFrance);
			this.velranexGroupBoxVWindZones.Controls.Add(this.snowVelranexButtonZoom);
			this.velranexGroupBoxVWindZones.Controls.Add(this.labelSnowLoad);
			this.velranexGroupBoxVWindZones.Controls.Add(this.labelWindLoad);
			this.velranexGroupBoxVWindZones.Location = new System.Drawing.Point(5, 5);
			this.velranexGroupBoxVWindZones.Name = "velranexGroupBoxVWindZones";
			this.velranexGroupBoxVWindZones.Size = new System.Drawing.Size(402, 218);
			this.velranexGroupBoxVWindZones.TabIndex = 5;
			this.velranexGroupBoxVWindZones.TabStop = false;
			this.velranexGroupBoxVWindZones.Text = "__Wind zones";
			// 
			// velranexButtonZoom
			// 
			this.velranexButtonZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.velranexButtonZoom.BackColor = System.Drawing.Color.Transparent;
			this.velranexButtonZoom.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonZoom.Image")));
			this.velranexButtonZoom.Location = new System.Drawing.Point(378, 145);
			this.velranexButtonZoom.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexButtonZoom.Name = "velranexButtonZoom";
			this.velranexButtonZoom.Size = new System.Drawing.Size(20, 20);
			this.velranexButtonZoom.TabIndex = 48;
			this.velranexButtonZoom.Text = " ";
			this.velranexButtonZoom.UseVisualStyleBackColor = false;
			this.velranexButtonZoom.Click += new System.EventHandler(this.velranexButtonZoom_Click);
			// 
			// snowVelranexButtonZoom
			// 
			this.snowVelranexButtonZoom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.snowVelranexButtonZoom.BackColor = System.Drawing.Color.Transparent;
			this.snowVelranexButtonZoom.Image = ((System.Drawing.Image)(resources.GetObject("velranexButtonZoom.Image")));
			this.snowVelranexButtonZoom.Location = new System.Drawing.Point(525, 160);
			this.snowVelranexButtonZoom.MinimumSize = new System.Drawing.Size(0, 20);
			this.snowVelranexButtonZoom.Name = "snowVelranexButtonZoom";
			this.snowVelranexButtonZoom.Size = new System.Drawing.Size(20, 20);
			this.snowVelranexButtonZoom.TabIndex = 48;
			this.snowVelranexButtonZoom.Text = " ";
			this.snowVelranexButtonZoom.UseVisualStyleBackColor = false;
			this.snowVelranexButtonZoom.Click += new System.EventHandler(this.velranexButtonZoom_Click);
			this.snowVelranexButtonZoom.Hide();
			// 
			// labelWindLoad
			// 
			this.labelWindLoad.BackColor = System.Drawing.SystemColors.Window;
			this.labelWindLoad.Enabled = false;
			this.labelWindLoad.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelWindLoad.Location = new System.Drawing.Point(261, 11);
			this.labelWindLoad.MinimumSize = new System.Drawing.Size(0, 15);
			this.labelWindLoad.Name = "labelWindLoad";
			this.labelWindLoad.Size = new System.Drawing.Size(89, 15);
			this.labelWindLoad.TabIndex = 46;
			this.labelWindLoad.Text = "__Wind";
			this.labelWindLoad.Hide();
			// 
			// labelSnowLoad
			// 
			this.labelSnowLoad.BackColor = System.Drawing.SystemColors.Window;
			this.labelSnowLoad.Enabled = false;
			this.labelSnowLoad.ForeColor = System.Drawing.SystemColors.WindowText;
			this.labelSnowLoad.Location = new System.Drawing.Point(408, 11);
			this.labelSnowLoad.MinimumSize = new System.Drawing.Size(0, 15);
			this.labelSnowLoad.Name = "labelSnowLoad";
			this.labelSnowLoad.Size = new System.Drawing.Size(89, 15);
			this.labelSnowLoad.TabIndex = 46;
			this.labelSnowLoad.Text = "__Snow";
			this.labelSnowLoad.Hide();
			// 
			// velranexLabelDepartment2
			// 
			this.velranexLabelDepartment2.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelDepartment2.Enabled = false;
			this.velranexLabelDepartment2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelDepartment2.Location = new System.Drawing.Point(30, 131);
			this.velranexLabelDepartment2.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelDepartment2.Name = "velranexLabelDepartment2";
			this.velranexLabelDepartment2.Size = new System.Drawing.Size(89, 15);
			this.velranexLabelDepartment2.TabIndex = 46;
			this.velranexLabelDepartment2.Text = "__Department:";
			// 
			// velranexComboBoxDeparmtents
			// 
			this.velranexComboBoxDeparmtents.AutoSizeDropDown = true;
			this.velranexComboBoxDeparmtents.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.velranexComboBoxDeparmtents.DisabledForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexComboBoxDeparmtents.DisplayMember = "Text";
			this.velranexComboBoxDeparmtents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.velranexComboBoxDeparmtents.DropDownHeight = 200;
			this.velranexComboBoxDeparmtents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.velranexComboBoxDeparmtents.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.velranexComboBoxDeparmtents.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
			this.velranexComboBoxDeparmtents.FormattingEnabled = true;
			this.velranexComboBoxDeparmtents.IntegralHeight = false;
			this.velranexComboBoxDeparmtents.IsStandalone = false;
			this.velranexComboBoxDeparmtents.ItemHeight = 14;
			this.velranexComboBoxDeparmtents.Items.AddRange(new object[] {
            this.comboItemGuadeloupe,
            this.comboItemGuyane,
            this.comboItemMartynique,
            this.comboItemReunion});
			this.velranexComboBoxDeparmtents.Location = new System.Drawing.Point(127, 129);
			this.velranexComboBoxDeparmtents.MaxDropDownItems = 60;
			this.velranexComboBoxDeparmtents.Name = "velranexComboBoxDeparmtents";
			this.velranexComboBoxDeparmtents.Size = new System.Drawing.Size(127, 20);
			this.velranexComboBoxDeparmtents.TabIndex = 45;
			// 
			// comboItemGuadeloupe
			// 
			this.comboItemGuadeloupe.Text = "__Guadeloupe";
			// 
			// comboItemGuyane
			// 
			this.comboItemGuyane.Text = "__Guyane";
			// 
			// comboItemMartynique
			// 
			this.comboItemMartynique.Text = "__Martynique";
			// 
			// comboItemReunion
			// 
			this.comboItemReunion.Text = "__Reunion";
			// 
			// velranexRadioButtonDepartments
			// 
			this.velranexRadioButtonDepartments.AutoSize = true;
			this.velranexRadioButtonDepartments.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonDepartments.Location = new System.Drawing.Point(12, 104);
			this.velranexRadioButtonDepartments.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonDepartments.Name = "velranexRadioButtonDepartments";
			this.velranexRadioButtonDepartments.Size = new System.Drawing.Size(162, 20);
			this.velranexRadioButtonDepartments.TabIndex = 43;
			this.velranexRadioButtonDepartments.Text = "__Departements d’Outre-Mer";
			this.velranexRadioButtonDepartments.UseVisualStyleBackColor = false;
			this.velranexRadioButtonDepartments.CheckedChanged += new System.EventHandler(this.velranexRadioButtonDepartments_CheckedChanged);
			// 
			// velranexLabelRegion
			// 
			this.velranexLabelRegion.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelRegion.Enabled = false;
			this.velranexLabelRegion.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelRegion.Location = new System.Drawing.Point(30, 183);
			this.velranexLabelRegion.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelRegion.Name = "velranexLabelRegion";
			this.velranexLabelRegion.Size = new System.Drawing.Size(91, 15);
			this.velranexLabelRegion.TabIndex = 41;
			this.velranexLabelRegion.Text = "__Region:";
			// 
			// velranexComboBoxRegion
			// 
			this.velranexComboBoxRegion.AutoSizeDropDown = true;
			this.velranexComboBoxRegion.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.velranexComboBoxRegion.DisabledForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexComboBoxRegion.DisplayMember = "Text";
			this.velranexComboBoxRegion.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.velranexComboBoxRegion.DropDownHeight = 200;
			this.velranexComboBoxRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.velranexComboBoxRegion.Enabled = false;
			this.velranexComboBoxRegion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.velranexComboBoxRegion.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
			this.velranexComboBoxRegion.FormattingEnabled = true;
			this.velranexComboBoxRegion.IntegralHeight = false;
			this.velranexComboBoxRegion.IsStandalone = false;
			this.velranexComboBoxRegion.ItemHeight = 14;
			this.velranexComboBoxRegion.Items.AddRange(new object[] {
            this.comboItemRegion1,
            this.comboItemRegion2,
            this.comboItemRegion3,
            this.comboItemRegion4});
			this.velranexComboBoxRegion.Location = new System.Drawing.Point(127, 181);
			this.velranexComboBoxRegion.MaxDropDownItems = 60;
			this.velranexComboBoxRegion.Name = "velranexComboBoxRegion";
			this.velranexComboBoxRegion.Size = new System.Drawing.Size(127, 20);
			this.velranexComboBoxRegion.TabIndex = 40;
			// 
			// velranexComboBoxRegionSnow
			// 
			this.velranexComboBoxRegionSnow.AutoSizeDropDown = true;
			this.velranexComboBoxRegionSnow.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.velranexComboBoxRegionSnow.DisabledForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexComboBoxRegionSnow.DisplayMember = "Text";
			this.velranexComboBoxRegionSnow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.velranexComboBoxRegionSnow.DropDownHeight = 200;
			this.velranexComboBoxRegionSnow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.velranexComboBoxRegionSnow.Enabled = false;
			this.velranexComboBoxRegionSnow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.velranexComboBoxRegionSnow.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
			this.velranexComboBoxRegionSnow.FormattingEnabled = true;
			this.velranexComboBoxRegionSnow.IntegralHeight = false;
			this.velranexComboBoxRegionSnow.IsStandalone = false;
			this.velranexComboBoxRegionSnow.ItemHeight = 14;
			this.velranexComboBoxRegionSnow.Items.AddRange(new object[] {
            this.comboItemRegionA1,
            this.comboItemRegionA2,
            this.comboItemRegionB1,
            this.comboItemRegionB2,
            this.comboItemRegionC1,
            this.comboItemRegionC2,
            this.comboItemRegionD,
            this.comboItemRegionE});
			this.velranexComboBoxRegionSnow.Location = new System.Drawing.Point(413, 185);
			this.velranexComboBoxRegionSnow.MaxDropDownItems = 60;
			this.velranexComboBoxRegionSnow.Name = "velranexComboBoxRegionSnow";
			this.velranexComboBoxRegionSnow.Size = new System.Drawing.Size(127, 20);
			this.velranexComboBoxRegionSnow.TabIndex = 40;
			// 
			// comboItemRegion1
			// 
			this.comboItemRegion1.Text = "__Region 1";
			// 
			// comboItemRegion2
			// 
			this.comboItemRegion2.Text = "__Region 2";
			// 
			// comboItemRegion3
			// 
			this.comboItemRegion3.Text = "__Region 3";
			// 
			// comboItemRegion4
			// 
			this.comboItemRegion4.Text = "__Region 4";
			// 
			// comboItemRegionA1
			// 
			this.comboItemRegionA1.Text = "__Region A1";
			// 
			// comboItemRegionA2
			// 
			this.comboItemRegionA2.Text = "__Region A2";
			// 
			// comboItemRegionB1
			// 
			this.comboItemRegionB1.Text = "__Region B1";
			// 
			// comboItemRegionB2
			// 
			this.comboItemRegionB2.Text = "__Region B2";
			// 
			// comboItemRegionC1
			// 
			this.comboItemRegionC1.Text = "__Region C1";
			// 
			// comboItemRegionC2
			// 
			this.comboItemRegionC2.Text = "__Region C2";
			// 
			// comboItemRegionD
			// 
			this.comboItemRegionD.Text = "__Region D";
			// 
			// comboItemRegionE
			// 
			this.comboItemRegionE.Text = "__Region E";
			// 
			// velranexRadioButtonFrei
			// 
			this.velranexRadioButtonFrei.AutoSize = true;
			this.velranexRadioButtonFrei.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonFrei.Location = new System.Drawing.Point(11, 157);
			this.velranexRadioButtonFrei.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonFrei.Name = "velranexRadioButtonFrei";
			this.velranexRadioButtonFrei.Size = new System.Drawing.Size(100, 20);
			this.velranexRadioButtonFrei.TabIndex = 39;
			this.velranexRadioButtonFrei.Text = "__Region direct";
			this.velranexRadioButtonFrei.UseVisualStyleBackColor = false;
			this.velranexRadioButtonFrei.CheckedChanged += new System.EventHandler(this.velranexRadioButtonFrei_CheckedChanged);
			// 
			// velranexComboBoxCanton
			// 
			this.velranexComboBoxCanton.AutoSizeDropDown = true;
			this.velranexComboBoxCanton.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.velranexComboBoxCanton.DisabledForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexComboBoxCanton.DisplayMember = "Text";
			this.velranexComboBoxCanton.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.velranexComboBoxCanton.DropDownHeight = 200;
			this.velranexComboBoxCanton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.velranexComboBoxCanton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.velranexComboBoxCanton.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
			this.velranexComboBoxCanton.FormattingEnabled = true;
			this.velranexComboBoxCanton.IntegralHeight = false;
			this.velranexComboBoxCanton.IsStandalone = false;
			this.velranexComboBoxCanton.ItemHeight = 14;
			this.velranexComboBoxCanton.Location = new System.Drawing.Point(127, 71);
			this.velranexComboBoxCanton.MaxDropDownItems = 60;
			this.velranexComboBoxCanton.Name = "velranexComboBoxCanton";
			this.velranexComboBoxCanton.Size = new System.Drawing.Size(127, 20);
			this.velranexComboBoxCanton.Sorted = true;
			this.velranexComboBoxCanton.TabIndex = 38;
			this.velranexComboBoxCanton.SelectedIndexChanged += new System.EventHandler(this.velranexComboBoxCanton_SelectedIndexChanged);
			// 
			// velranexLabelCanton
			// 
			this.velranexLabelCanton.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelCanton.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelCanton.Location = new System.Drawing.Point(30, 73);
			this.velranexLabelCanton.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelCanton.Name = "velranexLabelCanton";
			this.velranexLabelCanton.Size = new System.Drawing.Size(91, 15);
			this.velranexLabelCanton.TabIndex = 37;
			this.velranexLabelCanton.Text = "__Canton:";
			// 
			// velranexRadioButtonFranceMertop
			// 
			this.velranexRadioButtonFranceMertop.AutoSize = true;
			this.velranexRadioButtonFranceMertop.BackColor = System.Drawing.Color.Transparent;
			this.velranexRadioButtonFranceMertop.Checked = true;
			this.velranexRadioButtonFranceMertop.Location = new System.Drawing.Point(12, 23);
			this.velranexRadioButtonFranceMertop.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexRadioButtonFranceMertop.Name = "velranexRadioButtonFranceMertop";
			this.velranexRadioButtonFranceMertop.Size = new System.Drawing.Size(138, 20);
			this.velranexRadioButtonFranceMertop.TabIndex = 36;
			this.velranexRadioButtonFranceMertop.TabStop = true;
			this.velranexRadioButtonFranceMertop.Text = "__France métropolitaine";
			this.velranexRadioButtonFranceMertop.UseVisualStyleBackColor = false;
			this.velranexRadioButtonFranceMertop.CheckedChanged += new System.EventHandler(this.velranexRadioButtonFranceMertop_CheckedChanged);
			// 
			// pictureBoxFrance
			// 
			this.pictureBoxFrance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxFrance.BackgroundImage")));
			this.pictureBoxFrance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxFrance.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxFrance.Location = new System.Drawing.Point(261, 11);
			this.pictureBoxFrance.Name = "pictureBoxFrance";
			this.pictureBoxFrance.Size = new System.Drawing.Size(137, 130);
			this.pictureBoxFrance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxFrance.TabIndex = 35;
			this.pictureBoxFrance.TabStop = false;
			this.pictureBoxFrance.Click += new System.EventHandler(this.velranexButtonZoom_Click);
			// 
			// snowPictureBoxFrance
			// 
			this.snowPictureBoxFrance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("snowPictureBoxFrance.BackgroundImage")));
			this.snowPictureBoxFrance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.snowPictureBoxFrance.Cursor = System.Windows.Forms.Cursors.Hand;
			this.snowPictureBoxFrance.Location = new System.Drawing.Point(408, 26);
			this.snowPictureBoxFrance.Name = "snowPictureBoxFrance";
			this.snowPictureBoxFrance.Size = new System.Drawing.Size(137, 130);
			this.snowPictureBoxFrance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.snowPictureBoxFrance.TabIndex = 35;
			this.snowPictureBoxFrance.TabStop = false;
			this.snowPictureBoxFrance.Click += new System.EventHandler(this.velranexButtonZoom_Click);
			this.snowPictureBoxFrance.Hide();
			// 
			// velranexComboBoxDepartments
			// 
			this.velranexComboBoxDepartments.AutoSizeDropDown = true;
			this.velranexComboBoxDepartments.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.velranexComboBoxDepartments.DisabledForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexComboBoxDepartments.DisplayMember = "Text";
			this.velranexComboBoxDepartments.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.velranexComboBoxDepartments.DropDownHeight = 200;
			this.velranexComboBoxDepartments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.velranexComboBoxDepartments.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.velranexComboBoxDepartments.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
			this.velranexComboBoxDepartments.FormattingEnabled = true;
			this.velranexComboBoxDepartments.IntegralHeight = false;
			this.velranexComboBoxDepartments.IsStandalone = false;
			this.velranexComboBoxDepartments.ItemHeight = 14;
			this.velranexComboBoxDepartments.Location = new System.Drawing.Point(127, 47);
			this.velranexComboBoxDepartments.MaxDropDownItems = 60;
			this.velranexComboBoxDepartments.Name = "velranexComboBoxDepartments";
			this.velranexComboBoxDepartments.Size = new System.Drawing.Size(127, 20);
			this.velranexComboBoxDepartments.TabIndex = 34;
			this.velranexComboBoxDepartments.SelectedIndexChanged += new System.EventHandler(this.velranexComboBoxDepartments_SelectedIndexChanged);
			// 
			// velranexLabelDepartment
			// 
			this.velranexLabelDepartment.BackColor = System.Drawing.SystemColors.Window;
			this.velranexLabelDepartment.ForeColor = System.Drawing.SystemColors.WindowText;
			this.velranexLabelDepartment.Location = new System.Drawing.Point(30, 49);
			this.velranexLabelDepartment.MinimumSize = new System.Drawing.Size(0, 15);
			this.velranexLabelDepartment.Name = "velranexLabelDepartment";
			this.velranexLabelDepartment.Size = new System.Drawing.Size(91, 15);
			this.velranexLabelDepartment.TabIndex = 33;
			this.velranexLabelDepartment.Text = "__Departement:";
			// 
			// DLG_FrancePropertiesView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.velranexPanelV2Background);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "DLG_FrancePropertiesView";
			this.Size = new System.Drawing.Size(410, 500);
			this.Load += new System.EventHandler(this.DLG_FrancePropertiesView_Load);
			this.velranexPanelV2Background.ResumeLayout(false);
			this.velranexGroupBoxTerrainCategories.ResumeLayout(false);
			this.velranexGroupBoxTerrainCategories.PerformLayout();
			this.velranexGroupBoxVWindZones.ResumeLayout(false);
			this.velranexGroupBoxVWindZones.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFrance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.snowPictureBoxFrance)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Enables only the inputs of the checked mode and gives that mode's empty lists a default
		/// first selection. In mainland mode, setting the department index fires the department
		/// handler, which fills the cantons. If no mode radio button is checked, it throws
		/// InvalidOperationException.
		/// </summary>
		private void TogleCombosBoxes()
		{
			if (this.velranexRadioButtonFranceMertop.Checked)
			{
				this.velranexComboBoxRegion.Enabled = false;
				this.velranexComboBoxRegionSnow.Enabled = false;
				this.velranexComboBoxCanton.Enabled = true;
				this.velranexComboBoxDepartments.Enabled = true;
				this.velranexLabelRegion.Enabled = false;
				this.velranexLabelDepartment.Enabled = true;
				this.velranexLabelCanton.Enabled = true;
				this.velranexLabelDepartment2.Enabled = false;
				this.velranexComboBoxDeparmtents.Enabled = false;
				// Index 0 is the first department that FillComboboxes added. This branch matters
				// when the list was left unselected.
				if (this.velranexComboBoxDepartments.SelectedIndex < 0)
				{
					this.velranexComboBoxDepartments.SelectedIndex = 0;
				}
			}
			else if (this.velranexRadioButtonFrei.Checked)
			{
				this.velranexComboBoxRegion.Enabled = true;
				this.velranexComboBoxRegionSnow.Enabled = true;
				this.velranexComboBoxCanton.Enabled = false;
				this.velranexComboBoxDepartments.Enabled = false;
				this.velranexLabelRegion.Enabled = true;
				this.velranexLabelDepartment.Enabled = false;
				this.velranexLabelCanton.Enabled = false;
				this.velranexLabelDepartment2.Enabled = false;
				this.velranexComboBoxDeparmtents.Enabled = false;
				// Direct mode needs both lists selected, so GetWindZone and GetSnowZone return 1
				// rather than -1 immediately after switching.
				if (this.velranexComboBoxRegion.SelectedIndex < 0)
				{
					this.velranexComboBoxRegion.SelectedIndex = 0;
				}
				if (this.velranexComboBoxRegionSnow.SelectedIndex < 0)
				{
					this.velranexComboBoxRegionSnow.SelectedIndex = 0;
				}
			}
			else if (this.velranexRadioButtonDepartments.Checked)
			{
				if (this.velranexComboBoxDeparmtents.SelectedIndex < 0)
				{
					this.velranexComboBoxDeparmtents.SelectedIndex = 0;
				}
				this.velranexComboBoxRegion.Enabled = false;
				this.velranexComboBoxRegionSnow.Enabled = false;
				this.velranexComboBoxCanton.Enabled = false;
				this.velranexComboBoxDepartments.Enabled = false;
				this.velranexLabelRegion.Enabled = false;
				this.velranexLabelDepartment.Enabled = false;
				this.velranexLabelCanton.Enabled = false;
				this.velranexLabelDepartment2.Enabled = true;
				this.velranexComboBoxDeparmtents.Enabled = true;
			}
			else
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Runs only while the department list is empty, which makes repeated MakeTranslation calls
		/// cheap. It builds one item per department with the translated or plain name and selects
		/// the first item.
		/// </summary>
		private void FillComboboxes()
		{
			if (this.velranexComboBoxDepartments.Items.Count == 0)
			{
				if (this._departments == null)
				{
					this._departments = new HN_FranceDepartments();
				}
				ComboItem item;
				using (IEnumerator<HN_Department> enumerator = this._departments.GetDepartmentsList().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						HN_Department current = enumerator.Current;
						item = new ComboItem();
						if (this.aim != null)
						{
							item.Text = this.aim.GetTranslation(current.getCode(), current.getName());
						}
						else
						{
							item.Text = current.getName();
						}
						// Tag holds the department id that
						// velranexComboBoxDepartments_SelectedIndexChanged casts back to int.
						item.Tag = current.GetId();
						this.velranexComboBoxDepartments.Items.Add(item);
					}
				}
				// This selection fires the department handler, which fills the canton list. The
				// next line depends on that list no longer being empty.
				this.velranexComboBoxDepartments.SelectedItem = this.velranexComboBoxDepartments.Items[0];
				// Because the canton list is Sorted, Items[0] is the alphabetically first canton
				// of the first department.
				this.velranexComboBoxCanton.SelectedItem = this.velranexComboBoxCanton.Items[0];
			}
		}

		/// <summary>
		/// Sets the initial enabled state once the control loads, since the designer enables every
		/// list except the region lists.
		/// </summary>
		private void DLG_FrancePropertiesView_Load(object sender, EventArgs e)
		{
			this.TogleCombosBoxes();
		}

		/// <summary>
		/// Rebuilds the canton list for the department now selected, reading the department id from
		/// the sender's Tag.
		/// </summary>
		private void velranexComboBoxDepartments_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this._departments == null)
			{
				this._departments = new HN_FranceDepartments();
			}
			ComboItem item;
			int id = (int)((ComboItem)((VelranexComboBox)sender).SelectedItem).Tag;
			// Clearing drops the previous selection, so altitude and zone queries fall back to the
			// base values until a canton is chosen.
			this.velranexComboBoxCanton.Items.Clear();
			using (IEnumerator<HN_Department> enumerator = this._departments.GetCantonsList(id).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					HN_Department current = enumerator.Current;
					item = new ComboItem();
					if (this.aim != null)
					{
						item.Text = this.aim.GetTranslation(current.getCode(), current.getName());
					}
					else
					{
						item.Text = current.getName();
					}
					item.Tag = current.GetId();
					this.velranexComboBoxCanton.Items.Add(item);
				}
			}
			// A department with a single canton gets it selected automatically. With several
			// cantons, nothing is selected until the user picks one.
			if (this.velranexComboBoxCanton.Items.Count == 1)
			{
				this.velranexComboBoxCanton.SelectedItem = this.velranexComboBoxCanton.Items[0];
			}
		}

		private void velranexRadioButtonFranceMertop_CheckedChanged(object sender, EventArgs e)
		{
			this.TogleCombosBoxes();
		}

		private void velranexRadioButtonFrei_CheckedChanged(object sender, EventArgs e)
		{
			this.TogleCombosBoxes();
		}

		private void velranexRadioButtonDepartments_CheckedChanged(object sender, EventArgs e)
		{
			this.TogleCombosBoxes();
		}

		/// <summary>
		/// Handles a region clicked on the wind map. Checking direct mode first runs
		/// TogleCombosBoxes, which may default the region to index 0. Ids from 1 to the item count
		/// then select index id - 1; for example, id 3 selects Region 3, and GetWindZone returns 3.
		/// Ids of 0 or less, and ids above the count, leave that default in place.
		/// </summary>
		private void onRegionWindClick(object sender, MapControlEventArgs me)
		{
			this.velranexRadioButtonFrei.Checked = true;
			if (me.id > 0.0)
			{
				double regionCount = this.velranexComboBoxRegion.Items.Count;
				if (me.id > regionCount)
				{
					return;
				}
				// The cast truncates, so a fractional id such as 2.5 selects index 1.
				this.velranexComboBoxRegion.SelectedIndex = (int)me.id - 1;
			}
		}

		/// <summary>
		/// Works like onRegionWindClick but against the eight-item snow list, so id 8 selects
		/// Region E and larger ids are ignored.
		/// </summary>
		private void onRegionSnowClick(object sender, MapControlEventArgs me)
		{
			this.velranexRadioButtonFrei.Checked = true;
			if (me.id > 0.0)
			{
				double regionCount = this.velranexComboBoxRegionSnow.Items.Count;
				if (me.id > regionCount)
				{
					return;
				}
				this.velranexComboBoxRegionSnow.SelectedIndex = (int)me.id - 1;
			}
		}

		/// <summary>
		/// Opens a modal map. Clicks on the snow button or the snow picture open the snow map;
		/// every other sender, including null, opens the wind map. Each dialog is new and gets the
		/// matching region handler attached before ShowDialog.
		/// </summary>
		private void velranexButtonZoom_Click(object sender, EventArgs e)
		{
			string mapTitle = "_Map";
			string closeText = "_Close";
			// aim is dereferenced without a check, so MakeTranslation has to have run before any
			// map is opened.
			closeText = this.aim.GetTranslation("velranexButtonClose", closeText);
			// The flag set by SetNorm_FD_DTU_365_P3_2010_10 chooses between two title keys, and
			// both fall back to "_Map".
			if (this._Norm_FD_DTU_365_P3_2010_10)
			{
				mapTitle = this.aim.GetTranslation("comboItemFrance_FD_DTU_365_P3_2010_10", mapTitle);
			}
			else
			{
				mapTitle = this.aim.GetTranslation("comboItemFrance", mapTitle);
			}
            if (sender != null) {
				Control control = (Control)sender;
                if (control.Name == "snowVelranexButtonZoom") {
                    DLG_FranceMapSnow map = new DLG_FranceMapSnow(mapTitle, closeText);
                    MapControlEventHandler handler = new MapControlEventHandler(this.onRegionSnowClick);
                    map.RegionClick += handler;
                    map.ShowDialog();
                    return;
                } else {
					Control senderControl = (Control)sender;
                    if (senderControl.Name == "snowPictureBoxFrance") {
                        DLG_FranceMapSnow map2 = new DLG_FranceMapSnow(mapTitle, closeText);
                        MapControlEventHandler handler2 = new MapControlEventHandler(this.onRegionSnowClick);
                        map2.RegionClick += handler2;
                        map2.ShowDialog();
                        return;
                    }
                }
            }
			DLG_FranceMap map3 = new DLG_FranceMap(mapTitle, closeText);
			MapControlEventHandler handler3 = new MapControlEventHandler(this.onRegionWindClick);
			map3.RegionClick += handler3;
			map3.ShowDialog();
		}

		/// <summary>
		/// Any canton change, whether by the user, by SetRegion or by auto-selection, raises the
		/// inherited department-changed event.
		/// </summary>
		private void velranexComboBoxCanton_SelectedIndexChanged(object sender, EventArgs e) {
			this.raise_DepartmentChangedEvent();
		}

		/// <summary>
		/// The finally block makes sure base.Dispose(true) still runs when disposing the component
		/// container throws.
		/// </summary>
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
    }
}
