/*
 * Hosts a wind module configuration control in a fixed-size dialog and turns its output into wind
 * and snow load results for the caller. Callers configure the form before showing it:
 * SetDisplayType picks which control variant the next Load builds, and SetSettings or
 * SetWindLoadGeometryManager supply the settings string that Load applies to that control. Saving
 * reads results and settings back from the control, optionally syncs them with the geometry
 * manager, and exposes highest loads, load arrays and a combined result object through read-only
 * properties. NewResults tells the caller whether the last close came from a save since the
 * settings were last set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms.Translation;
using WindLoad;
using Presentation.StaticConstruction.Utilities;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Presentation.StaticConstruction.Dialog
{
    using ModelWrapper = Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

    public partial class WindLoadForm : Form
    {
        //Fields:

        /// <summary>
        /// DLG_WindModuleConfig control
        /// </summary>
        private DLG_WindModuleConfig _DLG_WindModuleConfig;

        /// <summary>
        /// DLG_WindModuleConfig display type
        /// </summary>
        private DisplayType _displayType;

        /// <summary>
        /// Boolean for changed display type.
        /// </summary>
        private bool _changedDisplayType;

        /// <summary>
        /// WindLoadGeometryManager instance.<para />
        /// Never rename this variable.
        /// </summary>
        private WindLoadGeometryManager _WindLoadGeometryManager;

        /// <summary>
        /// The WindLoadForm._onLoadSettings variable.
        /// </summary>
        private string _onLoadSettings;

        /// <summary>
        ///  The default settings value for static construction non-geo.
        /// </summary>
        private const string _defaultSettings = "COUNTRY:0$MODE:AUTO$HEIGHT:20.$WIDTH:10.$DEPTH:10.$ALTITUDE:0."
            + "$TERRAINCATEGORY:0$NAMEZONE:1$CPE_TYPE:1$BUILDING_EXPOSITION:0$GAPAROUNDBUILDING:15.$GAPTHENEXTBUILDING:0."
            + "$TYPE_PERMEABILITY:PERMEABILITY_STATUS_CLOSE$LEFT_SIDE_PERCENT_PERMEABILITY:0.$RIGHT_SIDE_PERCENT_PERMEABILITY:0."
            + "$REAR_SIDE_PERCENT_PERMEABILITY:0.$FRONT_SIDE_PERCENT_PERMEABILITY:0.$POSITIVE_PRESURE:0.2$NEGATIVE_PRESURE:-0.3$TRANS_ID:114"
            + "$TRANS_AREA:ST_WINDLD$TRANS_TERAIN_ID:51$TRANS_TERAIN_AREA:ST_WINDLD$TRANS_WINDZONE_ID:44$TRANS_WINDZONE_AREA:ST_WINDLD"
            + "$TRANS_CANTON_ID:0$TRANS_CANTON_AREA:ST_FR_001$CANTONID:10016$DEPARTMENTID:-1$";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel WindLoadMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lLoading;
        /// <summary>
        /// Its size after layout sets the form's fixed size in WindLoadForm_Load.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Output wind load results.
        /// </summary>
        public string Results { get; private set; }

        /// <summary>
        /// Output settings.
        /// </summary>
        public string Settings { get; private set; }

        /// <summary>
        /// Highest wind load.
        /// </summary>
        public double HighestWindLoad { get; private set; }

        /// <summary>
        /// Highest snow load.
        /// </summary>
        public double HighestSnowLoad { get; private set; }

        /// <summary>
        /// Wind Loads array. Use this with GetWindLoadResult in WindLoadInfo.cs
        /// </summary>
        public double[] WindLoads { get; private set; }

        /// <summary>
        /// Snow Loads array. Use this with GetSnowLoadResult in WindLoadInfo.cs
        /// </summary>
        public double[] SnowLoads { get; private set; }

        /// <summary>
        /// Boolean for new result.
        /// </summary>
        public bool NewResults { get; private set; }

        /// <summary>
        /// Returns the snow factor that is then multiplied by the base snow load value found for the given snow zone.
        /// </summary>
        public double SnowFactorBasedOnZone { get; private set; }

        /// <summary>
        ///  The StaticWindAndSnowResults.
        /// </summary>
        public StaticWindAndSnowResults StaticWindAndSnowResults { get; private set; }

        public WindLoadForm()
        {
            // The -1 load values mean nothing has been computed yet, and 1.5 is the snow factor
            // until a save recomputes it from the chosen snow zone.
            InitializeComponent();
            this.Icon = HN_Utils.GetBrandIcon();

            this.Results = null;
            this.Settings = null;
            // -1.0f is a float literal that widens to the double -1.0.
            this.HighestWindLoad = -1.0f;
            this.HighestSnowLoad = -1.0f;
            this._displayType = DisplayType.UNKNOWN;
            this._onLoadSettings = null;
            this._WindLoadGeometryManager = null;
            this.WindLoads = new double[0];
            this.NewResults = false;
            this.StaticWindAndSnowResults = null;
            this.SnowFactorBasedOnZone = 1.5;
        }

        /// <summary>
        /// Builds the control only the first time or after SetDisplayType, so reopening the same
        /// form keeps the existing control and its state.
        /// </summary>
        private void WindLoadForm_Load(object sender, EventArgs e)
        {
            //DLG_WindModuleConfig is inside a panel to make the translation easier.//
            if (this._DLG_WindModuleConfig == null || _changedDisplayType)
            {
                // The whole control is replaced when the display type changes, and it is
                // translated before being added to the panel.
                this._DLG_WindModuleConfig = new DLG_WindModuleConfig(_displayType);
                this.TranslateForm();
                this.TranslateWindLoad();
                this._DLG_WindModuleConfig.TranslateComboBox();

                this.WindLoadMain.Controls.Clear();
                this.WindLoadMain.Controls.Add(_DLG_WindModuleConfig);
                this.WindLoadMain.Size = new Size(_DLG_WindModuleConfig.Width, _DLG_WindModuleConfig.Height);
                // Equal minimum and maximum sizes lock the form size. For example, a 600x400
                // layout gives a fixed 640x440 form.
                this.MaximumSize = new Size(this.tableLayoutPanel1.Width + 40, this.tableLayoutPanel1.Height + 40);
                this.MinimumSize = this.MaximumSize;
                _changedDisplayType = false;
            }

            // Settings stored by SetSettings with setOutputSettings false win over Settings and
            // are used once, because the field is cleared. Otherwise the last output Settings are
            // reapplied to the control.
            if (this._onLoadSettings != null)
            {
                this._DLG_WindModuleConfig.SetSettings(this._onLoadSettings);
                this._onLoadSettings = null;
            }
            else if (this.Settings != null)
            {
                this._DLG_WindModuleConfig.SetSettings(this.Settings);
            }
        }

        /// <summary>
        /// Set display type. <para />
        /// Never rename this method.
        /// </summary>
        public void SetDisplayType(ModelWrapper.ShapeType shape)
        {
            // Only sets the flag. The control is rebuilt on the next Load, not here.
            _changedDisplayType = true;
            switch (shape)
            {
                // Buildings and composite buildings share the BUILDING view, units get UNIT, and
                // pillars, walls and any other shape fall back to ALL.
                case ModelWrapper.ShapeType.BUILDING:
                case ModelWrapper.ShapeType.BUILDING_COMPOSITE:
                    _displayType = DisplayType.BUILDING;
                    break;
                case ModelWrapper.ShapeType.UNIT:
                    _displayType = DisplayType.UNIT;
                    break;
                case ModelWrapper.ShapeType.PILLAR:
                case ModelWrapper.ShapeType.WALL:
                default:
                    _displayType = DisplayType.ALL;
                    break;
            }
        }

        /// <summary>
        /// Sets the given settings string as onLoadSettings or Settings.<para />
        /// Never rename this method.
        /// </summary>
        public void SetSettings(string settings, bool setOutputSettings = true)
        {
            // A null string changes no settings, but NewResults is still reset below.
            if (settings != null)
            {
                // If the control already exists, it gets the settings at once. Otherwise they only
                // take effect on the next Load.
                if (_DLG_WindModuleConfig != null)
                {
                    this._DLG_WindModuleConfig.SetSettings(settings);
                }

                // With setOutputSettings true the string becomes the output Settings. With false
                // it is kept only for the next Load and Settings stays as it was.
                if (setOutputSettings)
                {
                    this.Settings = settings;
                }
                else
                {
                    this._onLoadSettings = settings;
                }
            }

            // Any new settings mark earlier results as stale until the next save.
            this.NewResults = false;
        }

        /// <summary>
        /// Sets the WindLoadGeometryManager.<para />
        /// Never rename this method.
        /// </summary>
        public void SetWindLoadGeometryManager(WindLoadGeometryManager manager)
        {
            // The manager adjusts either the stored Settings or, when those are null or empty, the
            // built-in default string. The outcome is applied on load without replacing the output
            // Settings.
            if (string.IsNullOrEmpty(this.Settings))
            {
                this.SetSettings(manager.UpdateWindLoadSettings(_defaultSettings), false);
            }
            else
            {
                this.SetSettings(manager.UpdateWindLoadSettings(this.Settings), false);
            }
            // Kept so that a save can push settings and zones back into the manager.
            this._WindLoadGeometryManager = manager;
        }
        
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The buttons stay disabled while results are computed, so the save cannot start twice
            // or be cancelled midway.
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            // The control only exists after Load has run, so this handler relies on the form
            // having been shown.
            Results = _DLG_WindModuleConfig.GetWindLoadResult();
            Settings = _DLG_WindModuleConfig.GetWindLoadSettings();

            //Calculation of the factor that gets multiplied to the normative snow load bacause of the zone ids.//
            int snowZone = _DLG_WindModuleConfig.GetSnowZoneName();
            // The snow zone, country and display type read from the control determine the snow
            // factor.
            SnowFactorBasedOnZone = EvaluateSnowFactorBasedOnSnowZone(snowZone, _DLG_WindModuleConfig.GetCountry(), _DLG_WindModuleConfig.GetDisplayType());

            if (this._WindLoadGeometryManager != null)
            {
                // Sends the saved settings back so the manager's geometry data matches what the
                // user confirmed.
                _WindLoadGeometryManager.UpdateSettingsFromWindLoad(this.Settings);

            }

            HWindLoadResultManage info = null;

            if (this._WindLoadGeometryManager != null)
            {
                // Zones are set before the geometry data is fetched, so the result manager works
                // from the current wind and snow zones.
                _WindLoadGeometryManager.SetWindZone(_DLG_WindModuleConfig.GetWindZoneName());
                _WindLoadGeometryManager.SetSnowZone(_DLG_WindModuleConfig.GetSnowZoneName());
                info = new HWindLoadResultManage(Results, _WindLoadGeometryManager.GetStaticWindLoadData());
                HighestWindLoad = info.GetHighestWindLoad();
                HighestSnowLoad = info.GetHighestSnowLoad();
            }
            else
            {
                // Without a manager only the result string is available, so just the wind peak is
                // updated and HighestSnowLoad keeps its previous value.
                info = new HWindLoadResultManage(Results);
                HighestWindLoad = info.GetHighestWindLoad();
            }
            WindLoads = info.GetWindLoads();
            SnowLoads = info.GetSnowLoads();
            StaticWindAndSnowResults = info.GetWindAndSnowResults();

            // Tells the caller that the properties above hold fresh values. SetSettings clears
            // this again.
            NewResults = true;
            DialogResult = DialogResult.OK;
            btnSave.Enabled = true;
            btnCancel.Enabled = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves Results, Settings and the load properties as they were.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void TranslateForm()
        {
            // The button texts are translated inside the BUTT_TXT group that Begin and End
            // bracket, with the current text passed along. The title is then translated with its
            // group given explicitly.
            Translation tr = Translation.amadeusTranslationInterface;
            tr.Begin("BUTT_TXT");
            btnSave.Text = tr.TranslateMessage(1, btnSave.Text);
            btnCancel.Text = tr.TranslateMessage(2, btnCancel.Text);
            tr.End();

            this.Text = tr.TranslateMessage("STT_CSR", 16, this.Text);
        }
    }
}
