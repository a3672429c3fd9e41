/*
 * A wizard host control whose left side shows the current step's content above the Next and
 * Previous buttons, and whose right side holds a 3D control built in code. Button clicks go to the
 * main controller's NextStep and PrevStep, and key messages are raised through OnProcessKeyPreview
 * before normal processing. Most public members forward to the 3D control, so it is created in the
 * constructor before anything else can use it. When the content panel resizes, its height is
 * capped to the room left above the buttons, and scrolling is turned on if the active step is
 * taller.
 */
using EvnoroComponents;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.View3d;
using Presentation.StaticConstruction.View3d.Tool;
using Presentation.Winforms.BaseInterface;
using Presentation.Winforms.Translation;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.StaticConstruction.Dialog
{
    public partial class StaticCalculationMainForm : UserControl, Winforms.Interface.IContentControlProvider
    {
        /// <summary>
        /// The message is passed by ref, so a handler's change to it is what base.ProcessKeyPreview
        /// then receives.
        /// </summary>
        public delegate void FormProcessKeyPreview(ref Message m);
        public event FormProcessKeyPreview OnProcessKeyPreview;

        internal StaticConstructionMainController _mainController;
        private StaticCalculation3DControl staticCalculation3DControl;
        /// <summary>
        /// Stays true until a framework with an edge edit manager arrives, so SetMainController is
        /// called on it once.
        /// </summary>
        private bool _first3DFrameworkInitialization = true;

        /// <summary>
        /// Returns only the panel above the buttons, not the whole form.
        /// </summary>
        public virtual System.Windows.Forms.Control WizardContentPanel => contentPanel;

        /// <summary>
        /// Gets the view tools manager.
        /// </summary>
        /// <value>
        /// The view tools manager.
        /// </value>
        public virtual ViewToolsManager ViewToolsManager => staticCalculation3DControl.ViewToolsManager;
        /// <summary>
        /// Holds no state of its own; both accessors read and write the 3D control's mode.
        /// </summary>
        public virtual ViewControlMode ViewerMode
        {
            get => staticCalculation3DControl.ViewMode;
            set => staticCalculation3DControl.ViewMode = value;
        }
        public virtual SceneContextMenuManager SceneContextMenuManager => staticCalculation3DControl.SceneContextMenuManager;

        public StaticCalculationMainForm(StaticConstructionMainController mainController)
        {
            _mainController = mainController;

            InitializeComponent();
            // Must follow InitializeComponent, because viewPanel is null until the designer code
            // creates it.
            InitializeStatic3DControl();

            // Subscribed after InitializeComponent, so size changes during designer setup do not
            // run the handler.
            contentPanel.SizeChanged += ContentPanel_SizeChanged;

            Translate();
        }

        public void SetStatic3DFramework(Static3DFramework framework)
        {
            staticCalculation3DControl.SetStatic3DFramework(framework);

            // If the first framework has no edge edit manager, the flag stays set and a later call
            // tries again.
            if (_first3DFrameworkInitialization &&
                staticCalculation3DControl.EdgeEditManager != null)
            {
                _first3DFrameworkInitialization = false;

                staticCalculation3DControl.EdgeEditManager.SetMainController(_mainController);
            }
        }

        public void Static3DFrameworkToNative(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            staticCalculation3DControl.UpdateNative(model);
        }

        /// <summary>
        /// Both arguments default to null and are passed on unchanged.
        /// </summary>
        public void CreateNewResultView(CancelRequestHandle cancelHandle = null, System.Collections.Generic.List<StaticBeamResult> beams = null)
        {
            staticCalculation3DControl.CreateNewResultView(cancelHandle, beams);
        }

        public void CenterSceneOnConstruction()
        {
            staticCalculation3DControl.CenterSceneOnConstruction();
        }

        public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            staticCalculation3DControl.UpdateToModel(model);
        }

        public void CloseApplication()
        {
            staticCalculation3DControl.CloseApplication();
        }

        public void ResultViewGenerateCancelWait()
        {
            staticCalculation3DControl.ResultViewGenerateCancelWait();
        }

        public void GenerateReportSceneViews(out Bitmap constructionView, out Bitmap resultView, out Bitmap resultWithoutValuesView)
        {
            staticCalculation3DControl.GenerateReportSceneViews(out constructionView, out resultView, out resultWithoutValuesView);
        }

        private void Translate()
        {
            Translation translation = Translation.amadeusTranslationInterface;

            // Each lookup passes the designer's English text as its second argument, between Begin
            // and End.
            translation.Begin("STT_CSR");
            btnNext.Text = translation.TranslateMessage(193, "Next");
            btnPrev.Text = translation.TranslateMessage(194, "Previous");
            translation.End();
        }

        public UserControl GetControl()
        {
            return this;
        }

        public void SetNextButtonEnabled(bool enabled)
        {
            btnNext.Enabled = enabled;
        }

        public void SetPrevButtonEnabled(bool enabled)
        {
            btnPrev.Enabled = enabled;
        }

        /// <summary>
        /// Each suspend call here is matched one for one in EndStepChange, so the two must be
        /// called as a pair around a step change.
        /// </summary>
        public void BeginStepChange()
        {
            SuspendLayout();
            contentPanel.SuspendLayout();
            viewPanel.SuspendLayout();
            splitContainer1.SuspendLayout();
            viewPanel.SuspendLayout();
        }

        public void EndStepChange()
        {
            ResumeLayout();
            contentPanel.ResumeLayout();
            viewPanel.ResumeLayout();
            splitContainer1.ResumeLayout();
            viewPanel.ResumeLayout();
        }

        public void RefreshContentPanel()
        {
        }

        #region Events
        private void btnNext_Click(object sender, EventArgs e)
        {
            _mainController.NextStep();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            _mainController.PrevStep();
        }

        /// <summary>
        /// Handlers run first, then base processing sees the same, possibly changed, message.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            OnProcessKeyPreview?.Invoke(ref m);
            return base.ProcessKeyPreview(ref m);
        }
        #endregion

        
        /// <summary>
        /// Setting contentPanel.Height inside the handler raises SizeChanged again; this flag makes
        /// that nested call return at once.
        /// </summary>
        private bool _manualSizeChange;
        private void ContentPanel_SizeChanged(object sender, EventArgs e)
        {
            if (_manualSizeChange)
                return;

            // With no active step control there is no height to compare, so sizing is left alone.
            var activeControl = _mainController.GetActiveControl();

            if (activeControl == null)
                return;

            _manualSizeChange = true;

            // Example: Panel1 is 540 high and the buttons 53; if the content grows to 600, then
            // 600 + 53 > 540, so the height becomes 487.
            if (contentPanel.Height + stepChangePanel.Height > splitContainer1.Panel1.Height)
                contentPanel.Height = splitContainer1.Panel1.Height - stepChangePanel.Height;

            // Continuing the example, an active control 700 high is taller than 487, so scrolling
            // is turned on; at 400 it is turned off.
            contentPanel.AutoScroll = contentPanel.Height < activeControl.Height;

            _manualSizeChange = false;
        }

        private void InitializeStatic3DControl()
        {
            SuspendLayout();

            // Dock is Fill, so once the control is added to viewPanel its size follows that panel
            // and not the Location and Size set here.
            staticCalculation3DControl = new StaticCalculation3DControl(this)
            {
                BackColor = Color.White,
                Dock = DockStyle.Fill,
                Location = new Point(273, 3),
                Name = "staticCalculation3DControl",
                Size = new Size(666, 534),
                TabIndex = 2,
                Text = "staticCalculation3DControl1"
            };

            viewPanel.Controls.Add(staticCalculation3DControl);

            ResumeLayout();
        }
    }
}
