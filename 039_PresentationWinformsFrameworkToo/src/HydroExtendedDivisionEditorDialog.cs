/*
 * Hosts a division editor panel beside a GDI drawing surface and runs one complex-definition
 * session of a HydroExtendedDivisionManager. Setting Manager links the panel and drawing control
 * to the manager and subscribes to its state changes. Showing the form starts the definition, and
 * OK, Cancel or the window's close button end it. Two flags coordinate the manager's transitions
 * with form closing, so the form is closed once and a close from the title bar ends the definition
 * as cancelled. Manager must be set before the form is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GdiDrawingControl;
using Presentation.Winforms.Framework.Tools.Controls;
using Presentation.Winforms.Translation;
using VisualDrawing;

namespace Presentation.Winforms.Framework.Tools
{
    public class HydroExtendedDivisionEditorDialog : Form
    {
        private readonly GdiUserControl _gdiControl;

        private HydroExtendedDivisionManager _manager;

        /// <summary>
        /// True between the Begin transition and a Save or Cancel transition, meaning a definition
        /// is still open when the form closes.
        /// </summary>
        private bool _cancellingByFormCloseButton;
        /// <summary>
        /// Set by OnClosing so that the Cancel transition it triggers does not call Close again on
        /// a form already closing.
        /// </summary>
        private bool _closing;

        private IContainer components;
        private SplitContainer splitContainer;
        private HydroDivisionEditorPanel divisionEditorPanel;
        private Button bt_cancel;
        private Button bt_ok;

        #region Properties
        public HydroExtendedDivisionManager Manager
        {
            private get { return _manager; }
            set
            {
                _manager = value;
                divisionEditorPanel.Manager = _manager;
                _manager.GdiControl = _gdiControl;

                // The handler must be attached before OnShown starts the definition, or the Begin
                // transition is missed and closing would not cancel.
                _manager.StateChanging += HandleManagerStateChanging;
            }
        }
        #endregion

        #region State Handling
        private void HandleManagerStateChanging(HydroExtendedDivisionManager mgr,
                                                HydroExtendedDivisionManager.StateTransitionType transitionType)
        {
            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.BeginComplexDefinition)
            {
                _cancellingByFormCloseButton = true;
                _closing = false;
                return;
            }

            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.SaveComplexDefinition)
            {
                _cancellingByFormCloseButton = false;
                return;
            }

            // A cancel raised by the Cancel button closes the form here. A cancel raised from
            // OnClosing finds _closing true and returns.
            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.CancelComplexDefinition && !_closing)
            {
                _cancellingByFormCloseButton = false;
                Close();
            }
        }
        #endregion

        #region WinForms Event Handling
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            _manager.InitComplexDivisionDefinition();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // After a save or a button cancel the flag is already false, so nothing is ended
            // twice.
            if (_cancellingByFormCloseButton)
            {
                _closing = true;
                _manager.EndComplexDivisionDefinition(false);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public HydroExtendedDivisionEditorDialog()
        {
            InitializeComponent();

            VisualDrawingDatabase dt = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            // This control is passed to the manager by the Manager setter.
            _gdiControl = new GdiUserControl(dt) {Dock = DockStyle.Fill};
            splitContainer.Panel2.Controls.Add(_gdiControl);

            var tribase = new H_Translate("FRMW3D");
            this.Translate(tribase);
        }
        #endregion

        #region User Interface Event Handling
        private void bt_ok_Click(object sender, System.EventArgs e)
        {
            _manager.EndComplexDivisionDefinition(true);
        }

        private void bt_cancel_Click(object sender, System.EventArgs e)
        {
            _manager.EndComplexDivisionDefinition(false);
        }
        #endregion

        #region Translation
        /// <summary>
        /// Translate form
        /// </summary>
        public void Translate(H_Translate aTranslation)
        {
            // Begin and End bracket the component lookups.
            aTranslation.Begin();
            bt_ok.Text = aTranslation.TranslateComponent(bt_ok, 253);
            bt_cancel.Text = aTranslation.TranslateComponent(bt_cancel, 254);
            Text = aTranslation.TranslateComponent(this, 369);
            aTranslation.End();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons carry a DialogResult, so when the form is shown modally a click also closes
        /// it after the click handler has run.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HydroExtendedDivisionEditorDialog));
            splitContainer = new SplitContainer();
            divisionEditorPanel = new HydroDivisionEditorPanel();
            bt_cancel = new Button();
            bt_ok = new Button();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(splitContainer, "splitContainer");
            splitContainer.FixedPanel = FixedPanel.Panel1;
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(divisionEditorPanel);
            // 
            // divisionEditorPanel
            // 
            divisionEditorPanel.BackColor = SystemColors.ControlLightLight;
            resources.ApplyResources(divisionEditorPanel, "divisionEditorPanel");
            divisionEditorPanel.Manager = null;
            divisionEditorPanel.Name = "divisionEditorPanel";
            // 
            // bt_cancel
            // 
            resources.ApplyResources(bt_cancel, "bt_cancel");
            bt_cancel.DialogResult = DialogResult.Cancel;
            bt_cancel.Name = "bt_cancel";
            bt_cancel.UseVisualStyleBackColor = true;
            bt_cancel.Click += bt_cancel_Click;
            // 
            // bt_ok
            // 
            resources.ApplyResources(bt_ok, "bt_ok");
            bt_ok.DialogResult = DialogResult.OK;
            bt_ok.Name = "bt_ok";
            bt_ok.UseVisualStyleBackColor = true;
            bt_ok.Click += bt_ok_Click;
            // 
            // HydroExtendedDivisionEditorDialog
            // 
            AcceptButton = bt_ok;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bt_cancel;
            Controls.Add(bt_ok);
            Controls.Add(bt_cancel);
            Controls.Add(splitContainer);
            Name = "HydroExtendedDivisionEditorDialog";
            ShowIcon = false;
            splitContainer.Panel1.ResumeLayout(false);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
