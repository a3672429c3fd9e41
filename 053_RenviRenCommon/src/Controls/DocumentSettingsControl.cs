/*
 * Side panel that edits the header data of a documentation panel (name, address, number, designer,
 * logo, paper size, scale) and drives that panel's page navigation, drawing tools and export. Each
 * edit is written into the shared DocumentData and then the panel is asked to rebuild its header,
 * so the panel and this control must see the same DocumentData instance. Build an instance through
 * a factory method, or through the container constructor followed by InitWithoutSurfaceArea. Then
 * call Init before any edit, because every edit handler dereferences _documentData, and call
 * LocalizeControls once _localization is set. Layout is not static: ShowSurfaceArea and
 * UpdateControlLocation move controls at runtime, so designer positions are only starting values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenviRen.Common;
using RenviRen.Common.Documentation;
using RenviRen.Common.Documentation.PdfExport;
using RenviRen.Common.Panels;
using DevComponents.DotNetBar;
using Welnevan.UIControls;
using RenviRen.Common.Properties;
using DevComponents.DotNetBar.Controls;

namespace RenviRen.Common.Controls
{
    public class DocumentSettingsControl : UserControl
    {

        /// <summary>
        /// Panel that renders and exports the pages; every button, edit and page label goes through
        /// it.
        /// </summary>
        IDocumentationPanel _documentPage;
        /// <summary>
        /// Header data shared with the panel; null until Init runs.
        /// </summary>
        DocumentData _documentData;
        /// <summary>
        /// Text lookup for labels and dialogs; must be set before SetActualPageText or
        /// LocalizeControls run.
        /// </summary>
        Localization _localization;

        #region control

        private IContainer components;
        private GroupBox grpProjectParams;
        private TextBox tbDesigner;
        private TextBox tbProjectNumber;
        private TextBox tbProjectName;
        private Label lblProjectDesigner;
        private Label lblProjectNumber;
        private Label lblProjectName;
        private Label lblLogo;
        private TextBox tbLogo;
        private Button btnExportDoc;
        private Label lblPaperSize;
        private ButtonX btnLoadLogo;
        private ComboBoxEx cbPaperSize;
        private Label lblScale;
        private DelayedLimitedTextBoxX tbScale;
        private ButtonX btnScaleOK;
        private ButtonX buttonPagePrev;
        private LabelX lblActualPage;
        private ButtonX buttonPageNext;
        private ButtonX btnSelection;
        private ButtonX btnDimension;
        private ButtonX btnText;
        private ButtonX btnDelete;
        private GroupBox groupBox1;
        private TextBox tbProjectAddress;
        private Label lblProjectAddress;
        private CheckBoxX chbSurfaceArea;
        private ToolTip toolTip1;
        private FontSizeControl fontSizeControl1;
        private GroupBox gpTextSize;
        /// <summary>
        /// True only when the box is both checked and shown; the designer checks it by default, so
        /// hiding it through ShowSurfaceArea(false) is what turns the value off.
        /// </summary>
        public bool IsSurfaceAreaVisible
        {
            get
            {
                return chbSurfaceArea.Checked && chbSurfaceArea.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Callers pass a one-based page number, e.g. index 1 of 5 pages gives the localized prefix
        /// followed by "2/5".
        /// </summary>
        protected void SetActualPageText(int pActive, int pSum)
        {
            lblActualPage.Text = _localization["DocSettingsPage"] + string.Format("{0}/{1}", pActive, pSum);
        }

        /// <summary>
        /// Completes an instance made with the container constructor, which leaves the panel and
        /// localization null; it must run before anything that uses _documentPage.
        /// </summary>
        public void InitWithoutSurfaceArea(IDocumentationPanel documentPage, Localization localization, ContentApplication application)
        {
            _documentPage = documentPage;
            _localization = localization;
            ShowSurfaceArea(false);
            SetActualPageText(_documentPage.ActualPageIndex + 1, _documentPage.PageCount);
        }

        /// <summary>
        /// Copies only non-empty values into the boxes, so a null or empty field keeps whatever
        /// text the box already holds. It needs _documentPage already set, because it reads the
        /// page index.
        /// </summary>
        public void Init(DocumentData documentData)
        {
            _documentData = documentData;
            InitPaperSizeComboBox();
            SetActualPageText(_documentPage.ActualPageIndex + 1, _documentPage.PageCount);

            if (!string.IsNullOrEmpty(_documentData.ProjectName))
            {
                tbProjectName.Text = _documentData.ProjectName;
            }

            if (!string.IsNullOrEmpty(_documentData.ProjectAddress))
            {
                tbProjectAddress.Text = _documentData.ProjectAddress;
            }

            if (!string.IsNullOrEmpty(_documentData.ProjectNumber))
            {
                tbProjectNumber.Text = _documentData.ProjectNumber;
            }

            // Scale is stored as a fraction and shown as its denominator: a Scale of 0.01 puts 100
            // in the box; zero or negative leaves the box as it was.
            if (_documentData.Scale > 0.0)
            {
                tbScale.DoubleValue = 1.0 / _documentData.Scale;
            }

            if (!string.IsNullOrEmpty(_documentData.ProjectName))
            {
                tbProjectName.Text = _documentData.ProjectName;
            }
            if (!string.IsNullOrEmpty(_documentData.Designer))
            {
                tbDesigner.Text = _documentData.Designer;
            }
            if (!string.IsNullOrEmpty(_documentData.LogoPath))
            {
                tbLogo.Text = _documentData.LogoPath;
            }
        }

        private void InitPaperSizeComboBox()
        {
            // Items are added only once, so repeated Init calls do not duplicate the list.
            if (cbPaperSize.Items.Count == 0)
            {
                cbPaperSize.Items.AddRange(PaperSize.All);
            }

            // Matches by Name rather than by reference, so a paper size with an equal name in the
            // data selects the matching list entry.
            int selectedIndexOfDocData = 0;
            for (; selectedIndexOfDocData < cbPaperSize.Items.Count; selectedIndexOfDocData++)
            {
                if (((PaperSize)cbPaperSize.Items[selectedIndexOfDocData]).Name == _documentData.PaperSize.Name)
                {
                    break;
                }
            }
            // The handler is detached while the stored size is selected; otherwise selecting it
            // would write back into _documentData and call ReloadHeaderAndResetScale, discarding
            // the loaded scale.
            cbPaperSize.SelectedIndexChanged -= cbPaperSize_SelectedIndexChanged;
            cbPaperSize.SelectedIndex = selectedIndexOfDocData;
            cbPaperSize.SelectedIndexChanged += cbPaperSize_SelectedIndexChanged;
        }

        /// <summary>
        /// The panel-taking constructor is protected, so this and CreateWithoutSurfaceArea are the
        /// public ways to get a bound instance; the two differ only in the ShowSurfaceArea
        /// argument.
        /// </summary>
        public static DocumentSettingsControl CreateWithSurfaceArea(IDocumentationPanel panel, Localization localizaion, ContentApplication application)
        {
            var control = new DocumentSettingsControl(panel, localizaion, application);
            control.ShowSurfaceArea(true);
            return control;
        }

        public static DocumentSettingsControl CreateWithoutSurfaceArea(IDocumentationPanel panel, Localization localization, ContentApplication application)
        {
            var control = new DocumentSettingsControl(panel, localization, application);
            control.ShowSurfaceArea(false);
            return control;
        }

        /// <summary>
        /// Sets no panel or localization and subscribes to no panel events, unlike the panel-taking
        /// constructor; InitWithoutSurfaceArea has to supply them.
        /// </summary>
        public DocumentSettingsControl(IContainer container)
        {
            InitializeComponent();
            container.Add(this);

            this.Load += new System.EventHandler(this.OnLoad);

            // Leaving a box commits its text the same way as pressing Enter, so edits are not lost
            // when focus moves away.
            tbProjectName.Leave += TbProjectNameLeave;
            tbProjectAddress.Leave += tbProjectAddress_Leave;
            tbProjectNumber.Leave += TbProjectNumberLeave;
            tbDesigner.Leave += TbDesignerLeave;
        }

        /// <summary>
        /// Binds to the panel immediately: font size changes go straight to the panel's drawing
        /// tool, and selection changes toggle the delete button and text size group.
        /// </summary>
        protected DocumentSettingsControl(IDocumentationPanel pDocumentPage, Localization localization, ContentApplication application)
        {
            InitializeComponent();

            _documentPage = pDocumentPage;
            _localization = localization;

            // Needs a non-null panel, since the page label is filled here.
            SetActualPageText(_documentPage.ActualPageIndex + 1, _documentPage.PageCount);

            tbProjectName.Leave += TbProjectNameLeave;
            tbProjectAddress.Leave+=tbProjectAddress_Leave;
            tbProjectNumber.Leave+=TbProjectNumberLeave;
            tbDesigner.Leave+=TbDesignerLeave;
            fontSizeControl1.TextSizeChanged +=pDocumentPage.UpdateDrawingToolTextSize;

            _documentPage.SelectionChanged += DocumentationPanel_SelectionChanged;


            this.Load += new System.EventHandler(this.OnLoad);

            // The designer starts with Selection checked, so the text size group is hidden and the
            // project group is moved up to btnSelection's Y 65 + height 32 + 5 = 102.
            UpdateDimensionGroupBoxVisibility();
        }

        /// <summary>
        /// Overwrites the designer's default texts; it reads _localization, so call it only after a
        /// constructor or InitWithoutSurfaceArea has set it.
        /// </summary>
        public void LocalizeControls()
        {

            gpTextSize.Text = _localization["Text size"];
            
            this.grpProjectParams.Text = _localization["DocSettingsProjectParameters"];
            // The suffix is there because the box next to it holds only the scale denominator.
            this.lblScale.Text = _localization["DocSettingsScale"] + " 1 /";
            this.btnLoadLogo.Text = _localization["DocSettingsLoad"];
            this.lblPaperSize.Text = _localization["DocSettingsSize"];
            this.lblLogo.Text = _localization["DocSettingsLogo"];
            this.lblProjectDesigner.Text = _localization["DocSettingsDesigner"];
            this.lblProjectNumber.Text = _localization["DocSettingsNumber"];
            this.lblProjectName.Text = _localization["DocSettingsName"];
            this.lblProjectAddress.Text = _localization["DocSettingsAddress"];
            this.btnExportDoc.Text = _localization["DocSettingsExport"];
            this.btnScaleOK.Text = _localization["DocSettingsOk"];

            LocalizeTooltips();
        }

        /// <summary>
        /// Tooltip texts come from the FrameworkLocalization singleton, not from _localization;
        /// RemoveAll clears earlier entries before they are set again.
        /// </summary>
        private void LocalizeTooltips()
        {
            toolTip1.RemoveAll();
            toolTip1.SetToolTip(btnSelection, FrameworkLocalization.Instance["Selection"]);
            toolTip1.SetToolTip(btnDelete, FrameworkLocalization.Instance["Delete"]);
            toolTip1.SetToolTip(btnText, FrameworkLocalization.Instance["PlaceText"]);
            toolTip1.SetToolTip(btnDimension, FrameworkLocalization.Instance["PlaceDimension"]);

        }

        /// <summary>
        /// Loading standard stuff
        /// </summary>

        private void OnLoad(object sender, System.EventArgs e)
        {
            // Runs after the constructor, so this value replaces the designer's TextSize of 8.
            fontSizeControl1.TextSize = 3;   
        }




        #region event

        #region text events

        /// <summary>
        /// Designer TextBox Leave
        /// </summary>

        private void TbDesignerLeave(object sender, System.EventArgs e)
        {
            // Passing a synthetic Return key reuses the key handler's commit path; the null sender
            // is harmless because the handler ignores it.
            DesignerOnKeyDown(null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Project Number TextBox Leave
        /// </summary>

        private void TbProjectNumberLeave(object sender, System.EventArgs e)
        {
            ProjectNumberOnKeyDown(null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Project Name TextBox Leave
        /// </summary>

        private void TbProjectNameLeave(object sender, System.EventArgs e)
        {
            ProjectNameOnKeyDown(null, new KeyEventArgs(Keys.Return));
        }

        void tbProjectAddress_Leave(object sender, System.EventArgs e)
        {
            tbProjectAddress_KeyDown(null, new KeyEventArgs(Keys.Return));
        }

        #endregion

        /// <summary>
        /// Previous Page Button 
        /// </summary>

        private void OnBtnPagePrevClick(object sender, System.EventArgs e)
        {
            // The label is refreshed from the panel's own index and count after navigation instead
            // of being computed here.
            _documentPage.LoadPreviousPage();
            SetActualPageText(_documentPage.ActualPageIndex + 1, _documentPage.PageCount);
        }

        /// <summary>
        /// Next Page Button 
        /// </summary>
        private void OnBtnPageNextClick(object sender, System.EventArgs e)
        {
            _documentPage.LoadNextPage();
            SetActualPageText(_documentPage.ActualPageIndex + 1, _documentPage.PageCount);
        }

        /// <summary>
        /// Selection Button 
        /// </summary>

        private void OnBtnSelectionClick(object sender, System.EventArgs e)
        {
            // The panel switches tools first, then the button states and text size group are
            // updated to match.
            _documentPage.SetSelectionTool();
            EnableButtons(btnSelection);
        }

        /// <summary>
        /// Delete Button 
        /// </summary>

        private void OnBtnDeleteClick(object sender, System.EventArgs e)
        {
            // Deleting leaves the tool buttons unchanged; btnDelete's enabled state follows
            // DocumentationPanel_SelectionChanged.
            _documentPage.Delete();
        }

        /// <summary>
        /// Text Button 
        /// </summary>

        private void OnBtnTextClick(object sender, System.EventArgs e)
        {
            _documentPage.SetTextTool();
            EnableButtons(btnText);
        }

        /// <summary>
        /// Dimension Button 
        /// </summary>

        private void OnBtnDimensionClick(object sender, System.EventArgs e)
        {
            _documentPage.SetDimensionTool();
            EnableButtons(btnDimension);
        }

        /// <summary>
        /// Load Image from disk
        /// </summary>

        private void LoadLogoClicked(object sender, System.EventArgs e)
        {
            using (OpenFileDialog openDlg = new OpenFileDialog())
            {
                openDlg.Title = _localization["DocSettingsOpenLogo"];
                // The dialog opens in the application's startup folder and accepts only existing
                // files and paths.
                openDlg.InitialDirectory = System.Windows.Forms.Application.StartupPath;
                openDlg.Filter = _localization["DocSettingsOpenLogoFilter"];
                openDlg.CheckFileExists = true;
                openDlg.CheckPathExists = true;

                if (openDlg.ShowDialog() == DialogResult.OK
                    && (openDlg.FileName != null) && (openDlg.FileName.Length > 0))
                {
                    _documentData.LogoPath = openDlg.FileName;
                    if (_documentData.LogoPath != null)
                        tbLogo.Text = _documentData.LogoPath;
                    else
                        tbLogo.Text = string.Empty;
                }
            }
            // The header is reloaded even when the dialog is cancelled.
            _documentPage.ReloadHeader();
        }

        
        /// <summary>
        /// Only Return commits; any other key leaves _documentData unchanged. The three handlers
        /// below follow the same write-then-ReloadHeader pattern for their own fields.
        /// </summary>
        private void ProjectNameOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _documentData.ProjectName = tbProjectName.Text;
                _documentPage.ReloadHeader();
            }
        }

        void tbProjectAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _documentData.ProjectAddress = tbProjectAddress.Text;
                _documentPage.ReloadHeader();
            }
        }

        private void ProjectNumberOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _documentData.ProjectNumber = tbProjectNumber.Text;
                _documentPage.ReloadHeader();
            }
        }

        private void DesignerOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _documentData.Designer = tbDesigner.Text;
                _documentPage.ReloadHeader();
            }
        }

        /// <summary>
        /// The checkbox value is not stored in _documentData; this only triggers a header rebuild,
        /// and the state is exposed through IsSurfaceAreaVisible.
        /// </summary>
        private void chbSurfaceArea_CheckedChanged(object sender, EventArgs e)
        {
            _documentPage.ReloadHeader();
        }

        private void BtnExportDocClick(object sender, System.EventArgs e)
        {
            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                saveDlg.Title = _localization["DocSettingsExportDocumentation"];
                saveDlg.RestoreDirectory = true;
                saveDlg.Filter = _localization["DocSettingsExportDocumentationFileFilter"];
                saveDlg.OverwritePrompt = true;
                if (saveDlg.ShowDialog() == DialogResult.OK
                    && (saveDlg.FileName != null) && (saveDlg.FileName.Length > 0))
                {
                    // The wait cursor is shown only for the duration of the export call.
                    using (new WaitCursor())
                    {
                        _documentPage.Export(saveDlg.FileName);
                    }
                }
            }
        }

        private void cbPaperSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new paper size resets the scale inside the panel, so the box has to be refreshed
            // from the data afterwards.
            _documentData.PaperSize = (PaperSize)cbPaperSize.SelectedItem;
            _documentPage.ReloadHeaderAndResetScale();
            // Skipping a zero scale keeps 1.0 / 0 (positive infinity) out of the box.
            if (_documentData.Scale != 0)
                SetScaleTbValue();
        }

        /// <summary>
        /// Shows the denominator of the stored fraction; callers should make sure Scale is nonzero,
        /// as the paper size handler does.
        /// </summary>
        public void SetScaleTbValue()
        {
            tbScale.DoubleValue = 1.0 / _documentData.Scale;
        }
        /// <summary>
        /// Runs on the Ok button's Click: a denominator of 250 stores Scale 0.004. The designer
        /// sets the box limits to 1 through 100000, i.e. scales from 1 down to 0.00001.
        /// </summary>
        private void btnScaleOK_ValueChanged(object sender, System.EventArgs e)
        {
            _documentData.Scale = 1.0 / tbScale.DoubleValue;
            _documentPage.ReloadHeader();
        }

        /// <summary>
        /// An empty selection disables Delete and hides the text size group even while the Text or
        /// Dimension tool is checked, then re-flows the layout.
        /// </summary>
        private void DocumentationPanel_SelectionChanged(bool isSelectionEmpty)
        {
            btnDelete.Enabled = !isSelectionEmpty;
            gpTextSize.Visible = !isSelectionEmpty;
            UpdateControlLocation();
        }
        #endregion

        #region mouseover events
        private void tbScale_MouseEnter(object sender, EventArgs e)
        {

        }

        private void cbPaperSize_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tbLogo_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tbDesigner_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tbProjectNumber_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tbProjectName_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnDimension_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnText_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnDelete_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnSelection_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnPageNext_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnPagePrev_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnExportDoc_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnScaleOK_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnLoadLogo_MouseEnter(object sender, EventArgs e)
        {

        }

        private void On_MouseLeave(object sender, EventArgs e)
        {

        }

        #endregion
        #region helper functions
        /// <summary>
        /// Keeps Selection, Dimension and Text mutually exclusive like radio buttons; the text size
        /// group is shown only for Dimension or Text.
        /// </summary>
        private void EnableButtons(DevComponents.DotNetBar.ButtonX button)
        {
            button.Checked = true;

            if (button == btnSelection)
            {
                btnDimension.Checked = false;
                btnText.Checked = false;
            }
            else if (button == btnDimension)
            {
                btnSelection.Checked = false;
                btnText.Checked = false;
            }
            else if (button == btnText)
            {
                btnSelection.Checked = false;
                btnDimension.Checked = false;
            }

            UpdateDimensionGroupBoxVisibility();
        }


        public void EnableDimensionButton(bool enable)
        {
            btnDimension.Enabled = enable;
        }

        /// <summary>
        /// Unchecks all three tools without changing the panel's tool or the text size group's
        /// visibility.
        /// </summary>
        public void ResetButtons()
        {
            btnSelection.Checked = false;
            btnDimension.Checked = false;
            btnText.Checked = false;
        }

        /// <summary>
        /// Moves the paper size and scale rows under either the checkbox or the logo box and
        /// resizes the group to fit. Shown: offset 220, paper row at 257/254, scale row at 282/280,
        /// group height 280 + 20 + 5 = 305. Hidden: offset 194, scale row at 254, height 279. With
        /// the group at Y 102, export lands at 417 or 391.
        /// </summary>
        private void ShowSurfaceArea(bool show)
        {
            chbSurfaceArea.Visible = show;
            var offset = show ? chbSurfaceArea.Location.Y : tbLogo.Location.Y;

            this.lblPaperSize.Location = new Point(this.lblPaperSize.Location.X, offset + 37);
            this.cbPaperSize.Location = new Point(this.cbPaperSize.Location.X, offset + 34);


            this.lblScale.Location = new Point(this.lblScale.Location.X, this.lblPaperSize.Location.Y + 25);
            this.tbScale.Location = new Point(this.tbScale.Location.X, this.cbPaperSize.Location.Y + 26);
            this.btnScaleOK.Location = new Point(this.btnScaleOK.Location.X, this.tbScale.Location.Y);

            this.grpProjectParams.Height = this.btnScaleOK.Location.Y + this.btnScaleOK.Height + 5;

            this.btnExportDoc.Location = new Point(this.btnExportDoc.Location.X, grpProjectParams.Location.Y + grpProjectParams.Height + 10);
            
        }


        /// <summary>
        /// Shows or hides the text size group box
        /// </summary>
        private void UpdateDimensionGroupBoxVisibility()
        {
            gpTextSize.Visible = btnDimension.Checked || btnText.Checked;
            UpdateControlLocation();
        }
        /// <summary>
        /// Stacks the project group 5 px below the text size group (103 + 50 + 5 = 158) when that
        /// group is visible, otherwise below the tool buttons (102). The export button follows 5 px
        /// under the group.
        /// </summary>
        private void UpdateControlLocation()
        {
            int location = gpTextSize.Visible ? gpTextSize.Location.Y + gpTextSize.Height + 5 : this.btnSelection.Location.Y + this.btnSelection.Height + 5;

            this.grpProjectParams.Location = new Point(this.grpProjectParams.Location.X, location);
            this.btnExportDoc.Location = new Point(this.btnExportDoc.Location.X, grpProjectParams.Location.Y + grpProjectParams.Height + 5);
        }

        /// <summary>
        /// Lets the owner show a value in the font size box, such as the size of a selected
        /// element.
        /// </summary>
        public void UpdateTextSize(double textSize)
        {
            fontSizeControl1.TextSize = textSize;
        }
        #endregion

        /// <summary>
        /// components owns tbScale, toolTip1 and fontSizeControl1, which are created with it as
        /// their container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run first in each constructor, because all later code dereferences the fields
        /// created here; the positions set here are later changed by ShowSurfaceArea and
        /// UpdateControlLocation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpProjectParams = new System.Windows.Forms.GroupBox();
            this.chbSurfaceArea = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tbProjectAddress = new System.Windows.Forms.TextBox();
            this.lblProjectAddress = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.tbScale = new DelayedLimitedTextBoxX(this.components);
            this.cbPaperSize = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnScaleOK = new DevComponents.DotNetBar.ButtonX();
            this.btnLoadLogo = new DevComponents.DotNetBar.ButtonX();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.tbLogo = new System.Windows.Forms.TextBox();
            this.lblLogo = new System.Windows.Forms.Label();
            this.tbDesigner = new System.Windows.Forms.TextBox();
            this.tbProjectNumber = new System.Windows.Forms.TextBox();
            this.tbProjectName = new System.Windows.Forms.TextBox();
            this.lblProjectDesigner = new System.Windows.Forms.Label();
            this.lblProjectNumber = new System.Windows.Forms.Label();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.btnExportDoc = new System.Windows.Forms.Button();
            this.lblActualPage = new DevComponents.DotNetBar.LabelX();
            this.btnDimension = new DevComponents.DotNetBar.ButtonX();
            this.btnText = new DevComponents.DotNetBar.ButtonX();
            this.btnDelete = new DevComponents.DotNetBar.ButtonX();
            this.btnSelection = new DevComponents.DotNetBar.ButtonX();
            this.buttonPageNext = new DevComponents.DotNetBar.ButtonX();
            this.buttonPagePrev = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fontSizeControl1 = new FontSizeControl(this.components);
            this.gpTextSize = new System.Windows.Forms.GroupBox();
            this.grpProjectParams.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gpTextSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProjectParams
            // 
            this.grpProjectParams.Controls.Add(this.chbSurfaceArea);
            this.grpProjectParams.Controls.Add(this.tbProjectAddress);
            this.grpProjectParams.Controls.Add(this.lblProjectAddress);
            this.grpProjectParams.Controls.Add(this.lblScale);
            this.grpProjectParams.Controls.Add(this.tbScale);
            this.grpProjectParams.Controls.Add(this.cbPaperSize);
            this.grpProjectParams.Controls.Add(this.btnScaleOK);
            this.grpProjectParams.Controls.Add(this.btnLoadLogo);
            this.grpProjectParams.Controls.Add(this.lblPaperSize);
            this.grpProjectParams.Controls.Add(this.tbLogo);
            this.grpProjectParams.Controls.Add(this.lblLogo);
            this.grpProjectParams.Controls.Add(this.tbDesigner);
            this.grpProjectParams.Controls.Add(this.tbProjectNumber);
            this.grpProjectParams.Controls.Add(this.tbProjectName);
            this.grpProjectParams.Controls.Add(this.lblProjectDesigner);
            this.grpProjectParams.Controls.Add(this.lblProjectNumber);
            this.grpProjectParams.Controls.Add(this.lblProjectName);
            this.grpProjectParams.Location = new System.Drawing.Point(8, 159);
            this.grpProjectParams.Name = "grpProjectParams";
            this.grpProjectParams.Size = new System.Drawing.Size(222, 315);
            this.grpProjectParams.TabIndex = 23;
            this.grpProjectParams.TabStop = false;
            this.grpProjectParams.Text = "Project Parameters";
            // 
            // chbSurfaceArea
            // 
            this.chbSurfaceArea.Checked = true;
            this.chbSurfaceArea.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSurfaceArea.CheckValue = "Y";
            this.chbSurfaceArea.Location = new System.Drawing.Point(14, 220);
            this.chbSurfaceArea.Name = "chbSurfaceArea";
            this.chbSurfaceArea.Size = new System.Drawing.Size(133, 23);
            this.chbSurfaceArea.TabIndex = 17;
            this.chbSurfaceArea.Text = "Surface m2";
            this.chbSurfaceArea.CheckedChanged += new System.EventHandler(this.chbSurfaceArea_CheckedChanged);
            // 
            // tbProjectAddress
            // 
            this.tbProjectAddress.Location = new System.Drawing.Point(14, 77);
            this.tbProjectAddress.Name = "tbProjectAddress";
            this.tbProjectAddress.Size = new System.Drawing.Size(195, 20);
            this.tbProjectAddress.TabIndex = 15;
            this.tbProjectAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbProjectAddress_KeyDown);
            // 
            // lblProjectAddress
            // 
            this.lblProjectAddress.AutoSize = true;
            this.lblProjectAddress.Location = new System.Drawing.Point(11, 61);
            this.lblProjectAddress.Name = "lblProjectAddress";
            this.lblProjectAddress.Size = new System.Drawing.Size(48, 13);
            this.lblProjectAddress.TabIndex = 14;
            this.lblProjectAddress.Text = "Address:";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(36, 282);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(54, 13);
            this.lblScale.TabIndex = 13;
            this.lblScale.Text = "Scale: 1 /";
            // 
            // tbScale
            // 
            this.tbScale.Border.Class = "TextBoxBorder";
            this.tbScale.DefaultValue = 1D;
            this.tbScale.DoubleValue = 1D;
            this.tbScale.EqualityCheck = true;
            this.tbScale.IntValue = 1;
            this.tbScale.Location = new System.Drawing.Point(100, 280);
            this.tbScale.MaxValue = 100000D;
            this.tbScale.MinValue = 1D;
            this.tbScale.Name = "tbScale";
            this.tbScale.OnlyInteger = false;
            this.tbScale.Size = new System.Drawing.Size(35, 20);
            this.tbScale.TabIndex = 12;
            this.tbScale.Text = "1";
            this.tbScale.Timeout = 1000;
            this.tbScale.MouseEnter += new System.EventHandler(this.tbScale_MouseEnter);
            this.tbScale.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // cbPaperSize
            // 
            this.cbPaperSize.DisplayMember = "Text";
            this.cbPaperSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaperSize.FormattingEnabled = true;
            this.cbPaperSize.ItemHeight = 14;
            this.cbPaperSize.Location = new System.Drawing.Point(100, 254);
            this.cbPaperSize.Name = "cbPaperSize";
            this.cbPaperSize.Size = new System.Drawing.Size(66, 20);
            this.cbPaperSize.TabIndex = 11;
            this.cbPaperSize.SelectedIndexChanged += new System.EventHandler(this.cbPaperSize_SelectedIndexChanged);
            this.cbPaperSize.MouseEnter += new System.EventHandler(this.cbPaperSize_MouseEnter);
            this.cbPaperSize.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // btnScaleOK
            // 
            this.btnScaleOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnScaleOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnScaleOK.Location = new System.Drawing.Point(141, 280);
            this.btnScaleOK.Name = "btnScaleOK";
            this.btnScaleOK.Size = new System.Drawing.Size(25, 20);
            this.btnScaleOK.TabIndex = 10;
            this.btnScaleOK.Text = "Ok";
            this.btnScaleOK.Click += new System.EventHandler(this.btnScaleOK_ValueChanged);
            this.btnScaleOK.MouseEnter += new System.EventHandler(this.btnScaleOK_MouseEnter);
            this.btnScaleOK.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // btnLoadLogo
            // 
            this.btnLoadLogo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLoadLogo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLoadLogo.Location = new System.Drawing.Point(172, 194);
            this.btnLoadLogo.Name = "btnLoadLogo";
            this.btnLoadLogo.Size = new System.Drawing.Size(40, 20);
            this.btnLoadLogo.TabIndex = 10;
            this.btnLoadLogo.Text = "Charger";
            this.btnLoadLogo.Click += new System.EventHandler(this.LoadLogoClicked);
            this.btnLoadLogo.MouseEnter += new System.EventHandler(this.btnLoadLogo_MouseEnter);
            this.btnLoadLogo.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.AutoSize = true;
            this.lblPaperSize.Location = new System.Drawing.Point(31, 257);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(59, 13);
            this.lblPaperSize.TabIndex = 9;
            this.lblPaperSize.Text = "Paper size:";
            // 
            // tbLogo
            // 
            this.tbLogo.Enabled = false;
            this.tbLogo.Location = new System.Drawing.Point(14, 194);
            this.tbLogo.Name = "tbLogo";
            this.tbLogo.Size = new System.Drawing.Size(152, 20);
            this.tbLogo.TabIndex = 7;
            this.tbLogo.MouseEnter += new System.EventHandler(this.tbLogo_MouseEnter);
            this.tbLogo.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // lblLogo
            // 
            this.lblLogo.AutoSize = true;
            this.lblLogo.Location = new System.Drawing.Point(11, 178);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(81, 13);
            this.lblLogo.TabIndex = 6;
            this.lblLogo.Text = "Company Logo:";
            // 
            // tbDesigner
            // 
            this.tbDesigner.Location = new System.Drawing.Point(14, 155);
            this.tbDesigner.Name = "tbDesigner";
            this.tbDesigner.Size = new System.Drawing.Size(195, 20);
            this.tbDesigner.TabIndex = 5;
            this.tbDesigner.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DesignerOnKeyDown);
            this.tbDesigner.MouseEnter += new System.EventHandler(this.tbDesigner_MouseEnter);
            this.tbDesigner.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // tbProjectNumber
            // 
            this.tbProjectNumber.Location = new System.Drawing.Point(14, 116);
            this.tbProjectNumber.Name = "tbProjectNumber";
            this.tbProjectNumber.Size = new System.Drawing.Size(195, 20);
            this.tbProjectNumber.TabIndex = 4;
            this.tbProjectNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectNumberOnKeyDown);
            this.tbProjectNumber.MouseEnter += new System.EventHandler(this.tbProjectNumber_MouseEnter);
            this.tbProjectNumber.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // tbProjectName
            // 
            this.tbProjectName.Location = new System.Drawing.Point(14, 38);
            this.tbProjectName.Name = "tbProjectName";
            this.tbProjectName.Size = new System.Drawing.Size(195, 20);
            this.tbProjectName.TabIndex = 3;
            this.tbProjectName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectNameOnKeyDown);
            this.tbProjectName.MouseEnter += new System.EventHandler(this.tbProjectName_MouseEnter);
            this.tbProjectName.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // lblProjectDesigner
            // 
            this.lblProjectDesigner.AutoSize = true;
            this.lblProjectDesigner.Location = new System.Drawing.Point(11, 139);
            this.lblProjectDesigner.Name = "lblProjectDesigner";
            this.lblProjectDesigner.Size = new System.Drawing.Size(52, 13);
            this.lblProjectDesigner.TabIndex = 2;
            this.lblProjectDesigner.Text = "Designer:";
            // 
            // lblProjectNumber
            // 
            this.lblProjectNumber.AutoSize = true;
            this.lblProjectNumber.Location = new System.Drawing.Point(11, 100);
            this.lblProjectNumber.Name = "lblProjectNumber";
            this.lblProjectNumber.Size = new System.Drawing.Size(83, 13);
            this.lblProjectNumber.TabIndex = 1;
            this.lblProjectNumber.Text = "Project Number:";
            // 
            // lblProjectName
            // 
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Location = new System.Drawing.Point(11, 22);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(38, 13);
            this.lblProjectName.TabIndex = 0;
            this.lblProjectName.Text = "Name:";
            // 
            // btnExportDoc
            // 
            this.btnExportDoc.Location = new System.Drawing.Point(8, 480);
            this.btnExportDoc.Name = "btnExportDoc";
            this.btnExportDoc.Size = new System.Drawing.Size(222, 23);
            this.btnExportDoc.TabIndex = 24;
            this.btnExportDoc.Text = "Export Document";
            this.btnExportDoc.UseVisualStyleBackColor = true;
            this.btnExportDoc.Click += new System.EventHandler(this.BtnExportDocClick);
            this.btnExportDoc.MouseEnter += new System.EventHandler(this.btnExportDoc_MouseEnter);
            this.btnExportDoc.MouseLeave += new System.EventHandler(this.On_MouseLeave);
            // 
            // lblActualPage
            // 
            this.lblActualPage.AutoSize = true;
            this.lblActualPage.BackColor = System.Drawing.Color.Transparent;
            this.lblActualPage.Location = new System.Drawing.Point(89, 15);
            this.lblActualPage.Name = "lblActualPage";
            this.lblActualPage.Size = new System.Drawing.Size(46, 15);
            this.lblActualPage.TabIndex = 28;
            this.lblActualPage.Text = "Page 1/2";
            // 
            // btnDimension
            // 
            this.btnDimension.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDimension.AutoCheckOnClick = true;
            this.btnDimension.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDimension.Image = global::RenviRen.Common.Properties.Resources.document_dimension;
            this.btnDimension.Location = new System.Drawing.Point(179, 65);
            this.btnDimension.Name = "btnDimension";
            this.btnDimension.Size = new System.Drawing.Size(51, 32);
            this.btnDimension.TabIndex = 64;
            this.btnDimension.Click += new System.EventHandler(this.OnBtnDimensionClick);
            // 
            // btnText
            // 
            this.btnText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnText.AutoCheckOnClick = true;
            this.btnText.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnText.Image = global::RenviRen.Common.Properties.Resources.document_text;
            this.btnText.Location = new System.Drawing.Point(122, 65);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(51, 32);
            this.btnText.TabIndex = 63;
            this.btnText.Click += new System.EventHandler(this.OnBtnTextClick);
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDelete.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDelete.Image = global::RenviRen.Common.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(65, 65);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(51, 32);
            this.btnDelete.TabIndex = 62;
            this.btnDelete.Click += new System.EventHandler(this.OnBtnDeleteClick);
            // 
            // btnSelection
            // 
            this.btnSelection.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSelection.AutoCheckOnClick = true;
            this.btnSelection.Checked = true;
            this.btnSelection.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSelection.Image = global::RenviRen.Common.Properties.Resources.arrow;
            this.btnSelection.Location = new System.Drawing.Point(8, 65);
            this.btnSelection.Name = "btnSelection";
            this.btnSelection.Size = new System.Drawing.Size(51, 32);
            this.btnSelection.TabIndex = 61;
            this.btnSelection.Click += new System.EventHandler(this.OnBtnSelectionClick);
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPageNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonPageNext.Image = global::RenviRen.Common.Properties.Resources.arrow_right;
            this.buttonPageNext.Location = new System.Drawing.Point(181, 15);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(32, 32);
            this.buttonPageNext.TabIndex = 27;
            this.buttonPageNext.Click += new System.EventHandler(this.OnBtnPageNextClick);
            // 
            // buttonPagePrev
            // 
            this.buttonPagePrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPagePrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonPagePrev.Image = global::RenviRen.Common.Properties.Resources.arrow_left;
            this.buttonPagePrev.Location = new System.Drawing.Point(10, 15);
            this.buttonPagePrev.Name = "buttonPagePrev";
            this.buttonPagePrev.Size = new System.Drawing.Size(32, 32);
            this.buttonPagePrev.TabIndex = 25;
            this.buttonPagePrev.Click += new System.EventHandler(this.OnBtnPagePrevClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonPagePrev);
            this.groupBox1.Controls.Add(this.buttonPageNext);
            this.groupBox1.Controls.Add(this.lblActualPage);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 56);
            this.groupBox1.TabIndex = 66;
            this.groupBox1.TabStop = false;
            // 
            // fontSizeControl1
            // 
            this.fontSizeControl1.Location = new System.Drawing.Point(13, 17);
            this.fontSizeControl1.Name = "fontSizeControl1";
            this.fontSizeControl1.Size = new System.Drawing.Size(100, 28);
            this.fontSizeControl1.TabIndex = 67;
            this.fontSizeControl1.TextSize = 8D;
            // 
            // gpTextSize
            // 
            this.gpTextSize.Controls.Add(this.fontSizeControl1);
            this.gpTextSize.Location = new System.Drawing.Point(8, 103);
            this.gpTextSize.Name = "gpTextSize";
            this.gpTextSize.Size = new System.Drawing.Size(222, 50);
            this.gpTextSize.TabIndex = 68;
            this.gpTextSize.TabStop = false;
            this.gpTextSize.Text = "Dimension";
            // 
            // DocumentSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gpTextSize);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnDimension);
            this.Controls.Add(this.btnText);
            this.Controls.Add(this.btnExportDoc);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.grpProjectParams);
            this.Controls.Add(this.btnSelection);
            this.Name = "DocumentSettingsControl";
            this.Size = new System.Drawing.Size(245, 510);
            this.grpProjectParams.ResumeLayout(false);
            this.grpProjectParams.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gpTextSize.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
