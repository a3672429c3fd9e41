/*
 * Shows a settings dialog that copies a GraphicsSettings value onto radio groups for render
 * system, performance mode and image quality plus a logging checkbox, and builds a new
 * GraphicsSettings from those controls when asked. The constructor loads the given settings,
 * disables XNA if it cannot be loaded, then applies the rules between controls. Every
 * render-system and mode radio is wired to HandleRSCheckChange, so the rules are applied again on
 * each toggle. OK and Cancel only set DialogResult and close; the caller reads GraphicsSettings
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils
{
    public partial class GraphicsSettingsForm
        : Form
    {
        /// <summary>
        /// Each read builds a fresh object from the current control states, so it reflects edits
        /// even after Cancel.
        /// </summary>
        public GraphicsSettings GraphicsSettings
        {
            get
            {
                return GetSettings();
            }
        }

        public GraphicsSettingsForm()
            : this(GraphicsSettings.DefaultSettings)
        {
        }

        public GraphicsSettingsForm(GraphicsSettings graiphicsSettings)
        {
            InitializeComponent();
            LocalizeControlTexts();

            // Order matters: CheckXna may move the selection from XNA to OpenGL, so the rules are
            // applied last, against the final selection.
            if (!this.DesignMode)
            {
                LoadSettings(graiphicsSettings);
                CheckXna();
                HandleRenderSystemChanged();
            }
        }

        /// <summary>
        /// Replaces the designer's fixed texts with CultureData strings.
        /// </summary>
        public void LocalizeControlTexts()
        {
            this.Text = CultureData.GraphicsSettings;
            this.gbRenderSystem.Text = CultureData.RenderSystem;
            this.chkDebugLog.Text = CultureData.VerboseLogging;
            this.gbGraphicsMode.Text = CultureData.GraphicsMode;
            this.rbMode1.Text = CultureData.GraphicsModePreferMaximumPerformance;
            this.rbMode2.Text = CultureData.GraphicsModeBalanced;
            this.rbMode3.Text = CultureData.GraphicsModePreferMaximumStability;
            this.gbImageQuality.Text = CultureData.ImageQuality;
            this.rbHighQuality.Text = CultureData.ImageQualityHigh;
            this.rbMediumQuality.Text = CultureData.ImageQualityMedium;
            this.rbLowQuality.Text = CultureData.ImageQualityLow;
            this.btnOk.Text = CultureData.Ok;
            this.btnCancel.Text = CultureData.Cancel;
        }

        /// <summary>
        /// When TryLoadKnownRenderSystem returns null, the XNA radio is disabled, and OpenGL takes
        /// over if XNA was selected.
        /// </summary>
        private void CheckXna()
        {
            var rs = RenderSystem.TryLoadKnownRenderSystem("XNA");
            if (rs == null)
            {
                if (this.rbXna.Checked)
                {
                    this.rbXna.Checked = false;
                    this.rbOpenGl.Checked = true;
                }
                this.rbXna.Enabled = false;
            }
        }

        /// <summary>
        /// XNA forces logging off. Software disables the mode group and High/Medium and forces Low.
        /// High is allowed only with maximum performance: Balanced with High drops to Medium.
        /// </summary>
        private void HandleRenderSystemChanged()
        {
            if (this.rbXna.Checked)
            {
                this.chkDebugLog.Checked = false;
                this.chkDebugLog.Enabled = false;
            }
            else
            {
                this.chkDebugLog.Enabled = true;
            }

            this.rbHighQuality.Enabled = !this.rbSoftware.Checked && this.rbMode1.Checked;
            this.rbMediumQuality.Enabled = !this.rbSoftware.Checked;
            this.gbGraphicsMode.Enabled = !this.rbSoftware.Checked;

            if (this.rbSoftware.Checked)
            {
                this.rbLowQuality.Checked = true;
            }

            if (!this.rbMode1.Checked && this.rbHighQuality.Checked)
            {
                this.rbMediumQuality.Checked = true;
            }
        }

        /// <summary>
        /// Name matching ignores case and unknown names throw. SoftwareOffscreenRendering takes
        /// precedence over ForceDisableShadows. For example, a limit of 1800 with shadows disabled
        /// becomes min(1800, 1600) = 1600, which selects Medium.
        /// </summary>
        private void LoadSettings(GraphicsSettings settings)
        {
            int imageSizeLimit = settings.ImageSizeLimit;

            switch (settings.RenderSystemName.ToUpperInvariant())
            {
                case "XNA":
                    this.rbXna.Checked = true;
                    break;
                case "OPENGL":
                    this.rbOpenGl.Checked = true;
                    break;
                case "OPENGL.LLVMPIPE":
                    this.rbSoftware.Checked = true;
                    imageSizeLimit = 1024;
                    this.rbHighQuality.Enabled = false;
                    this.rbMediumQuality.Enabled = false;
                    break;
                default:
                    throw new Exception("GraphicsSettingsForm: Unknown render system type!");
            }

            this.chkDebugLog.Checked = settings.DebugLog;

            if (settings.SoftwareOffscreenRendering)
            {
                this.rbMode3.Checked = true;
            }
            else if (settings.ForceDisableShadows)
            {
                this.rbMode2.Checked = true;
                imageSizeLimit = System.Math.Min(imageSizeLimit, 1600);
                this.rbHighQuality.Enabled = false;
            }
            else
            {
                this.rbMode1.Checked = true;
            }

            // The thresholds match the values GetSettings writes, so a stored 2048, 1600 or 1024
            // keeps its level when loaded again.
            if (imageSizeLimit >= 2048)
            {
                this.rbHighQuality.Checked = true;
            }
            else if (imageSizeLimit >= 1600)
            {
                this.rbMediumQuality.Checked = true;
            }
            else
            {
                this.rbLowQuality.Checked = true;
            }
        }

        /// <summary>
        /// Reverses LoadSettings, but quality is saved as exactly 2048, 1600 or 1024, so a loaded
        /// 3000 is saved as 2048.
        /// </summary>
        private GraphicsSettings GetSettings()
        {
            GraphicsSettings settings = new GraphicsSettings();

            if (this.rbXna.Checked)
            {
                settings.RenderSystemName = "XNA";
            }
            else if (this.rbOpenGl.Checked)
            {
                settings.RenderSystemName = "OPENGL";
            }
            else
            {
                settings.RenderSystemName = "OPENGL.LLVMPIPE";
            }

            if (this.rbMode1.Checked)
            {
                settings.ForceDisableShadows = false;
                settings.SoftwareOffscreenRendering = false;
            }
            else if (this.rbMode2.Checked)
            {
                settings.ForceDisableShadows = true;
                settings.SoftwareOffscreenRendering = false;
            }
            else
            {
                settings.ForceDisableShadows = true;
                settings.SoftwareOffscreenRendering = true;
            }

            settings.DebugLog = this.chkDebugLog.Checked;

            if (this.rbHighQuality.Checked)
            {
                settings.ImageSizeLimit = 2048;
            }
            else if (this.rbMediumQuality.Checked)
            {
                settings.ImageSizeLimit = 1600;
            }
            else
            {
                settings.ImageSizeLimit = 1024;
            }

            return settings;
        }

        /// <summary>
        /// Switching radios raises CheckedChanged for both the unchecked and the checked button, so
        /// the rules run twice, which is harmless because they are idempotent.
        /// </summary>
        private void HandleRSCheckChange(object sender, EventArgs e)
        {
            HandleRenderSystemChanged();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets a ShowDialog caller tell OK from Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
