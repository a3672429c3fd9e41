using System;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WF_CheckArticleIntegrity : System.Windows.Forms.Form
    {
        private bool m_bCheckZoneAndShellForLengthArticle;
        private HN_Manager m_pManager;
        private eArticleType m_articleType;
        private eArticleSelected m_articleSelected;
        private string m_ArticleShortCut;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void rbZoneShellsOn_CheckedChanged(object sender, EventArgs e)
        {
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Enabled = rbZoneShellsOn.Checked;
            this.CHB_ZoneShellLengthArticleZoneShell.Enabled = rbZoneShellsOn.Checked;
            this.CHB_ZoneShellLengthArticleZoneEmpty.Enabled = rbZoneShellsOn.Checked;
        }
        private void Dlg_WF_CheckArticleIntegrity_Shown(object sender, EventArgs e)
        {
            if (m_bCheckZoneAndShellForLengthArticle)
            {
                CheckZoneAndShellForLengthArticle();
            }
        }

        private void Translate()
        {
            HN_Translation translation = new HN_Translation("WF_CHECKPD");

            //"Check article´s consistency ...";
            this.Text = translation.TransStatic(0, this.Text);

            //Buttons
            this.btnStart.Text = translation.TransDefButton(29, "__Start");
            this.btnClose.Text = translation.TransDefButton(9, this.btnClose.Text);

            //Label selection
            this.grpSelection.Text = translation.TransStatic(29, this.grpSelection.Text);

            // Radio for article type
            this.rbBoth.Text = translation.TransStatic(23, this.rbBoth.Text);
            this.rbLengthArt.Text = translation.TransStatic(24, this.rbLengthArt.Text);
            this.rbPieceArt.Text = translation.TransStatic(25, this.rbPieceArt.Text);

            // Check box for article selection
            this.cbSFDefined.Text = translation.TransStatic(9, this.cbSFDefined.Text);
            this.cbSFInDB.Text = translation.TransStatic(10, this.cbSFInDB.Text);      
            this.cbSFInPalettes.Text = translation.TransStatic(11, this.cbSFInPalettes.Text); 

            this.cbPaletteDefined.Text = translation.TransStatic(9, this.cbPaletteDefined.Text);
            this.cbPaletteInDB.Text = translation.TransStatic(10, this.cbPaletteInDB.Text);     

            // data base list
            this.ArtAbbrev.HeaderText = translation.TransStatic(28, this.ArtAbbrev.HeaderText);
            this.articleId.HeaderText = translation.TransStatic(2, this.articleId.HeaderText);
            this.pd.HeaderText = translation.TransStatic(3, this.pd.HeaderText);
            this.pdId.HeaderText = translation.TransStatic(4, this.pdId.HeaderText);
            this.error.HeaderText = translation.TransStatic(5, this.error.HeaderText); 

            // Articles area
            this.mSFErrTypLabel.Text = translation.TransStatic(6, this.mSFErrTypLabel.Text); // Errors types - Surface finish
            this.mErrTypPalLabel.Text = translation.TransStatic(1, this.mErrTypPalLabel.Text); // Errors types - Palette

            this.mArtOffRadioButton.Text = translation.TransStatic(30, this.mArtOffRadioButton.Text);  // Off
            this.mArtPalIsDualColCheckBox.Text = translation.TransStatic(33, this.mArtPalIsDualColCheckBox.Text); // Palette is dual color
            this.mArtDualColorNotUniqueCheckBox.Text = translation.TransStatic(34, this.mArtDualColorNotUniqueCheckBox.Text); // Dual color is not unique

            // Surface finish palette dialog area
            this.mPalCtrlGrpBox.Text = translation.TransStatic(31, this.mPalCtrlGrpBox.Text); // Selection palette control
            this.mSurfCtrlGrpBox.Text = translation.TransStatic(32, this.mSurfCtrlGrpBox.Text); // Selection surface finish control

            this.mPalettesCtrlRadioButton.Text = translation.TransStatic(35, this.mPalettesCtrlRadioButton.Text); // Control dual color surfaces
            this.mPalettesCtrlOffRadioButton.Text = translation.TransStatic(36, this.mPalettesCtrlOffRadioButton.Text);

            this.mSurfCtrlRadioButton.Text = translation.TransStatic(37, this.mSurfCtrlRadioButton.Text);
            this.mSurfCtrlOffRadioButton.Text = translation.TransStatic(38, this.mSurfCtrlOffRadioButton.Text);  // Off

            this.mPalCtrlSurfFinLabel.Text = translation.TransStatic(39, this.mPalCtrlSurfFinLabel.Text); // Error types - Surface finish
            this.mSurfFinCtrlErrTypLabel.Text = translation.TransStatic(40, this.mSurfFinCtrlErrTypLabel.Text);  // Error types  

            this.mPalCtrlSurfFinRefNotDbCheckBox.Text = translation.TransStatic(41, this.mPalCtrlSurfFinRefNotDbCheckBox.Text);
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Text = translation.TransStatic(42, this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Text);
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Text = translation.TransStatic(48, this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Text);

            this.mMissingColorInMonoPalCheckBox.Text = translation.TransStatic(52, this.mMissingColorInMonoPalCheckBox.Text);
            this.mUniquenessColorInMonoPalCheckBox.Text = translation.TransStatic(53, this.mUniquenessColorInMonoPalCheckBox.Text);

            // DataBase data
            this.ArtAbbrev.HeaderText = translation.TransStatic(28, this.ArtAbbrev.HeaderText);
            this.articleId.HeaderText = translation.TransStatic(2, this.articleId.HeaderText);
            this.pd.HeaderText = translation.TransStatic(3, this.pd.HeaderText);
            this.pdId.HeaderText = translation.TransStatic(4, this.pdId.HeaderText);
            this.error.HeaderText = translation.TransStatic(5, this.error.HeaderText);

            // supplier empty/ replace
            this.boxSup.Text = translation.TransStatic(56, this.boxSup.Text);
            this.rb_SupOff.Text = translation.TransStatic(57, this.rb_SupOff.Text);
            this.rb_SupOn.Text = translation.TransStatic(58, this.rb_SupOn.Text);
            this.lb_SupSelect.Text = translation.TransStatic(59, this.lb_SupSelect.Text);
            
            this.rb_SupLength.Text = translation.TransStatic(60, this.rb_SupLength.Text);
            this.rb_SupPiece.Text = translation.TransStatic(61, this.rb_SupPiece.Text);
            this.rb_SupSurface.Text = translation.TransStatic(62, this.rb_SupSurface.Text);
            this.lb_SupReplace.Text = translation.TransStatic(63, this.lb_SupReplace.Text);
            this.chb_SupIfEmpty.Text = translation.TransStatic(64, this.chb_SupIfEmpty.Text);
            this.chb_SupIfDifferentThan.Text = translation.TransStatic(65, this.chb_SupIfDifferentThan.Text);
            this.chb_SupReplace.Text = translation.TransStatic(66, this.chb_SupReplace.Text);

            this.mConfigurableCheckBox.Text = translation.TransStatic(73, this.mConfigurableCheckBox.Text);

            this.btn_SupPicker.Image = m_pManager.IconList22x20[37];
            this.btn_SupPickerReplace.Image = m_pManager.IconList22x20[37];
            this.mConfigurableButton.Image = m_pManager.IconList22x20[37];

            // Check zones and shells for article length
            this.GBX_ZonesShells.Text = translation.TransStatic(74, this.GBX_ZonesShells.Text);
            this.rbCheckZoneShellsOff.Text = translation.TransStatic(75, this.rbCheckZoneShellsOff.Text);
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Text = translation.TransStatic(76, this.CHB_ZoneShellLengthArticlePartZoneEmpty.Text);
            this.CHB_ZoneShellLengthArticleZoneShell.Text = translation.TransStatic(77, this.CHB_ZoneShellLengthArticleZoneShell.Text);
            this.rbZoneShellsOn.Text = translation.TransStatic(78, this.rbZoneShellsOn.Text);
            this.CHB_ZoneShellLengthArticleZoneEmpty.Text = translation.TransStatic(79, this.CHB_ZoneShellLengthArticleZoneEmpty.Text);
            this.LBL_ZoneShellLengthArticlePart.Text = translation.TransStatic(80, this.LBL_ZoneShellLengthArticlePart.Text);
            this.LBL_ZoneShellLengthArticle.Text = translation.TransStatic(60, this.LBL_ZoneShellLengthArticle.Text);

            HN_Translation tooltips = new HN_Translation("TOOLTIP");
            if (tooltips != null)
            {
                this.toolTip1.SetToolTip(this.btnSave, tooltips.TransStatic(34, "__Save"));
                this.toolTip1.SetToolTip(this.btnPrint, tooltips.TransStatic(21, "__Print"));
                tooltips.Dispose();
            }
            translation.InitEventOnTranslationControls(Controls);

            translation.Dispose();

            this.tx_SupReplace.MaxLength = 50;
            this.tx_SupChoose.MaxLength = 50;
            mConfigurableTextBox.MaxLength = 50;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
        }

        void CheckProcess(StaticConstructInterfaceLib.IStaticConstructArticleContainer aContainer)
        {
            this.Enabled = false;
            switch (m_articleType)
            {
                case eArticleType.LengthArticle:
                    {
                        CheckLengthArticleIntegrity(aContainer);
                    }
                    break;
                case eArticleType.PieceArticle:
                    {
                        CheckPieceArticleIntegrity(aContainer);
                    }
                    break;
                case eArticleType.BothArticles:
                    {
                        CheckLengthArticleIntegrity(aContainer);
                        CheckPieceArticleIntegrity(aContainer);
                    }
                    break;
            }

            if (mPalettesCtrlRadioButton.Checked)
            {
                if (mPalCtrlSurfFinRefNotDbCheckBox.Checked || mPalCtrlSurfFinRefIdNotDefinedCheckBox.Checked)
                {
                    CheckSurfaceReferenceInAllDualPalettes(aContainer);
                }
            }
            if (mSurfCtrlRadioButton.Checked && mSurfCtrlNotUniqueIdOfDualColCheckBox.Checked)
            {
                CheckSurfFinishMonoColorsIdUnity(aContainer);
            }

            switch (m_articleSelected)
            {
                case eArticleSelected.LengthArticleSupplier:
                    {
                        CheckLengthArticleIntegritySupplier(aContainer);
                    }
                    break;
                case eArticleSelected.PieceArticleSupplier:
                    {
                        CheckPieceArticleIntegritySupplier(aContainer);
                    }
                    break;
                case eArticleSelected.SupplierWithSurfaceFinish:
                    {
                        CheckSurfaceFinishIntegritySupplier(aContainer);
                    }
                    break;
            }
            if (rbZoneShellsOn.Checked)
            {
                if (this.CHB_ZoneShellLengthArticleZoneEmpty.Checked ||
                    this.CHB_ZoneShellLengthArticleZoneShell.Checked)
                {
                    GenerateZonesOfLengthArticles(aContainer, this.CHB_ZoneShellLengthArticleZoneEmpty.Checked, this.CHB_ZoneShellLengthArticleZoneShell.Checked);
                }
            }
            if (rbZoneShellsOn.Checked)
            {
                if (this.CHB_ZoneShellLengthArticlePartZoneEmpty.Checked)
                {
                    GenerateZonesOfLengthArticleParts(aContainer);
                }
            }
            this.Enabled = true;
        }

        bool ActiveCheckBox()
        {
            bool bEnableButton = false;

            if (m_articleType != eArticleType.SupplierArticle)
            {
                bEnableButton = cbSFDefined.Checked || cbSFInDB.Checked || cbSFInPalettes.Checked ||
                                mUniquenessColorInMonoPalCheckBox.Checked ||
                                cbPaletteDefined.Checked || cbPaletteInDB.Checked ||
                                (m_articleType == eArticleType.BothArticles && mArtPalIsDualColCheckBox.Checked) ||
                                (m_articleType == eArticleType.PieceArticle && mArtPalIsDualColCheckBox.Checked) ||
                                (m_articleType == eArticleType.BothArticles && mArtDualColorNotUniqueCheckBox.Checked) ||
                                (m_articleType == eArticleType.LengthArticle && mArtDualColorNotUniqueCheckBox.Checked) ||
                                (m_articleType == eArticleType.BothArticles && mMissingColorInMonoPalCheckBox.Checked) ||
                                (m_articleType == eArticleType.LengthArticle && mMissingColorInMonoPalCheckBox.Checked) ||
                                (m_articleType == eArticleType.BothArticles && mConfigurableCheckBox.Checked) ||
                                (m_articleType == eArticleType.LengthArticle && mConfigurableCheckBox.Checked) ||
                                (m_articleType == eArticleType.PieceArticle && mConfigurableCheckBox.Checked);
            }
            if (mPalettesCtrlRadioButton.Checked && (mPalCtrlSurfFinRefNotDbCheckBox.Checked || mPalCtrlSurfFinRefIdNotDefinedCheckBox.Checked))
            {
                bEnableButton = true;
            }
            if (mSurfCtrlRadioButton.Checked && mSurfCtrlNotUniqueIdOfDualColCheckBox.Checked)
            {
                bEnableButton = true;
            }
            if (rb_SupOn.Checked && (chb_SupIfEmpty.Checked|| chb_SupIfDifferentThan.Checked))
            {
                bEnableButton = true;
            }
            if (rbZoneShellsOn.Checked && (CHB_ZoneShellLengthArticlePartZoneEmpty.Checked || CHB_ZoneShellLengthArticleZoneShell.Checked || CHB_ZoneShellLengthArticleZoneEmpty.Checked))
            {
                bEnableButton = true;
            }
            return bEnableButton;
        }

        void OpenProgressBar(int aMaximunValue)
        {
            this.progressBarProcess.Maximum = aMaximunValue;
            this.progressBarProcess.Minimum = 0;
            this.progressBarProcess.Step = 1;
            this.progressBarProcess.Value = 0;
            this.Cursor = Cursors.WaitCursor;
        }

        void IncrementProgressBar()
        {
            this.progressBarProcess.Value++;
        }

        void CloseProgressBar()
        {
            this.progressBarProcess.Maximum = 100;
            this.progressBarProcess.Minimum = 0;
            this.progressBarProcess.Step = 1;
            this.progressBarProcess.Value = 0;
            this.Cursor = Cursors.Default;
        }

        private void OnPalCtrlCheckedChanged(object sender, EventArgs e)
        {
            SetPalettesControlOptionsEnabled(true);
        }

        private void OnPalCtrlOffCheckedChanged(object sender, EventArgs e)
        {
            SetPalettesControlOptionsEnabled(false);
        }
        private void OnSurfCtrlCheckedChanged(object sender, EventArgs e)
        {
            SetSurfacesControlOptionsEnabled(true);
        }

        private void OnSurfCtrlOffCheckedChanged(object sender, EventArgs e)
        {
            SetSurfacesControlOptionsEnabled(false);
        }
        
        private void OnArtCtrlOffCheckedChanged(object sender, EventArgs e)
        {
            SetArticlesControlOptionsEnabled(false);
        }

        private void OnBothArtCtrlCheckedChanged(object sender, EventArgs e)
        {
            SetArticlesControlOptionsEnabled(true);
        }

        private void OnLenArtCtrlCheckedChanged(object sender, EventArgs e)
        {
            SetArticlesControlOptionsEnabled(true);
            this.mArtPalIsDualColCheckBox.Enabled = false;
        }

        private void OnPcArtCtrlCheckedChanged(object sender, EventArgs e)
        {
            SetArticlesControlOptionsEnabled(true);
            this.mArtDualColorNotUniqueCheckBox.Enabled = false;
            this.mMissingColorInMonoPalCheckBox.Enabled = false;
        }

        void SetArticlesControlOptionsEnabled(bool iIsEnabled)
        {
            cbSFDefined.Enabled = iIsEnabled;
            cbSFInDB.Enabled = iIsEnabled;
            cbSFInPalettes.Enabled = iIsEnabled;
            cbPaletteDefined.Enabled = iIsEnabled;
            cbPaletteInDB.Enabled = iIsEnabled;
            mArtPalIsDualColCheckBox.Enabled = iIsEnabled;
            this.mArtDualColorNotUniqueCheckBox.Enabled = iIsEnabled;
            this.mUniquenessColorInMonoPalCheckBox.Enabled = iIsEnabled;
            this.mMissingColorInMonoPalCheckBox.Enabled = iIsEnabled;
            this.mConfigurableCheckBox.Enabled = iIsEnabled;
            this.mConfigurableComboBox.Enabled = mConfigurableCheckBox.Checked && mConfigurableCheckBox.Enabled;
            this.mConfigurableTextBox.Enabled = mConfigurableCheckBox.Checked && mConfigurableCheckBox.Enabled;
            this.mConfigurableButton.Enabled = mConfigurableCheckBox.Checked && mConfigurableCheckBox.Enabled;
        }

        void SetPalettesControlOptionsEnabled(bool iIsEnabled)
        {
            this.mPalCtrlSurfFinRefNotDbCheckBox.Enabled = iIsEnabled;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Enabled = iIsEnabled;
        }
        void SetSurfacesControlOptionsEnabled(bool iIsEnabled)
        {
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Enabled = iIsEnabled;
        }

        void SetSupplierControlOptionsEnabled(bool iIsEnabled)
        {
            rb_SupLength.Enabled = iIsEnabled;
            rb_SupPiece.Enabled = iIsEnabled;
            rb_SupSurface.Enabled = iIsEnabled;
            chb_SupIfEmpty.Enabled = iIsEnabled;
            chb_SupIfDifferentThan.Enabled = iIsEnabled;
            cob_SupChoose.Enabled = iIsEnabled;
            tx_SupChoose.Enabled = iIsEnabled;
            btn_SupPicker.Enabled = iIsEnabled;
            chb_SupReplace.Enabled = iIsEnabled;
            cob_SupReplace.Enabled = iIsEnabled;
            tx_SupReplace.Enabled = iIsEnabled;
            btn_SupPickerReplace.Enabled = iIsEnabled;
        }

        private void rb_SupOn_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_SupOn.Checked)
            {
                SetSupplierControlOptionsEnabled(true);
                chb_SupIfDifferentThan_CheckedChanged(null, null);
                chb_SupReplace_CheckedChanged(null, null);
            }
        }

        private void rb_SupOff_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_SupOff.Checked)
            {
                SetSupplierControlOptionsEnabled(false);
            }
        }

        private void chb_SupIfDifferentThan_CheckedChanged(object sender, EventArgs e)
        {
            cob_SupChoose.Enabled = chb_SupIfDifferentThan.Checked;
            tx_SupChoose.Enabled = chb_SupIfDifferentThan.Checked;
            btn_SupPicker.Enabled = chb_SupIfDifferentThan.Checked;
            chb_SupReplace.Enabled = chb_SupIfDifferentThan.Checked;
            if (!chb_SupIfDifferentThan.Checked)
            {
                chb_SupReplace.Checked = false;
                chb_SupReplace.Enabled = false;
                cob_SupChoose.Enabled = false;
                tx_SupChoose.Enabled = false;
                btn_SupPicker.Enabled = false;
            }
        }

        private void Dlg_WF_CheckArticleIntegrity_Load(object sender, EventArgs e)
        {
            rb_SupOn_CheckedChanged(null, null);
            FillComboboxLibrairie();
        }

        private void chb_SupReplace_CheckedChanged(object sender, EventArgs e)
        {
            cob_SupReplace.Enabled = chb_SupReplace.Checked;
            tx_SupReplace.Enabled = chb_SupReplace.Checked;
            btn_SupPickerReplace.Enabled = chb_SupReplace.Checked;
        }

        private void mConfigurableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.mConfigurableComboBox.Enabled = mConfigurableCheckBox.Checked;
            this.mConfigurableTextBox.Enabled = mConfigurableCheckBox.Checked;
            this.mConfigurableButton.Enabled = mConfigurableCheckBox.Checked;
        }

        void FillComboboxLibrairie()
        {
            HN_SelectItemList pHList = new HN_SelectItemList();

            Module1.PopulateWithFabricatorPrefixForPermanentData(pHList, false);
            Module1.PopulatePrefixForPermanentData(VELRANEX_pt_type.VELRANEX_pt_surface_finish, pHList, false);

            // Clear only of Libraries section
            cob_SupChoose.Items.Clear();
            cob_SupReplace.Items.Clear();
            mConfigurableComboBox.Items.Clear();

            for (int i = 0; i < pHList.Count; ++i)
            {
                cob_SupChoose.Items.Add(pHList.TextByIndex(i));
                cob_SupReplace.Items.Add(pHList.TextByIndex(i));
                mConfigurableComboBox.Items.Add(pHList.TextByIndex(i));
            }
            cob_SupChoose.SelectedIndex = 0;
            cob_SupReplace.SelectedIndex = 0;
            this.mConfigurableComboBox.SelectedIndex = 0;

            pHList.Dispose();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.dataGridViewResult = new System.Windows.Forms.DataGridView();
            this.ArtAbbrev = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.articleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pdId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pArticle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBarProcess = new System.Windows.Forms.ProgressBar();
            this.btnStart = new System.Windows.Forms.Button();
            this.cbSFDefined = new System.Windows.Forms.CheckBox();
            this.cbSFInDB = new System.Windows.Forms.CheckBox();
            this.cbSFInPalettes = new System.Windows.Forms.CheckBox();
            this.cbPaletteInDB = new System.Windows.Forms.CheckBox();
            this.cbPaletteDefined = new System.Windows.Forms.CheckBox();
            this.panelGeneral = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.GBX_ZonesShells = new System.Windows.Forms.GroupBox();
            this.LBL_ZoneShellLengthArticlePart = new System.Windows.Forms.Label();
            this.LBL_ZoneShellLengthArticle = new System.Windows.Forms.Label();
            this.rbCheckZoneShellsOff = new System.Windows.Forms.RadioButton();
            this.CHB_ZoneShellLengthArticlePartZoneEmpty = new System.Windows.Forms.CheckBox();
            this.CHB_ZoneShellLengthArticleZoneShell = new System.Windows.Forms.CheckBox();
            this.rbZoneShellsOn = new System.Windows.Forms.RadioButton();
            this.CHB_ZoneShellLengthArticleZoneEmpty = new System.Windows.Forms.CheckBox();
            this.boxSup = new System.Windows.Forms.GroupBox();
            this.btn_SupPickerReplace = new System.Windows.Forms.Button();
            this.tx_SupReplace = new System.Windows.Forms.TextBox();
            this.cob_SupReplace = new EvnoroComponents.VelranexComboBox();
            this.btn_SupPicker = new System.Windows.Forms.Button();
            this.pan_SupArticle = new System.Windows.Forms.Panel();
            this.lb_SupSelect = new System.Windows.Forms.Label();
            this.rb_SupPiece = new System.Windows.Forms.RadioButton();
            this.rb_SupSurface = new System.Windows.Forms.RadioButton();
            this.rb_SupLength = new System.Windows.Forms.RadioButton();
            this.chb_SupIfEmpty = new System.Windows.Forms.CheckBox();
            this.chb_SupReplace = new System.Windows.Forms.CheckBox();
            this.chb_SupIfDifferentThan = new System.Windows.Forms.CheckBox();
            this.lb_SupReplace = new System.Windows.Forms.Label();
            this.tx_SupChoose = new System.Windows.Forms.TextBox();
            this.cob_SupChoose = new EvnoroComponents.VelranexComboBox();
            this.rb_SupOff = new System.Windows.Forms.RadioButton();
            this.rb_SupOn = new System.Windows.Forms.RadioButton();
            this.mSurfCtrlGrpBox = new System.Windows.Forms.GroupBox();
            this.mSurfFinCtrlErrTypLabel = new System.Windows.Forms.Label();
            this.mSurfCtrlRadioButton = new System.Windows.Forms.RadioButton();
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox = new System.Windows.Forms.CheckBox();
            this.mSurfCtrlOffRadioButton = new System.Windows.Forms.RadioButton();
            this.mPalCtrlGrpBox = new System.Windows.Forms.GroupBox();
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox = new System.Windows.Forms.CheckBox();
            this.mPalCtrlSurfFinLabel = new System.Windows.Forms.Label();
            this.mPalettesCtrlRadioButton = new System.Windows.Forms.RadioButton();
            this.mPalCtrlSurfFinRefNotDbCheckBox = new System.Windows.Forms.CheckBox();
            this.mPalettesCtrlOffRadioButton = new System.Windows.Forms.RadioButton();
            this.grpSelection = new System.Windows.Forms.GroupBox();
            this.mConfigurableButton = new System.Windows.Forms.Button();
            this.mConfigurableTextBox = new System.Windows.Forms.TextBox();
            this.mConfigurableComboBox = new EvnoroComponents.VelranexComboBox();
            this.mConfigurableCheckBox = new System.Windows.Forms.CheckBox();
            this.mArtDualColorNotUniqueCheckBox = new System.Windows.Forms.CheckBox();
            this.mArtPalIsDualColCheckBox = new System.Windows.Forms.CheckBox();
            this.mUniquenessColorInMonoPalCheckBox = new System.Windows.Forms.CheckBox();
            this.mErrTypPalLabel = new System.Windows.Forms.Label();
            this.mSFErrTypLabel = new System.Windows.Forms.Label();
            this.mMissingColorInMonoPalCheckBox = new System.Windows.Forms.CheckBox();
            this.mArtOffRadioButton = new System.Windows.Forms.RadioButton();
            this.rbPieceArt = new System.Windows.Forms.RadioButton();
            this.rbBoth = new System.Windows.Forms.RadioButton();
            this.rbLengthArt = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).BeginInit();
            this.panelGeneral.SuspendLayout();
            this.panel1.SuspendLayout();
            this.GBX_ZonesShells.SuspendLayout();
            this.boxSup.SuspendLayout();
            this.pan_SupArticle.SuspendLayout();
            this.mSurfCtrlGrpBox.SuspendLayout();
            this.mPalCtrlGrpBox.SuspendLayout();
            this.grpSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(986, 6);
            this.btnClose.MinimumSize = new System.Drawing.Size(0, 20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "__Close";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // btnSave
            // 
            this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(879, 7);
            this.btnSave.MaximumSize = new System.Drawing.Size(20, 20);
            this.btnSave.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(20, 20);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = " ";
            this.toolTip1.SetToolTip(this.btnSave, "__Save");
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnPrint.BackColor = System.Drawing.Color.Transparent;
            this.btnPrint.Location = new System.Drawing.Point(853, 7);
            this.btnPrint.MaximumSize = new System.Drawing.Size(20, 20);
            this.btnPrint.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(20, 20);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = " ";
            this.toolTip1.SetToolTip(this.btnPrint, "__Print");
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // dataGridViewResult
            // 
            this.dataGridViewResult.AllowUserToAddRows = false;
            this.dataGridViewResult.AllowUserToDeleteRows = false;
            this.dataGridViewResult.AllowUserToResizeRows = false;
            this.dataGridViewResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewResult.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewResult.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ArtAbbrev,
            this.articleId,
            this.pd,
            this.pdId,
            this.error});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewResult.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewResult.GridColor = System.Drawing.SystemColors.WindowText;
            this.dataGridViewResult.Location = new System.Drawing.Point(7, 466);
            this.dataGridViewResult.MinimumSize = new System.Drawing.Size(50, 50);
            this.dataGridViewResult.MultiSelect = false;
            this.dataGridViewResult.Name = "dataGridViewResult";
            this.dataGridViewResult.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewResult.RowHeadersVisible = false;
            this.dataGridViewResult.RowHeadersWidth = 20;
            this.dataGridViewResult.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewResult.Size = new System.Drawing.Size(1054, 111);
            this.dataGridViewResult.TabIndex = 10;
            // 
            // ArtAbbrev
            // 
            this.ArtAbbrev.HeaderText = "__ArtType";
            this.ArtAbbrev.MinimumWidth = 40;
            this.ArtAbbrev.Name = "ArtAbbrev";
            this.ArtAbbrev.ReadOnly = true;
            this.ArtAbbrev.Width = 40;
            // 
            // articleId
            // 
            this.articleId.HeaderText = "__Article ID";
            this.articleId.MinimumWidth = 100;
            this.articleId.Name = "articleId";
            this.articleId.ReadOnly = true;
            // 
            // pd
            // 
            this.pd.HeaderText = "__Permanent Data";
            this.pd.MinimumWidth = 120;
            this.pd.Name = "pd";
            this.pd.ReadOnly = true;
            this.pd.Width = 120;
            // 
            // pdId
            // 
            this.pdId.HeaderText = "__ID";
            this.pdId.MinimumWidth = 100;
            this.pdId.Name = "pdId";
            this.pdId.ReadOnly = true;
            // 
            // error
            // 
            this.error.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.error.HeaderText = "__Error";
            this.error.MinimumWidth = 200;
            this.error.Name = "error";
            this.error.ReadOnly = true;
            // 
            // pArticle
            // 
            this.pArticle.Name = "pArticle";
            // 
            // progressBarProcess
            // 
            this.progressBarProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarProcess.Location = new System.Drawing.Point(9, 8);
            this.progressBarProcess.Name = "progressBarProcess";
            this.progressBarProcess.Size = new System.Drawing.Size(838, 16);
            this.progressBarProcess.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarProcess.TabIndex = 4;
            this.progressBarProcess.TabStop = false;
            // 
            // btnStart
            // 
            this.btnStart.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            this.btnStart.Location = new System.Drawing.Point(905, 6);
            this.btnStart.MinimumSize = new System.Drawing.Size(0, 20);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "__Execute";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // cbSFDefined
            // 
            this.cbSFDefined.AutoSize = true;
            this.cbSFDefined.BackColor = System.Drawing.Color.Transparent;
            this.cbSFDefined.Checked = true;
            this.cbSFDefined.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSFDefined.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbSFDefined.Location = new System.Drawing.Point(201, 30);
            this.cbSFDefined.MaximumSize = new System.Drawing.Size(170, 15);
            this.cbSFDefined.MinimumSize = new System.Drawing.Size(170, 15);
            this.cbSFDefined.Name = "cbSFDefined";
            this.cbSFDefined.Size = new System.Drawing.Size(170, 15);
            this.cbSFDefined.TabIndex = 3;
            this.cbSFDefined.Text = "__Is defined";
            this.cbSFDefined.UseVisualStyleBackColor = false;
            // 
            // cbSFInDB
            // 
            this.cbSFInDB.AutoSize = true;
            this.cbSFInDB.BackColor = System.Drawing.Color.Transparent;
            this.cbSFInDB.Checked = true;
            this.cbSFInDB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSFInDB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbSFInDB.Location = new System.Drawing.Point(201, 51);
            this.cbSFInDB.MaximumSize = new System.Drawing.Size(170, 15);
            this.cbSFInDB.MinimumSize = new System.Drawing.Size(170, 15);
            this.cbSFInDB.Name = "cbSFInDB";
            this.cbSFInDB.Size = new System.Drawing.Size(170, 15);
            this.cbSFInDB.TabIndex = 4;
            this.cbSFInDB.Text = "__Is in Database";
            this.cbSFInDB.UseVisualStyleBackColor = false;
            // 
            // cbSFInPalettes
            // 
            this.cbSFInPalettes.AutoSize = true;
            this.cbSFInPalettes.BackColor = System.Drawing.Color.Transparent;
            this.cbSFInPalettes.Checked = true;
            this.cbSFInPalettes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSFInPalettes.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbSFInPalettes.Location = new System.Drawing.Point(201, 72);
            this.cbSFInPalettes.MaximumSize = new System.Drawing.Size(170, 15);
            this.cbSFInPalettes.MinimumSize = new System.Drawing.Size(170, 15);
            this.cbSFInPalettes.Name = "cbSFInPalettes";
            this.cbSFInPalettes.Size = new System.Drawing.Size(170, 15);
            this.cbSFInPalettes.TabIndex = 5;
            this.cbSFInPalettes.Text = "__Is in Article\'s Palettes";
            this.cbSFInPalettes.UseVisualStyleBackColor = false;
            // 
            // cbPaletteInDB
            // 
            this.cbPaletteInDB.AutoSize = true;
            this.cbPaletteInDB.BackColor = System.Drawing.Color.Transparent;
            this.cbPaletteInDB.Checked = true;
            this.cbPaletteInDB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPaletteInDB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbPaletteInDB.Location = new System.Drawing.Point(370, 51);
            this.cbPaletteInDB.MaximumSize = new System.Drawing.Size(230, 15);
            this.cbPaletteInDB.MinimumSize = new System.Drawing.Size(230, 15);
            this.cbPaletteInDB.Name = "cbPaletteInDB";
            this.cbPaletteInDB.Size = new System.Drawing.Size(230, 15);
            this.cbPaletteInDB.TabIndex = 7;
            this.cbPaletteInDB.Text = "__Is in Database";
            this.cbPaletteInDB.UseVisualStyleBackColor = false;
            // 
            // cbPaletteDefined
            // 
            this.cbPaletteDefined.AutoSize = true;
            this.cbPaletteDefined.BackColor = System.Drawing.Color.Transparent;
            this.cbPaletteDefined.Checked = true;
            this.cbPaletteDefined.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPaletteDefined.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbPaletteDefined.Location = new System.Drawing.Point(370, 30);
            this.cbPaletteDefined.MaximumSize = new System.Drawing.Size(230, 15);
            this.cbPaletteDefined.MinimumSize = new System.Drawing.Size(230, 15);
            this.cbPaletteDefined.Name = "cbPaletteDefined";
            this.cbPaletteDefined.Size = new System.Drawing.Size(230, 15);
            this.cbPaletteDefined.TabIndex = 6;
            this.cbPaletteDefined.Text = "__Is defined";
            this.cbPaletteDefined.UseVisualStyleBackColor = false;
            // 
            // panelGeneral
            // 
            this.panelGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.panelGeneral.Controls.Add(this.panel1);
            this.panelGeneral.Controls.Add(this.GBX_ZonesShells);
            this.panelGeneral.Controls.Add(this.boxSup);
            this.panelGeneral.Controls.Add(this.mSurfCtrlGrpBox);
            this.panelGeneral.Controls.Add(this.dataGridViewResult);
            this.panelGeneral.Controls.Add(this.mPalCtrlGrpBox);
            this.panelGeneral.Controls.Add(this.grpSelection);
            this.panelGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGeneral.Location = new System.Drawing.Point(0, 0);
            this.panelGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.panelGeneral.Name = "panelGeneral";
            this.panelGeneral.Size = new System.Drawing.Size(1067, 612);
            this.panelGeneral.TabIndex = 13;
            this.panelGeneral.Text = " ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.progressBarProcess);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 577);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1067, 35);
            this.panel1.TabIndex = 24;
            // 
            // GBX_ZonesShells
            // 
            this.GBX_ZonesShells.AccessibleDescription = "5";
            this.GBX_ZonesShells.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GBX_ZonesShells.Controls.Add(this.LBL_ZoneShellLengthArticlePart);
            this.GBX_ZonesShells.Controls.Add(this.LBL_ZoneShellLengthArticle);
            this.GBX_ZonesShells.Controls.Add(this.rbCheckZoneShellsOff);
            this.GBX_ZonesShells.Controls.Add(this.CHB_ZoneShellLengthArticlePartZoneEmpty);
            this.GBX_ZonesShells.Controls.Add(this.CHB_ZoneShellLengthArticleZoneShell);
            this.GBX_ZonesShells.Controls.Add(this.rbZoneShellsOn);
            this.GBX_ZonesShells.Controls.Add(this.CHB_ZoneShellLengthArticleZoneEmpty);
            this.GBX_ZonesShells.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GBX_ZonesShells.Location = new System.Drawing.Point(7, 369);
            this.GBX_ZonesShells.Name = "GBX_ZonesShells";
            this.GBX_ZonesShells.Size = new System.Drawing.Size(1054, 91);
            this.GBX_ZonesShells.TabIndex = 23;
            this.GBX_ZonesShells.TabStop = false;
            this.GBX_ZonesShells.Text = "__Zones and shells";
            // 
            // LBL_ZoneShellLengthArticlePart
            // 
            this.LBL_ZoneShellLengthArticlePart.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ZoneShellLengthArticlePart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.LBL_ZoneShellLengthArticlePart.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ZoneShellLengthArticlePart.Location = new System.Drawing.Point(464, 15);
            this.LBL_ZoneShellLengthArticlePart.MinimumSize = new System.Drawing.Size(0, 15);
            this.LBL_ZoneShellLengthArticlePart.Name = "LBL_ZoneShellLengthArticlePart";
            this.LBL_ZoneShellLengthArticlePart.Size = new System.Drawing.Size(214, 23);
            this.LBL_ZoneShellLengthArticlePart.TabIndex = 18;
            this.LBL_ZoneShellLengthArticlePart.Text = "__Length article part";
            // 
            // LBL_ZoneShellLengthArticle
            // 
            this.LBL_ZoneShellLengthArticle.AutoSize = true;
            this.LBL_ZoneShellLengthArticle.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ZoneShellLengthArticle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_ZoneShellLengthArticle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ZoneShellLengthArticle.Location = new System.Drawing.Point(282, 15);
            this.LBL_ZoneShellLengthArticle.MinimumSize = new System.Drawing.Size(0, 15);
            this.LBL_ZoneShellLengthArticle.Name = "LBL_ZoneShellLengthArticle";
            this.LBL_ZoneShellLengthArticle.Size = new System.Drawing.Size(99, 15);
            this.LBL_ZoneShellLengthArticle.TabIndex = 19;
            this.LBL_ZoneShellLengthArticle.Text = "__Length article";
            // 
            // rbCheckZoneShellsOff
            // 
            this.rbCheckZoneShellsOff.AccessibleDescription = "9";
            this.rbCheckZoneShellsOff.AutoSize = true;
            this.rbCheckZoneShellsOff.BackColor = System.Drawing.Color.Transparent;
            this.rbCheckZoneShellsOff.Checked = true;
            this.rbCheckZoneShellsOff.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbCheckZoneShellsOff.Location = new System.Drawing.Point(9, 48);
            this.rbCheckZoneShellsOff.MaximumSize = new System.Drawing.Size(180, 20);
            this.rbCheckZoneShellsOff.MinimumSize = new System.Drawing.Size(180, 20);
            this.rbCheckZoneShellsOff.Name = "rbCheckZoneShellsOff";
            this.rbCheckZoneShellsOff.Size = new System.Drawing.Size(180, 20);
            this.rbCheckZoneShellsOff.TabIndex = 14;
            this.rbCheckZoneShellsOff.TabStop = true;
            this.rbCheckZoneShellsOff.Text = "__Off";
            this.rbCheckZoneShellsOff.UseVisualStyleBackColor = false;
            this.rbCheckZoneShellsOff.CheckedChanged += new System.EventHandler(this.rbZoneShellsOn_CheckedChanged);
            // 
            // CHB_ZoneShellLengthArticlePartZoneEmpty
            // 
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.AutoSize = true;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.BackColor = System.Drawing.Color.Transparent;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Checked = true;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Location = new System.Drawing.Point(467, 40);
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.MaximumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.MinimumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Name = "CHB_ZoneShellLengthArticlePartZoneEmpty";
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Size = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.TabIndex = 5;
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.Text = "__Drawing and zone";
            this.CHB_ZoneShellLengthArticlePartZoneEmpty.UseVisualStyleBackColor = false;
            // 
            // CHB_ZoneShellLengthArticleZoneShell
            // 
            this.CHB_ZoneShellLengthArticleZoneShell.AutoSize = true;
            this.CHB_ZoneShellLengthArticleZoneShell.BackColor = System.Drawing.Color.Transparent;
            this.CHB_ZoneShellLengthArticleZoneShell.Checked = true;
            this.CHB_ZoneShellLengthArticleZoneShell.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHB_ZoneShellLengthArticleZoneShell.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CHB_ZoneShellLengthArticleZoneShell.Location = new System.Drawing.Point(285, 61);
            this.CHB_ZoneShellLengthArticleZoneShell.MaximumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneShell.MinimumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneShell.Name = "CHB_ZoneShellLengthArticleZoneShell";
            this.CHB_ZoneShellLengthArticleZoneShell.Size = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneShell.TabIndex = 4;
            this.CHB_ZoneShellLengthArticleZoneShell.Text = "__Zones and shells matching";
            this.CHB_ZoneShellLengthArticleZoneShell.UseVisualStyleBackColor = false;
            // 
            // rbZoneShellsOn
            // 
            this.rbZoneShellsOn.AccessibleDescription = "8";
            this.rbZoneShellsOn.AutoSize = true;
            this.rbZoneShellsOn.BackColor = System.Drawing.Color.Transparent;
            this.rbZoneShellsOn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbZoneShellsOn.Location = new System.Drawing.Point(9, 25);
            this.rbZoneShellsOn.Name = "rbZoneShellsOn";
            this.rbZoneShellsOn.Size = new System.Drawing.Size(149, 17);
            this.rbZoneShellsOn.TabIndex = 11;
            this.rbZoneShellsOn.Text = "__Check zones and shells";
            this.rbZoneShellsOn.UseVisualStyleBackColor = false;
            this.rbZoneShellsOn.CheckedChanged += new System.EventHandler(this.rbZoneShellsOn_CheckedChanged);
            // 
            // CHB_ZoneShellLengthArticleZoneEmpty
            // 
            this.CHB_ZoneShellLengthArticleZoneEmpty.AutoSize = true;
            this.CHB_ZoneShellLengthArticleZoneEmpty.BackColor = System.Drawing.Color.Transparent;
            this.CHB_ZoneShellLengthArticleZoneEmpty.Checked = true;
            this.CHB_ZoneShellLengthArticleZoneEmpty.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHB_ZoneShellLengthArticleZoneEmpty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CHB_ZoneShellLengthArticleZoneEmpty.Location = new System.Drawing.Point(285, 40);
            this.CHB_ZoneShellLengthArticleZoneEmpty.MaximumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneEmpty.MinimumSize = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneEmpty.Name = "CHB_ZoneShellLengthArticleZoneEmpty";
            this.CHB_ZoneShellLengthArticleZoneEmpty.Size = new System.Drawing.Size(170, 15);
            this.CHB_ZoneShellLengthArticleZoneEmpty.TabIndex = 3;
            this.CHB_ZoneShellLengthArticleZoneEmpty.Text = "__Drawing and zone";
            this.CHB_ZoneShellLengthArticleZoneEmpty.UseVisualStyleBackColor = false;
            // 
            // boxSup
            // 
            this.boxSup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.boxSup.Controls.Add(this.btn_SupPickerReplace);
            this.boxSup.Controls.Add(this.tx_SupReplace);
            this.boxSup.Controls.Add(this.cob_SupReplace);
            this.boxSup.Controls.Add(this.btn_SupPicker);
            this.boxSup.Controls.Add(this.pan_SupArticle);
            this.boxSup.Controls.Add(this.chb_SupIfEmpty);
            this.boxSup.Controls.Add(this.chb_SupReplace);
            this.boxSup.Controls.Add(this.chb_SupIfDifferentThan);
            this.boxSup.Controls.Add(this.lb_SupReplace);
            this.boxSup.Controls.Add(this.tx_SupChoose);
            this.boxSup.Controls.Add(this.cob_SupChoose);
            this.boxSup.Controls.Add(this.rb_SupOff);
            this.boxSup.Controls.Add(this.rb_SupOn);
            this.boxSup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.boxSup.Location = new System.Drawing.Point(7, 235);
            this.boxSup.Name = "boxSup";
            this.boxSup.Size = new System.Drawing.Size(1054, 128);
            this.boxSup.TabIndex = 22;
            this.boxSup.TabStop = false;
            this.boxSup.Text = "__Selection supplier empty/replace";
            // 
            // btn_SupPickerReplace
            // 
            this.btn_SupPickerReplace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SupPickerReplace.BackColor = System.Drawing.Color.Transparent;
            this.btn_SupPickerReplace.Location = new System.Drawing.Point(1024, 92);
            this.btn_SupPickerReplace.Name = "btn_SupPickerReplace";
            this.btn_SupPickerReplace.Size = new System.Drawing.Size(20, 20);
            this.btn_SupPickerReplace.TabIndex = 21;
            this.btn_SupPickerReplace.TabStop = false;
            this.btn_SupPickerReplace.UseVisualStyleBackColor = false;
            this.btn_SupPickerReplace.Click += new System.EventHandler(this.btn_SupPickerReplace_Click);
            // 
            // tx_SupReplace
            // 
            this.tx_SupReplace.BackColor = System.Drawing.SystemColors.Window;
            this.tx_SupReplace.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tx_SupReplace.Location = new System.Drawing.Point(798, 91);
            this.tx_SupReplace.MaxLength = 50;
            this.tx_SupReplace.MinimumSize = new System.Drawing.Size(4, 20);
            this.tx_SupReplace.Name = "tx_SupReplace";
            this.tx_SupReplace.Size = new System.Drawing.Size(220, 20);
            this.tx_SupReplace.TabIndex = 20;
            this.tx_SupReplace.WordWrap = false;
            // 
            // cob_SupReplace
            // 
            this.cob_SupReplace.AutoSizeDropDown = true;
            this.cob_SupReplace.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.cob_SupReplace.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.cob_SupReplace.DisplayMember = "Text";
            this.cob_SupReplace.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_SupReplace.DropDownHeight = 200;
            this.cob_SupReplace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_SupReplace.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cob_SupReplace.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.cob_SupReplace.ForeColor = System.Drawing.Color.Black;
            this.cob_SupReplace.FormattingEnabled = true;
            this.cob_SupReplace.IntegralHeight = false;
            this.cob_SupReplace.IsStandalone = false;
            this.cob_SupReplace.ItemHeight = 15;
            this.cob_SupReplace.Location = new System.Drawing.Point(730, 91);
            this.cob_SupReplace.MaxDropDownItems = 60;
            this.cob_SupReplace.Name = "cob_SupReplace";
            this.cob_SupReplace.Size = new System.Drawing.Size(62, 21);
            this.cob_SupReplace.TabIndex = 19;
            // 
            // btn_SupPicker
            // 
            this.btn_SupPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SupPicker.BackColor = System.Drawing.Color.Transparent;
            this.btn_SupPicker.Location = new System.Drawing.Point(969, 66);
            this.btn_SupPicker.Name = "btn_SupPicker";
            this.btn_SupPicker.Size = new System.Drawing.Size(20, 20);
            this.btn_SupPicker.TabIndex = 18;
            this.btn_SupPicker.TabStop = false;
            this.btn_SupPicker.UseVisualStyleBackColor = false;
            this.btn_SupPicker.Click += new System.EventHandler(this.btn_SupPicker_Click);
            // 
            // pan_SupArticle
            // 
            this.pan_SupArticle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pan_SupArticle.Controls.Add(this.lb_SupSelect);
            this.pan_SupArticle.Controls.Add(this.rb_SupPiece);
            this.pan_SupArticle.Controls.Add(this.rb_SupSurface);
            this.pan_SupArticle.Controls.Add(this.rb_SupLength);
            this.pan_SupArticle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.pan_SupArticle.Location = new System.Drawing.Point(220, 10);
            this.pan_SupArticle.Name = "pan_SupArticle";
            this.pan_SupArticle.Size = new System.Drawing.Size(151, 113);
            this.pan_SupArticle.TabIndex = 17;
            // 
            // lb_SupSelect
            // 
            this.lb_SupSelect.AutoSize = true;
            this.lb_SupSelect.BackColor = System.Drawing.Color.Transparent;
            this.lb_SupSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_SupSelect.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_SupSelect.Location = new System.Drawing.Point(3, 6);
            this.lb_SupSelect.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_SupSelect.Name = "lb_SupSelect";
            this.lb_SupSelect.Size = new System.Drawing.Size(127, 15);
            this.lb_SupSelect.TabIndex = 17;
            this.lb_SupSelect.Text = "__Scan articles type:";
            // 
            // rb_SupPiece
            // 
            this.rb_SupPiece.AutoSize = true;
            this.rb_SupPiece.BackColor = System.Drawing.Color.Transparent;
            this.rb_SupPiece.Location = new System.Drawing.Point(17, 55);
            this.rb_SupPiece.MaximumSize = new System.Drawing.Size(0, 20);
            this.rb_SupPiece.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_SupPiece.Name = "rb_SupPiece";
            this.rb_SupPiece.Size = new System.Drawing.Size(95, 20);
            this.rb_SupPiece.TabIndex = 9;
            this.rb_SupPiece.Text = "__Piece article";
            this.rb_SupPiece.UseVisualStyleBackColor = false;
            // 
            // rb_SupSurface
            // 
            this.rb_SupSurface.AutoSize = true;
            this.rb_SupSurface.BackColor = System.Drawing.Color.Transparent;
            this.rb_SupSurface.Location = new System.Drawing.Point(17, 81);
            this.rb_SupSurface.MaximumSize = new System.Drawing.Size(0, 20);
            this.rb_SupSurface.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_SupSurface.Name = "rb_SupSurface";
            this.rb_SupSurface.Size = new System.Drawing.Size(101, 20);
            this.rb_SupSurface.TabIndex = 10;
            this.rb_SupSurface.Text = "__Surface finish";
            this.rb_SupSurface.UseVisualStyleBackColor = false;
            // 
            // rb_SupLength
            // 
            this.rb_SupLength.AutoSize = true;
            this.rb_SupLength.BackColor = System.Drawing.Color.Transparent;
            this.rb_SupLength.Checked = true;
            this.rb_SupLength.Location = new System.Drawing.Point(17, 29);
            this.rb_SupLength.MaximumSize = new System.Drawing.Size(0, 20);
            this.rb_SupLength.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_SupLength.Name = "rb_SupLength";
            this.rb_SupLength.Size = new System.Drawing.Size(101, 20);
            this.rb_SupLength.TabIndex = 8;
            this.rb_SupLength.TabStop = true;
            this.rb_SupLength.Text = "__Length article";
            this.rb_SupLength.UseVisualStyleBackColor = false;
            // 
            // chb_SupIfEmpty
            // 
            this.chb_SupIfEmpty.AutoSize = true;
            this.chb_SupIfEmpty.BackColor = System.Drawing.Color.Transparent;
            this.chb_SupIfEmpty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chb_SupIfEmpty.Location = new System.Drawing.Point(454, 41);
            this.chb_SupIfEmpty.MaximumSize = new System.Drawing.Size(0, 20);
            this.chb_SupIfEmpty.MinimumSize = new System.Drawing.Size(0, 20);
            this.chb_SupIfEmpty.Name = "chb_SupIfEmpty";
            this.chb_SupIfEmpty.Size = new System.Drawing.Size(75, 20);
            this.chb_SupIfEmpty.TabIndex = 14;
            this.chb_SupIfEmpty.Text = "__If empty";
            this.chb_SupIfEmpty.UseVisualStyleBackColor = false;
            // 
            // chb_SupReplace
            // 
            this.chb_SupReplace.AutoSize = true;
            this.chb_SupReplace.BackColor = System.Drawing.Color.Transparent;
            this.chb_SupReplace.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chb_SupReplace.Location = new System.Drawing.Point(477, 91);
            this.chb_SupReplace.MaximumSize = new System.Drawing.Size(0, 20);
            this.chb_SupReplace.MinimumSize = new System.Drawing.Size(0, 20);
            this.chb_SupReplace.Name = "chb_SupReplace";
            this.chb_SupReplace.Size = new System.Drawing.Size(141, 20);
            this.chb_SupReplace.TabIndex = 13;
            this.chb_SupReplace.Text = "__Replace by if different";
            this.chb_SupReplace.UseVisualStyleBackColor = false;
            this.chb_SupReplace.CheckedChanged += new System.EventHandler(this.chb_SupReplace_CheckedChanged);
            // 
            // chb_SupIfDifferentThan
            // 
            this.chb_SupIfDifferentThan.AutoSize = true;
            this.chb_SupIfDifferentThan.BackColor = System.Drawing.Color.Transparent;
            this.chb_SupIfDifferentThan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chb_SupIfDifferentThan.Location = new System.Drawing.Point(454, 65);
            this.chb_SupIfDifferentThan.MaximumSize = new System.Drawing.Size(0, 20);
            this.chb_SupIfDifferentThan.MinimumSize = new System.Drawing.Size(0, 20);
            this.chb_SupIfDifferentThan.Name = "chb_SupIfDifferentThan";
            this.chb_SupIfDifferentThan.Size = new System.Drawing.Size(109, 20);
            this.chb_SupIfDifferentThan.TabIndex = 12;
            this.chb_SupIfDifferentThan.Text = "__If different than";
            this.chb_SupIfDifferentThan.UseVisualStyleBackColor = false;
            this.chb_SupIfDifferentThan.CheckedChanged += new System.EventHandler(this.chb_SupIfDifferentThan_CheckedChanged);
            // 
            // lb_SupReplace
            // 
            this.lb_SupReplace.BackColor = System.Drawing.Color.Transparent;
            this.lb_SupReplace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lb_SupReplace.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lb_SupReplace.Location = new System.Drawing.Point(451, 16);
            this.lb_SupReplace.MinimumSize = new System.Drawing.Size(0, 15);
            this.lb_SupReplace.Name = "lb_SupReplace";
            this.lb_SupReplace.Size = new System.Drawing.Size(214, 23);
            this.lb_SupReplace.TabIndex = 6;
            this.lb_SupReplace.Text = "__Empty and/or replace supplier";
            // 
            // tx_SupChoose
            // 
            this.tx_SupChoose.BackColor = System.Drawing.SystemColors.Window;
            this.tx_SupChoose.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tx_SupChoose.Location = new System.Drawing.Point(743, 65);
            this.tx_SupChoose.MaxLength = 50;
            this.tx_SupChoose.MinimumSize = new System.Drawing.Size(4, 20);
            this.tx_SupChoose.Name = "tx_SupChoose";
            this.tx_SupChoose.Size = new System.Drawing.Size(220, 20);
            this.tx_SupChoose.TabIndex = 4;
            this.tx_SupChoose.WordWrap = false;
            // 
            // cob_SupChoose
            // 
            this.cob_SupChoose.AutoSizeDropDown = true;
            this.cob_SupChoose.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.cob_SupChoose.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.cob_SupChoose.DisplayMember = "Text";
            this.cob_SupChoose.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_SupChoose.DropDownHeight = 200;
            this.cob_SupChoose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_SupChoose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cob_SupChoose.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.cob_SupChoose.ForeColor = System.Drawing.Color.Black;
            this.cob_SupChoose.FormattingEnabled = true;
            this.cob_SupChoose.IntegralHeight = false;
            this.cob_SupChoose.IsStandalone = false;
            this.cob_SupChoose.ItemHeight = 15;
            this.cob_SupChoose.Location = new System.Drawing.Point(675, 65);
            this.cob_SupChoose.MaxDropDownItems = 60;
            this.cob_SupChoose.Name = "cob_SupChoose";
            this.cob_SupChoose.Size = new System.Drawing.Size(62, 21);
            this.cob_SupChoose.TabIndex = 3;
            // 
            // rb_SupOff
            // 
            this.rb_SupOff.AutoSize = true;
            this.rb_SupOff.BackColor = System.Drawing.Color.Transparent;
            this.rb_SupOff.Checked = true;
            this.rb_SupOff.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rb_SupOff.Location = new System.Drawing.Point(9, 51);
            this.rb_SupOff.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_SupOff.Name = "rb_SupOff";
            this.rb_SupOff.Size = new System.Drawing.Size(51, 20);
            this.rb_SupOff.TabIndex = 1;
            this.rb_SupOff.TabStop = true;
            this.rb_SupOff.Text = "__Off";
            this.rb_SupOff.UseVisualStyleBackColor = false;
            this.rb_SupOff.CheckedChanged += new System.EventHandler(this.rb_SupOff_CheckedChanged);
            // 
            // rb_SupOn
            // 
            this.rb_SupOn.AutoSize = true;
            this.rb_SupOn.BackColor = System.Drawing.Color.Transparent;
            this.rb_SupOn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rb_SupOn.Location = new System.Drawing.Point(9, 25);
            this.rb_SupOn.MinimumSize = new System.Drawing.Size(0, 20);
            this.rb_SupOn.Name = "rb_SupOn";
            this.rb_SupOn.Size = new System.Drawing.Size(146, 20);
            this.rb_SupOn.TabIndex = 0;
            this.rb_SupOn.Text = "__Supplier empty/replace";
            this.rb_SupOn.UseVisualStyleBackColor = false;
            this.rb_SupOn.CheckedChanged += new System.EventHandler(this.rb_SupOn_CheckedChanged);
            // 
            // mSurfCtrlGrpBox
            // 
            this.mSurfCtrlGrpBox.AccessibleDescription = "5";
            this.mSurfCtrlGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSurfCtrlGrpBox.Controls.Add(this.mSurfFinCtrlErrTypLabel);
            this.mSurfCtrlGrpBox.Controls.Add(this.mSurfCtrlRadioButton);
            this.mSurfCtrlGrpBox.Controls.Add(this.mSurfCtrlNotUniqueIdOfDualColCheckBox);
            this.mSurfCtrlGrpBox.Controls.Add(this.mSurfCtrlOffRadioButton);
            this.mSurfCtrlGrpBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSurfCtrlGrpBox.Location = new System.Drawing.Point(542, 144);
            this.mSurfCtrlGrpBox.Name = "mSurfCtrlGrpBox";
            this.mSurfCtrlGrpBox.Size = new System.Drawing.Size(519, 85);
            this.mSurfCtrlGrpBox.TabIndex = 21;
            this.mSurfCtrlGrpBox.TabStop = false;
            this.mSurfCtrlGrpBox.Text = "__Selection surface finish control";
            // 
            // mSurfFinCtrlErrTypLabel
            // 
            this.mSurfFinCtrlErrTypLabel.AutoSize = true;
            this.mSurfFinCtrlErrTypLabel.BackColor = System.Drawing.Color.Transparent;
            this.mSurfFinCtrlErrTypLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSurfFinCtrlErrTypLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSurfFinCtrlErrTypLabel.Location = new System.Drawing.Point(239, 11);
            this.mSurfFinCtrlErrTypLabel.MinimumSize = new System.Drawing.Size(0, 15);
            this.mSurfFinCtrlErrTypLabel.Name = "mSurfFinCtrlErrTypLabel";
            this.mSurfFinCtrlErrTypLabel.Size = new System.Drawing.Size(82, 15);
            this.mSurfFinCtrlErrTypLabel.TabIndex = 15;
            this.mSurfFinCtrlErrTypLabel.Text = "__Error types";
            // 
            // mSurfCtrlRadioButton
            // 
            this.mSurfCtrlRadioButton.AccessibleDescription = "8";
            this.mSurfCtrlRadioButton.AutoSize = true;
            this.mSurfCtrlRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.mSurfCtrlRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSurfCtrlRadioButton.Location = new System.Drawing.Point(14, 30);
            this.mSurfCtrlRadioButton.MinimumSize = new System.Drawing.Size(0, 20);
            this.mSurfCtrlRadioButton.Name = "mSurfCtrlRadioButton";
            this.mSurfCtrlRadioButton.Size = new System.Drawing.Size(140, 20);
            this.mSurfCtrlRadioButton.TabIndex = 11;
            this.mSurfCtrlRadioButton.Text = "__Control surfaces finish";
            this.mSurfCtrlRadioButton.UseVisualStyleBackColor = false;
            this.mSurfCtrlRadioButton.CheckedChanged += new System.EventHandler(this.OnSurfCtrlCheckedChanged);
            // 
            // mSurfCtrlNotUniqueIdOfDualColCheckBox
            // 
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.AutoSize = true;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Checked = true;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Location = new System.Drawing.Point(242, 30);
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.MaximumSize = new System.Drawing.Size(0, 20);
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.MinimumSize = new System.Drawing.Size(0, 20);
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Name = "mSurfCtrlNotUniqueIdOfDualColCheckBox";
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Size = new System.Drawing.Size(173, 20);
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.TabIndex = 3;
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.Text = "__Unique numeric ID from SAP";
            this.mSurfCtrlNotUniqueIdOfDualColCheckBox.UseVisualStyleBackColor = false;
            // 
            // mSurfCtrlOffRadioButton
            // 
            this.mSurfCtrlOffRadioButton.AccessibleDescription = "9";
            this.mSurfCtrlOffRadioButton.AutoSize = true;
            this.mSurfCtrlOffRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.mSurfCtrlOffRadioButton.Checked = true;
            this.mSurfCtrlOffRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSurfCtrlOffRadioButton.Location = new System.Drawing.Point(14, 51);
            this.mSurfCtrlOffRadioButton.MinimumSize = new System.Drawing.Size(0, 20);
            this.mSurfCtrlOffRadioButton.Name = "mSurfCtrlOffRadioButton";
            this.mSurfCtrlOffRadioButton.Size = new System.Drawing.Size(51, 20);
            this.mSurfCtrlOffRadioButton.TabIndex = 12;
            this.mSurfCtrlOffRadioButton.TabStop = true;
            this.mSurfCtrlOffRadioButton.Text = "__Off";
            this.mSurfCtrlOffRadioButton.UseVisualStyleBackColor = false;
            this.mSurfCtrlOffRadioButton.CheckedChanged += new System.EventHandler(this.OnSurfCtrlOffCheckedChanged);
            // 
            // mPalCtrlGrpBox
            // 
            this.mPalCtrlGrpBox.AccessibleDescription = "5";
            this.mPalCtrlGrpBox.Controls.Add(this.mPalCtrlSurfFinRefIdNotDefinedCheckBox);
            this.mPalCtrlGrpBox.Controls.Add(this.mPalCtrlSurfFinLabel);
            this.mPalCtrlGrpBox.Controls.Add(this.mPalettesCtrlRadioButton);
            this.mPalCtrlGrpBox.Controls.Add(this.mPalCtrlSurfFinRefNotDbCheckBox);
            this.mPalCtrlGrpBox.Controls.Add(this.mPalettesCtrlOffRadioButton);
            this.mPalCtrlGrpBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalCtrlGrpBox.Location = new System.Drawing.Point(7, 144);
            this.mPalCtrlGrpBox.MaximumSize = new System.Drawing.Size(529, 0);
            this.mPalCtrlGrpBox.MinimumSize = new System.Drawing.Size(529, 85);
            this.mPalCtrlGrpBox.Name = "mPalCtrlGrpBox";
            this.mPalCtrlGrpBox.Size = new System.Drawing.Size(529, 85);
            this.mPalCtrlGrpBox.TabIndex = 20;
            this.mPalCtrlGrpBox.TabStop = false;
            this.mPalCtrlGrpBox.Text = "__Selection palette control";
            // 
            // mPalCtrlSurfFinRefIdNotDefinedCheckBox
            // 
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.AutoSize = true;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Checked = true;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Location = new System.Drawing.Point(237, 51);
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.MaximumSize = new System.Drawing.Size(0, 20);
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.MinimumSize = new System.Drawing.Size(0, 20);
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Name = "mPalCtrlSurfFinRefIdNotDefinedCheckBox";
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Size = new System.Drawing.Size(218, 20);
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.TabIndex = 16;
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.Text = "__Surface finish reference Id not defined";
            this.mPalCtrlSurfFinRefIdNotDefinedCheckBox.UseVisualStyleBackColor = false;
            // 
            // mPalCtrlSurfFinLabel
            // 
            this.mPalCtrlSurfFinLabel.AutoSize = true;
            this.mPalCtrlSurfFinLabel.BackColor = System.Drawing.Color.Transparent;
            this.mPalCtrlSurfFinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mPalCtrlSurfFinLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalCtrlSurfFinLabel.Location = new System.Drawing.Point(234, 11);
            this.mPalCtrlSurfFinLabel.MinimumSize = new System.Drawing.Size(0, 15);
            this.mPalCtrlSurfFinLabel.Name = "mPalCtrlSurfFinLabel";
            this.mPalCtrlSurfFinLabel.Size = new System.Drawing.Size(170, 15);
            this.mPalCtrlSurfFinLabel.TabIndex = 15;
            this.mPalCtrlSurfFinLabel.Text = "__Error types - surface finish";
            // 
            // mPalettesCtrlRadioButton
            // 
            this.mPalettesCtrlRadioButton.AccessibleDescription = "8";
            this.mPalettesCtrlRadioButton.AutoSize = true;
            this.mPalettesCtrlRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.mPalettesCtrlRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalettesCtrlRadioButton.Location = new System.Drawing.Point(9, 25);
            this.mPalettesCtrlRadioButton.MinimumSize = new System.Drawing.Size(0, 20);
            this.mPalettesCtrlRadioButton.Name = "mPalettesCtrlRadioButton";
            this.mPalettesCtrlRadioButton.Size = new System.Drawing.Size(162, 20);
            this.mPalettesCtrlRadioButton.TabIndex = 11;
            this.mPalettesCtrlRadioButton.Text = "__Control palettes Dual Color";
            this.mPalettesCtrlRadioButton.UseVisualStyleBackColor = false;
            this.mPalettesCtrlRadioButton.CheckedChanged += new System.EventHandler(this.OnPalCtrlCheckedChanged);
            // 
            // mPalCtrlSurfFinRefNotDbCheckBox
            // 
            this.mPalCtrlSurfFinRefNotDbCheckBox.AutoSize = true;
            this.mPalCtrlSurfFinRefNotDbCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mPalCtrlSurfFinRefNotDbCheckBox.Checked = true;
            this.mPalCtrlSurfFinRefNotDbCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mPalCtrlSurfFinRefNotDbCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalCtrlSurfFinRefNotDbCheckBox.Location = new System.Drawing.Point(237, 30);
            this.mPalCtrlSurfFinRefNotDbCheckBox.MaximumSize = new System.Drawing.Size(0, 20);
            this.mPalCtrlSurfFinRefNotDbCheckBox.MinimumSize = new System.Drawing.Size(0, 20);
            this.mPalCtrlSurfFinRefNotDbCheckBox.Name = "mPalCtrlSurfFinRefNotDbCheckBox";
            this.mPalCtrlSurfFinRefNotDbCheckBox.Size = new System.Drawing.Size(250, 20);
            this.mPalCtrlSurfFinRefNotDbCheckBox.TabIndex = 3;
            this.mPalCtrlSurfFinRefNotDbCheckBox.Text = "__Surface finish reference not exist in database";
            this.mPalCtrlSurfFinRefNotDbCheckBox.UseVisualStyleBackColor = false;
            // 
            // mPalettesCtrlOffRadioButton
            // 
            this.mPalettesCtrlOffRadioButton.AccessibleDescription = "9";
            this.mPalettesCtrlOffRadioButton.AutoSize = true;
            this.mPalettesCtrlOffRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.mPalettesCtrlOffRadioButton.Checked = true;
            this.mPalettesCtrlOffRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mPalettesCtrlOffRadioButton.Location = new System.Drawing.Point(9, 51);
            this.mPalettesCtrlOffRadioButton.MinimumSize = new System.Drawing.Size(0, 20);
            this.mPalettesCtrlOffRadioButton.Name = "mPalettesCtrlOffRadioButton";
            this.mPalettesCtrlOffRadioButton.Size = new System.Drawing.Size(51, 20);
            this.mPalettesCtrlOffRadioButton.TabIndex = 12;
            this.mPalettesCtrlOffRadioButton.TabStop = true;
            this.mPalettesCtrlOffRadioButton.Text = "__Off";
            this.mPalettesCtrlOffRadioButton.UseVisualStyleBackColor = false;
            this.mPalettesCtrlOffRadioButton.CheckedChanged += new System.EventHandler(this.OnPalCtrlOffCheckedChanged);
            // 
            // grpSelection
            // 
            this.grpSelection.AccessibleDescription = "5";
            this.grpSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSelection.Controls.Add(this.mConfigurableButton);
            this.grpSelection.Controls.Add(this.mConfigurableTextBox);
            this.grpSelection.Controls.Add(this.mConfigurableComboBox);
            this.grpSelection.Controls.Add(this.mConfigurableCheckBox);
            this.grpSelection.Controls.Add(this.mArtDualColorNotUniqueCheckBox);
            this.grpSelection.Controls.Add(this.mArtPalIsDualColCheckBox);
            this.grpSelection.Controls.Add(this.mUniquenessColorInMonoPalCheckBox);
            this.grpSelection.Controls.Add(this.mErrTypPalLabel);
            this.grpSelection.Controls.Add(this.mSFErrTypLabel);
            this.grpSelection.Controls.Add(this.mMissingColorInMonoPalCheckBox);
            this.grpSelection.Controls.Add(this.mArtOffRadioButton);
            this.grpSelection.Controls.Add(this.cbPaletteInDB);
            this.grpSelection.Controls.Add(this.cbSFInPalettes);
            this.grpSelection.Controls.Add(this.cbPaletteDefined);
            this.grpSelection.Controls.Add(this.rbPieceArt);
            this.grpSelection.Controls.Add(this.cbSFInDB);
            this.grpSelection.Controls.Add(this.rbBoth);
            this.grpSelection.Controls.Add(this.cbSFDefined);
            this.grpSelection.Controls.Add(this.rbLengthArt);
            this.grpSelection.ForeColor = System.Drawing.SystemColors.WindowText;
            this.grpSelection.Location = new System.Drawing.Point(7, 9);
            this.grpSelection.Name = "grpSelection";
            this.grpSelection.Size = new System.Drawing.Size(1054, 129);
            this.grpSelection.TabIndex = 19;
            this.grpSelection.TabStop = false;
            this.grpSelection.Text = "__Options";
            // 
            // mConfigurableButton
            // 
            this.mConfigurableButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.mConfigurableButton.BackColor = System.Drawing.Color.Transparent;
            this.mConfigurableButton.Location = new System.Drawing.Point(1024, 70);
            this.mConfigurableButton.Name = "mConfigurableButton";
            this.mConfigurableButton.Size = new System.Drawing.Size(20, 20);
            this.mConfigurableButton.TabIndex = 23;
            this.mConfigurableButton.TabStop = false;
            this.mConfigurableButton.UseVisualStyleBackColor = false;
            this.mConfigurableButton.Click += new System.EventHandler(this.mConfigurableButton_Click);
            // 
            // mConfigurableTextBox
            // 
            this.mConfigurableTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.mConfigurableTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mConfigurableTextBox.Location = new System.Drawing.Point(827, 70);
            this.mConfigurableTextBox.MaxLength = 50;
            this.mConfigurableTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this.mConfigurableTextBox.Name = "mConfigurableTextBox";
            this.mConfigurableTextBox.Size = new System.Drawing.Size(191, 20);
            this.mConfigurableTextBox.TabIndex = 22;
            this.mConfigurableTextBox.WordWrap = false;
            // 
            // mConfigurableComboBox
            // 
            this.mConfigurableComboBox.AutoSizeDropDown = true;
            this.mConfigurableComboBox.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.mConfigurableComboBox.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.mConfigurableComboBox.DisplayMember = "Text";
            this.mConfigurableComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.mConfigurableComboBox.DropDownHeight = 200;
            this.mConfigurableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mConfigurableComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.mConfigurableComboBox.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.mConfigurableComboBox.ForeColor = System.Drawing.Color.Black;
            this.mConfigurableComboBox.FormattingEnabled = true;
            this.mConfigurableComboBox.IntegralHeight = false;
            this.mConfigurableComboBox.IsStandalone = false;
            this.mConfigurableComboBox.ItemHeight = 15;
            this.mConfigurableComboBox.Location = new System.Drawing.Point(758, 70);
            this.mConfigurableComboBox.MaxDropDownItems = 60;
            this.mConfigurableComboBox.Name = "mConfigurableComboBox";
            this.mConfigurableComboBox.Size = new System.Drawing.Size(62, 21);
            this.mConfigurableComboBox.TabIndex = 22;
            // 
            // mConfigurableCheckBox
            // 
            this.mConfigurableCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mConfigurableCheckBox.Checked = true;
            this.mConfigurableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mConfigurableCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mConfigurableCheckBox.Location = new System.Drawing.Point(622, 72);
            this.mConfigurableCheckBox.MaximumSize = new System.Drawing.Size(130, 15);
            this.mConfigurableCheckBox.MinimumSize = new System.Drawing.Size(130, 15);
            this.mConfigurableCheckBox.Name = "mConfigurableCheckBox";
            this.mConfigurableCheckBox.Size = new System.Drawing.Size(130, 15);
            this.mConfigurableCheckBox.TabIndex = 21;
            this.mConfigurableCheckBox.Text = "__Palette Configurable";
            this.mConfigurableCheckBox.UseVisualStyleBackColor = false;
            this.mConfigurableCheckBox.CheckedChanged += new System.EventHandler(this.mConfigurableCheckBox_CheckedChanged);
            // 
            // mArtDualColorNotUniqueCheckBox
            // 
            this.mArtDualColorNotUniqueCheckBox.AutoSize = true;
            this.mArtDualColorNotUniqueCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mArtDualColorNotUniqueCheckBox.Checked = true;
            this.mArtDualColorNotUniqueCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mArtDualColorNotUniqueCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mArtDualColorNotUniqueCheckBox.Location = new System.Drawing.Point(370, 93);
            this.mArtDualColorNotUniqueCheckBox.MaximumSize = new System.Drawing.Size(230, 15);
            this.mArtDualColorNotUniqueCheckBox.MinimumSize = new System.Drawing.Size(230, 15);
            this.mArtDualColorNotUniqueCheckBox.Name = "mArtDualColorNotUniqueCheckBox";
            this.mArtDualColorNotUniqueCheckBox.Size = new System.Drawing.Size(230, 15);
            this.mArtDualColorNotUniqueCheckBox.TabIndex = 18;
            this.mArtDualColorNotUniqueCheckBox.Text = "__Dual color is not unique (for length article)";
            this.mArtDualColorNotUniqueCheckBox.UseVisualStyleBackColor = false;
            // 
            // mArtPalIsDualColCheckBox
            // 
            this.mArtPalIsDualColCheckBox.AutoSize = true;
            this.mArtPalIsDualColCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mArtPalIsDualColCheckBox.Checked = true;
            this.mArtPalIsDualColCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mArtPalIsDualColCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mArtPalIsDualColCheckBox.Location = new System.Drawing.Point(370, 72);
            this.mArtPalIsDualColCheckBox.MaximumSize = new System.Drawing.Size(230, 15);
            this.mArtPalIsDualColCheckBox.MinimumSize = new System.Drawing.Size(230, 15);
            this.mArtPalIsDualColCheckBox.Name = "mArtPalIsDualColCheckBox";
            this.mArtPalIsDualColCheckBox.Size = new System.Drawing.Size(230, 15);
            this.mArtPalIsDualColCheckBox.TabIndex = 17;
            this.mArtPalIsDualColCheckBox.Text = "__Palette is dual color (for piece article)";
            this.mArtPalIsDualColCheckBox.UseVisualStyleBackColor = false;
            // 
            // mUniquenessColorInMonoPalCheckBox
            // 
            this.mUniquenessColorInMonoPalCheckBox.AutoSize = true;
            this.mUniquenessColorInMonoPalCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mUniquenessColorInMonoPalCheckBox.Checked = true;
            this.mUniquenessColorInMonoPalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mUniquenessColorInMonoPalCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mUniquenessColorInMonoPalCheckBox.Location = new System.Drawing.Point(622, 51);
            this.mUniquenessColorInMonoPalCheckBox.MaximumSize = new System.Drawing.Size(280, 15);
            this.mUniquenessColorInMonoPalCheckBox.MinimumSize = new System.Drawing.Size(280, 15);
            this.mUniquenessColorInMonoPalCheckBox.Name = "mUniquenessColorInMonoPalCheckBox";
            this.mUniquenessColorInMonoPalCheckBox.Size = new System.Drawing.Size(280, 15);
            this.mUniquenessColorInMonoPalCheckBox.TabIndex = 20;
            this.mUniquenessColorInMonoPalCheckBox.Text = "__Color is not unique in mono palettes";
            this.mUniquenessColorInMonoPalCheckBox.UseVisualStyleBackColor = false;
            // 
            // mErrTypPalLabel
            // 
            this.mErrTypPalLabel.BackColor = System.Drawing.Color.Transparent;
            this.mErrTypPalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mErrTypPalLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mErrTypPalLabel.Location = new System.Drawing.Point(367, 12);
            this.mErrTypPalLabel.Name = "mErrTypPalLabel";
            this.mErrTypPalLabel.Size = new System.Drawing.Size(241, 15);
            this.mErrTypPalLabel.TabIndex = 16;
            this.mErrTypPalLabel.Text = "__Palette";
            // 
            // mSFErrTypLabel
            // 
            this.mSFErrTypLabel.BackColor = System.Drawing.Color.Transparent;
            this.mSFErrTypLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSFErrTypLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mSFErrTypLabel.Location = new System.Drawing.Point(198, 12);
            this.mSFErrTypLabel.Name = "mSFErrTypLabel";
            this.mSFErrTypLabel.Size = new System.Drawing.Size(159, 15);
            this.mSFErrTypLabel.TabIndex = 15;
            this.mSFErrTypLabel.Text = "__Default Surface Finish";
            // 
            // mMissingColorInMonoPalCheckBox
            // 
            this.mMissingColorInMonoPalCheckBox.AutoSize = true;
            this.mMissingColorInMonoPalCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mMissingColorInMonoPalCheckBox.Checked = true;
            this.mMissingColorInMonoPalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mMissingColorInMonoPalCheckBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mMissingColorInMonoPalCheckBox.Location = new System.Drawing.Point(622, 30);
            this.mMissingColorInMonoPalCheckBox.MaximumSize = new System.Drawing.Size(280, 15);
            this.mMissingColorInMonoPalCheckBox.MinimumSize = new System.Drawing.Size(280, 15);
            this.mMissingColorInMonoPalCheckBox.Name = "mMissingColorInMonoPalCheckBox";
            this.mMissingColorInMonoPalCheckBox.Size = new System.Drawing.Size(280, 15);
            this.mMissingColorInMonoPalCheckBox.TabIndex = 19;
            this.mMissingColorInMonoPalCheckBox.Text = "__Missing color in mono palettes (for length article)";
            this.mMissingColorInMonoPalCheckBox.UseVisualStyleBackColor = false;
            // 
            // mArtOffRadioButton
            // 
            this.mArtOffRadioButton.AccessibleDescription = "9";
            this.mArtOffRadioButton.AutoSize = true;
            this.mArtOffRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.mArtOffRadioButton.Checked = true;
            this.mArtOffRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mArtOffRadioButton.Location = new System.Drawing.Point(9, 103);
            this.mArtOffRadioButton.MaximumSize = new System.Drawing.Size(180, 20);
            this.mArtOffRadioButton.MinimumSize = new System.Drawing.Size(180, 20);
            this.mArtOffRadioButton.Name = "mArtOffRadioButton";
            this.mArtOffRadioButton.Size = new System.Drawing.Size(180, 20);
            this.mArtOffRadioButton.TabIndex = 14;
            this.mArtOffRadioButton.TabStop = true;
            this.mArtOffRadioButton.Text = "__Off";
            this.mArtOffRadioButton.UseVisualStyleBackColor = false;
            this.mArtOffRadioButton.CheckedChanged += new System.EventHandler(this.OnArtCtrlOffCheckedChanged);
            // 
            // rbPieceArt
            // 
            this.rbPieceArt.AccessibleDescription = "9";
            this.rbPieceArt.AutoSize = true;
            this.rbPieceArt.BackColor = System.Drawing.Color.Transparent;
            this.rbPieceArt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbPieceArt.Location = new System.Drawing.Point(9, 77);
            this.rbPieceArt.MaximumSize = new System.Drawing.Size(180, 20);
            this.rbPieceArt.MinimumSize = new System.Drawing.Size(180, 20);
            this.rbPieceArt.Name = "rbPieceArt";
            this.rbPieceArt.Size = new System.Drawing.Size(180, 20);
            this.rbPieceArt.TabIndex = 13;
            this.rbPieceArt.Text = "__Only piece articles";
            this.rbPieceArt.UseVisualStyleBackColor = false;
            this.rbPieceArt.CheckedChanged += new System.EventHandler(this.OnPcArtCtrlCheckedChanged);
            // 
            // rbBoth
            // 
            this.rbBoth.AccessibleDescription = "8";
            this.rbBoth.AutoSize = true;
            this.rbBoth.BackColor = System.Drawing.Color.Transparent;
            this.rbBoth.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbBoth.Location = new System.Drawing.Point(9, 25);
            this.rbBoth.MaximumSize = new System.Drawing.Size(180, 20);
            this.rbBoth.MinimumSize = new System.Drawing.Size(180, 20);
            this.rbBoth.Name = "rbBoth";
            this.rbBoth.Size = new System.Drawing.Size(180, 20);
            this.rbBoth.TabIndex = 11;
            this.rbBoth.Text = "__Length and piece articles";
            this.rbBoth.UseVisualStyleBackColor = false;
            this.rbBoth.CheckedChanged += new System.EventHandler(this.OnBothArtCtrlCheckedChanged);
            // 
            // rbLengthArt
            // 
            this.rbLengthArt.AccessibleDescription = "9";
            this.rbLengthArt.AutoSize = true;
            this.rbLengthArt.BackColor = System.Drawing.Color.Transparent;
            this.rbLengthArt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbLengthArt.Location = new System.Drawing.Point(9, 51);
            this.rbLengthArt.MaximumSize = new System.Drawing.Size(180, 20);
            this.rbLengthArt.MinimumSize = new System.Drawing.Size(180, 20);
            this.rbLengthArt.Name = "rbLengthArt";
            this.rbLengthArt.Size = new System.Drawing.Size(180, 20);
            this.rbLengthArt.TabIndex = 12;
            this.rbLengthArt.Text = "__Only length e articles";
            this.rbLengthArt.UseVisualStyleBackColor = false;
            this.rbLengthArt.CheckedChanged += new System.EventHandler(this.OnLenArtCtrlCheckedChanged);
            // 
            // Dlg_WF_CheckArticleIntegrity
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1067, 612);
            this.Controls.Add(this.panelGeneral);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1020, 650);
            this.Name = "Dlg_WF_CheckArticleIntegrity";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "__Check Article Integrity";
            this.Load += new System.EventHandler(this.Dlg_WF_CheckArticleIntegrity_Load);
            this.Shown += new System.EventHandler(this.Dlg_WF_CheckArticleIntegrity_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).EndInit();
            this.panelGeneral.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.GBX_ZonesShells.ResumeLayout(false);
            this.GBX_ZonesShells.PerformLayout();
            this.boxSup.ResumeLayout(false);
            this.boxSup.PerformLayout();
            this.pan_SupArticle.ResumeLayout(false);
            this.pan_SupArticle.PerformLayout();
            this.mSurfCtrlGrpBox.ResumeLayout(false);
            this.mSurfCtrlGrpBox.PerformLayout();
            this.mPalCtrlGrpBox.ResumeLayout(false);
            this.mPalCtrlGrpBox.PerformLayout();
            this.grpSelection.ResumeLayout(false);
            this.grpSelection.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private EvnoroComponents.VelranexComboBox cob_SupChoose;
        private EvnoroComponents.VelranexComboBox cob_SupReplace;
        private EvnoroComponents.VelranexComboBox mConfigurableComboBox;
        private System.Windows.Forms.GroupBox mSupCtrlGrpBox;
        private System.Windows.Forms.GroupBox boxSup;
        private System.Windows.Forms.Button btn_SupPicker;
        private System.Windows.Forms.Panel pan_SupArticle;
        private System.Windows.Forms.Label lb_SupSelect;
        private System.Windows.Forms.RadioButton rb_SupPiece;
        private System.Windows.Forms.RadioButton rb_SupSurface;
        private System.Windows.Forms.RadioButton rb_SupLength;
        private System.Windows.Forms.CheckBox chb_SupIfEmpty;
        private System.Windows.Forms.CheckBox chb_SupReplace;
        private System.Windows.Forms.CheckBox chb_SupIfDifferentThan;
        private System.Windows.Forms.Label lb_SupReplace;
        private System.Windows.Forms.TextBox tx_SupChoose;
        private System.Windows.Forms.RadioButton rb_SupOff;
        private System.Windows.Forms.RadioButton rb_SupOn;
        private System.Windows.Forms.Button btn_SupPickerReplace;
        private System.Windows.Forms.TextBox tx_SupReplace;

        private System.Windows.Forms.GroupBox mSurfCtrlGrpBox;
        private System.Windows.Forms.Label mSurfFinCtrlErrTypLabel;
        private System.Windows.Forms.RadioButton mSurfCtrlRadioButton;
        private System.Windows.Forms.CheckBox mSurfCtrlNotUniqueIdOfDualColCheckBox;
        private System.Windows.Forms.RadioButton mSurfCtrlOffRadioButton;
        private System.Windows.Forms.GroupBox mPalCtrlGrpBox;
        private System.Windows.Forms.Label mPalCtrlSurfFinLabel;
        private System.Windows.Forms.RadioButton mPalettesCtrlRadioButton;
        private System.Windows.Forms.CheckBox mPalCtrlSurfFinRefNotDbCheckBox;
        private System.Windows.Forms.RadioButton mPalettesCtrlOffRadioButton;
        private System.Windows.Forms.Label mErrTypPalLabel;
        private System.Windows.Forms.Label mSFErrTypLabel;
        private System.Windows.Forms.RadioButton mArtOffRadioButton;
        private System.Windows.Forms.CheckBox mArtPalIsDualColCheckBox;
        private System.Windows.Forms.CheckBox mArtDualColorNotUniqueCheckBox;
        private System.Windows.Forms.CheckBox mPalCtrlSurfFinRefIdNotDefinedCheckBox;
        private System.Windows.Forms.CheckBox mUniquenessColorInMonoPalCheckBox;
        private System.Windows.Forms.CheckBox mMissingColorInMonoPalCheckBox;
        private System.Windows.Forms.CheckBox mConfigurableCheckBox;
        private System.Windows.Forms.Button mConfigurableButton;
        private System.Windows.Forms.TextBox mConfigurableTextBox;

        private System.Windows.Forms.DataGridViewTextBoxColumn pArticle;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox cbSFDefined;
        private System.Windows.Forms.CheckBox cbSFInPalettes;
        private System.Windows.Forms.CheckBox cbSFInDB;
        private System.Windows.Forms.CheckBox cbPaletteInDB;
        private System.Windows.Forms.CheckBox cbPaletteDefined;
        private System.Windows.Forms.Panel panelGeneral;
        private System.Windows.Forms.DataGridView dataGridViewResult;
        private System.Windows.Forms.GroupBox grpSelection;
        private System.Windows.Forms.RadioButton rbPieceArt;
        private System.Windows.Forms.RadioButton rbBoth;
        private System.Windows.Forms.RadioButton rbLengthArt;
        private System.Windows.Forms.ProgressBar progressBarProcess;
        private System.Windows.Forms.GroupBox GBX_ZonesShells;
        private System.Windows.Forms.RadioButton rbCheckZoneShellsOff;
        private System.Windows.Forms.CheckBox CHB_ZoneShellLengthArticlePartZoneEmpty;
        private System.Windows.Forms.CheckBox CHB_ZoneShellLengthArticleZoneShell;
        private System.Windows.Forms.RadioButton rbZoneShellsOn;
        private System.Windows.Forms.CheckBox CHB_ZoneShellLengthArticleZoneEmpty;
        private System.Windows.Forms.Label LBL_ZoneShellLengthArticlePart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArtAbbrev;
        private System.Windows.Forms.DataGridViewTextBoxColumn articleId;
        private System.Windows.Forms.DataGridViewTextBoxColumn pd;
        private System.Windows.Forms.DataGridViewTextBoxColumn pdId;
        private System.Windows.Forms.DataGridViewTextBoxColumn error;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label LBL_ZoneShellLengthArticle;
    }
}
