/*
 * A modal dialog that hosts a glass panel table user control above a strip holding OK and Cancel
 * buttons. Nearly all public methods pass straight through to that hosted control. The caller
 * binds a model with BindModel, then calls OpenForm, which prepares the control's view, shows the
 * dialog modally and returns true only when it closes with OK. OK closes only after the thickness
 * expression is calculated and the hosted control agrees it can close. Window size and splitter
 * position are restored from the current user's registry on construction and saved when the form
 * closes, because the hosted control's own settings storage is turned off.
 */
using System;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.GlassPanelTable
{
    public class Dlg_WF_GlassPanelTable : Form
    {
        /// <summary>
        /// Created only outside design mode, yet every forwarding method and the FormClosed handler
        /// dereference it without a check.
        /// </summary>
        private Dlg_WU_GlassPanelTable _glassPanelTable;

        public Dlg_WF_GlassPanelTable()
        {
            // Must run before Translate, which writes to bOK and bCancel, and those buttons are
            // created here.
            InitializeComponent();
            Translate();

            Icon = Kernel.dotnet.HN_Utils.GetBrandIcon();

            // In the designer no hosted control is created and no settings are read.
            if (DesignMode)
                return;

            _glassPanelTable = new Dlg_WU_GlassPanelTable();
            _glassPanelTable.Padding = new Padding(0);
            _glassPanelTable.Margin = new Padding(0);
            // Row 0 of tlMain takes 100 percent of the height, while row 1 keeps the button strip
            // at a fixed 32 pixels.
            tlMain.Controls.Add(_glassPanelTable, 0, 0);
            _glassPanelTable.Dock = DockStyle.Fill;
            // #4823 - We disable the storing settings in the user control, because it needs to be forced to store when the grid
            // is displayed (which is when the splitter is positioned). Because the GlassTableControl divided into two separate controls,
            // that control never gets to be displayed in a window, so it will never store the settigns
            _glassPanelTable.StoreWindowSettings = false;
            // Runs after the control is created, because restoring sets that control's splitter
            // distance.
            RestoreWindowSettings();
        }

        /// <summary>
        /// Adds the given container to the form itself rather than to tlMain, and leaves
        /// _glassPanelTable unchanged.
        /// </summary>
        public void SetGlassTableControl(Dlg_WU_GlassPanelTable container)
        {
            Controls.Add(container);
            container.Dock = DockStyle.Fill;
        }

        void Translate()
        {
            // Component 0 supplies the caption, and 667 and 668 supply the button texts; Begin and
            // End bracket the lookups.
            var translate = new Presentation.Winforms.Translation.H_Translate("GLASS_TAB");
            translate.Begin();
            Text = translate.TranslateComponent(this, 0);
            bOK.Text = translate.TranslateComponent(bOK, 667);
            bCancel.Text = translate.TranslateComponent(bCancel, 668);
            translate.End();
        }

        private void Dlg_WF_GlassPanelTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saving comes before disposal because the splitter distance is read from the hosted
            // control.
            SaveWindowSettings();
            _glassPanelTable.Dispose();
        }

        public void SetTotalThicknessVisibility(bool showTotalInside, bool showTotalInsulation, bool showTotalOutside,
            bool showTotalThickness)
        {
            _glassPanelTable.SetTotalThicknessVisibility(showTotalInside, showTotalInsulation, showTotalOutside, showTotalThickness);
        }

        public UserControl GetUserControl()
        {
            return _glassPanelTable.GetUserControl();
        }

        public void SetWeightControlEnable(bool enable)
        {
            _glassPanelTable.SetWeightControlEnable(enable);
        }

        public void EnableImageModificationIcons(bool enable)
        {
            _glassPanelTable.EnableImageModificationIcons(enable);
        }

        public void OpenView()
        {
            // Nothing to do here
        }

        public bool OpenForm()
        {
            // The view is prepared before ShowDialog blocks, so the control is ready when the
            // dialog first appears.
            _glassPanelTable.OpenView();
            
            return ShowDialog() == DialogResult.OK;
        }

        public void InvalidateModel()
        {
            _glassPanelTable.InvalidateModel();
        }

        public void RebindPriceTable()
        {
            _glassPanelTable.RebindPriceTable();
        }

        public bool AskAboutUpdatePriceTable()
        {
            return _glassPanelTable.AskAboutUpdatePriceTable();
        }

        public void ApplyPriceTableToModel()
        {
            _glassPanelTable.ApplyPriceTableToModel();
        }

        public void BindModel(IHN_GlassTableModel model, IHN_GlassTableInitialData initialData,
            IHN_GlassPanelTableController presenter)
        {
            _glassPanelTable.BindModel(model, initialData, presenter);
        }

        public void SetCompositionsToModel()
        {
            _glassPanelTable.SetCompositionsToModel();
        }

        public bool CallCalculateThicknessExpression()
        {
            // The false flag is passed to the hosted control, and OK uses the result to decide
            // whether closing may proceed.
            return _glassPanelTable.CallCalculateThicknessExpression(false);
        }

        public void SelectComponent(IHN_GlassTableModel_Component component)
        {
            _glassPanelTable.SelectComponent(component);
        }

        private void tlMain_Paint(object sender, PaintEventArgs e)
        {

        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();

        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // CanClose is asked only when the calculation succeeds; if either check fails, the
            // dialog stays open and DialogResult stays unset.
            if (!CallCalculateThicknessExpression() || !CanClose()) 
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveWindowSettings()
        {
            // CreateSubKey also opens an existing key, so each close overwrites the three DWORD
            // values under a key named after the form.
            var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Evnoro\Velranex\Settings\" + nameof(Dlg_WF_GlassPanelTable));
            key.SetValue("Width", Width, Microsoft.Win32.RegistryValueKind.DWord);
            key.SetValue("Height", Height, Microsoft.Win32.RegistryValueKind.DWord);
            key.SetValue("GeneralSplitterDistance", _glassPanelTable.GetMainSplitterDistance(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void RestoreWindowSettings()
        {
            var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Evnoro\Velranex\Settings\" + nameof(Dlg_WF_GlassPanelTable));
            // When no key has been saved yet, the designer size and the control's own splitter
            // position are kept.
            if (key == null)
                return;
            // The defaults 972, 677 and 290 apply only when the key exists but a value is missing;
            // the values are saved as DWORD, so they unbox as int.
            int width = (int)key.GetValue("Width", 972);
            int height = (int)key.GetValue("Height", 677);
            int generalSplitterDistance = (int) key.GetValue("GeneralSplitterDistance", 290);
            Width = width;
            Height = height;
            _glassPanelTable.SetMainSplitterDistance(generalSplitterDistance);
        }

        public bool CanClose()
        {
            return _glassPanelTable.CanClose();
        }

        public void DetachData()
        {
        }

        public void SetIsDisposed(bool isDisposed)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here, because the hosted control is disposed
            // in the FormClosed handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlButtons = new System.Windows.Forms.TableLayoutPanel();
            this.bCancel = new EvnoroComponents.VelranexButton();
            this.bOK = new EvnoroComponents.VelranexButton();
            this.tlMain.SuspendLayout();
            this.tlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.AutoSize = true;
            this.tlMain.ColumnCount = 1;
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMain.Controls.Add(this.tlButtons, 0, 1);
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.Location = new System.Drawing.Point(5, 5);
            this.tlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlMain.Name = "tlMain";
            this.tlMain.RowCount = 2;
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlMain.Size = new System.Drawing.Size(946, 629);
            this.tlMain.TabIndex = 0;
            this.tlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.tlMain_Paint);
            // 
            // tlButtons
            // 
            this.tlButtons.ColumnCount = 3;
            this.tlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.tlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tlButtons.Controls.Add(this.bCancel, 2, 0);
            this.tlButtons.Controls.Add(this.bOK, 1, 0);
            this.tlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlButtons.Location = new System.Drawing.Point(3, 600);
            this.tlButtons.Name = "tlButtons";
            this.tlButtons.RowCount = 1;
            this.tlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlButtons.Size = new System.Drawing.Size(940, 26);
            this.tlButtons.TabIndex = 0;
            // 
            // bCancel
            // 
            this.bCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bCancel.BackColor = System.Drawing.Color.Transparent;
            this.bCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bCancel.Location = new System.Drawing.Point(831, 3);
            this.bCancel.MinimumSize = new System.Drawing.Size(0, 20);
            this.bCancel.Name = "bCancel";
            this.bCancel.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bCancel.Size = new System.Drawing.Size(100, 20);
            this.bCancel.TabIndex = 0;
            this.bCancel.Text = "_Cancel";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bOK.BackColor = System.Drawing.Color.Transparent;
            this.bOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bOK.Location = new System.Drawing.Point(708, 3);
            this.bOK.MinimumSize = new System.Drawing.Size(0, 20);
            this.bOK.Name = "bOK";
            this.bOK.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bOK.Size = new System.Drawing.Size(101, 20);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "_Ok";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // Dlg_WF_GlassPanelTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(956, 639);
            this.Controls.Add(this.tlMain);
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_GlassPanelTable";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Text = "Glass panel table";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dlg_WF_GlassPanelTable_FormClosed);
            this.tlMain.ResumeLayout(false);
            this.tlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlMain;
        /// <summary>
        /// Holds bOK in column 1 and bCancel in column 2, with column 0 taking the remaining width
        /// so both buttons sit at the right.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlButtons;
        private EvnoroComponents.VelranexButton bCancel;
        private EvnoroComponents.VelranexButton bOK;

    }
}
