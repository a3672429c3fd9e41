namespace Presentation.Winforms.Framework.Tools
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Controls;
    using RenviRenToolsLocalization = RenviRen.Tools.RenviRenToolsLocalization;

    /// <summary>
    /// Encapsulates a dialog, allowing to modify under editing complex division.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public class ExtendedDivisionEditorDialog : Form
    {
        /// <summary>
        /// Free segment tool usage control.
        /// </summary>
        public bool EnableFreeSegmentTool
        {
            get { return divisionEditorPanel.EnableFreeSegmentTool; }
            set { divisionEditorPanel.EnableFreeSegmentTool = value; }
        }


        /// <summary>
        /// Arc segment tool usage control.
        /// </summary>
        public bool EnableArcSegmentTool
        {
            get { return divisionEditorPanel.EnableArcSegmentTool; }
            set { divisionEditorPanel.EnableArcSegmentTool = value; }
        }

        #region Form`s operative information

        private readonly GdiDrawingControl.GdiUserControl _gdiControl;
        private ExtendedDivisionManager _manager;
        private bool _cancellingByFormCloseButton;
        private bool _closing;

        /// <summary>
        /// Provides access to the manager working with all forms logic.
        /// </summary>
        public ExtendedDivisionManager Manager
        {
            private get { return _manager; }
            set
            {
                _manager = value;
                divisionEditorPanel.Manager = _manager;
                _manager.GdiControl = _gdiControl;

                _manager.StateChanging += HandleManagerStateChanging;
            }
        }

        private void HandleManagerStateChanging(ExtendedDivisionManager mgr, ExtendedDivisionManager.StateTransitionType transitionType)
        {
            if (transitionType == ExtendedDivisionManager.StateTransitionType.BeginComplexDefinition)
            {
                _cancellingByFormCloseButton = true;
                _closing = false;
            }
            else if (transitionType == ExtendedDivisionManager.StateTransitionType.SaveComplexDefinition)
                _cancellingByFormCloseButton = false;
            else if (transitionType == ExtendedDivisionManager.StateTransitionType.CancelComplexDefinition)
            {
                if (!_closing)
                {
                    _cancellingByFormCloseButton = false;
                    Close(); // "Close" -throws "OnClosing" handler => need to use flag "_closing" for model action cancelling
                }
            }
        }


        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            _manager.InitComplexDivisionDefinition();
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_cancellingByFormCloseButton) // for situation when form closed, but Cancel() wasn`t executed
            {
                _closing = true;
                _manager.EndComplexDivisionDefinition(false);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedDivisionEditorDialog"/> class.
        /// </summary>
        public ExtendedDivisionEditorDialog()
        {
            InitializeComponent();

            Text = RenviRenToolsLocalization.ComplexGridDefinition;

            var visualDrawingDatabase =
                new VisualDrawing.VisualDrawingDatabase(new GdiDrawingControl.GdiVisualDrawingFactory());
            _gdiControl = new GdiDrawingControl.GdiUserControl(visualDrawingDatabase);
            _gdiControl.Dock = DockStyle.Fill;
            splitContainer.Panel2.Controls.Add(_gdiControl);
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DivisionEditorPanel divisionEditorPanel;


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedDivisionEditorDialog));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.divisionEditorPanel = new Presentation.Winforms.Framework.Tools.Controls.DivisionEditorPanel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.divisionEditorPanel);
            // 
            // divisionEditorPanel
            // 
            resources.ApplyResources(this.divisionEditorPanel, "divisionEditorPanel");
            this.divisionEditorPanel.EnableArcSegmentTool = false;
            this.divisionEditorPanel.EnableFreeSegmentTool = false;
            this.divisionEditorPanel.Manager = null;
            this.divisionEditorPanel.Name = "divisionEditorPanel";
            this.divisionEditorPanel.ShowVScrollBar = true;
            // 
            // ExtendedDivisionEditorDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ExtendedDivisionEditorDialog";
            this.ShowIcon = false;
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
