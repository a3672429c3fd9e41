using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Dialog;
using Presentation.StaticConstruction.View3d;
using Presentation.StaticConstruction.View3d.Tool;

namespace Presentation.StaticConstruction.Controller
{
    /// <summary>
    /// Drives the statics wizard of a construction: its main form (the step panel and the 3-D
    /// view), the step forms, going forward (once the step's values are valid) and back, and what
    /// a change invalidates.
    /// </summary>
    public class StaticConstructionMainController
    {
        private readonly Dictionary<StaticConstructionWizardStep, IWizardStepForm> _forms = new Dictionary<StaticConstructionWizardStep, IWizardStepForm>();

        /// <summary>The step shown.</summary>
        public StaticConstructionWizardStep _currentStep;

        /// <summary>The furthest step the values reached; a change sets it back.</summary>
        private StaticConstructionWizardStep _availableStep;

        /// <summary>
        /// Opens the wizard on the construction: its framework is made from the shape when it has
        /// none, and the geometry step is shown.
        /// </summary>
        public StaticConstructionMainController(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            Model = model;
            StaticConstructionGeometryController = new StaticConstructionGeometryController(this);
            MainForm = new StaticCalculationMainForm(this);

            _forms[StaticConstructionWizardStep.Geometry] = new StaticCalculationGeometryForm(StaticConstructionGeometryController);
            _forms[StaticConstructionWizardStep.Parameters] = new StaticCalculationParametersForm(this);
            _forms[StaticConstructionWizardStep.Validation] = new StaticCalculationValidationForm(this);

            if (model.Framework == null || model.Framework.Beams.Count == 0)
                ShapeGeometryHelper.GenerateFramework(model);
            EdgeMeasurmentGroup.CurrentFramework = model.Framework;
            MainForm.SetStatic3DFramework(model.Framework);
            MainForm.ViewerMode = ViewControlMode.Framework;
            _availableStep = StaticConstructionWizardStep.Geometry;
            ShowStep(StaticConstructionWizardStep.Geometry);
            MainForm.CenterSceneOnConstruction();
        }

        public Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction Model { get; private set; }

        public StaticConstructionGeometryController StaticConstructionGeometryController { get; private set; }

        public StaticCalculationMainForm MainForm { get; private set; }

        public ViewToolsManager ViewToolsManager
        {
            get { return MainForm.ViewToolsManager; }
        }

        /// <summary>Raised after another step is shown.</summary>
        public event System.Action<StaticConstructionWizardStep> StepChanged;

        public IWizardStepForm GetActiveWizardStepForm()
        {
            return _forms[_currentStep];
        }

        public Control GetActiveControl()
        {
            IWizardStepForm form;
            return _forms.TryGetValue(_currentStep, out form) && form.HasBeenInitialized() ? form as Control : null;
        }

        /// <summary>
        /// Goes to the next step when the values of this one are valid; false when they are not
        /// (the step shows why) or this is the last step.
        /// </summary>
        public bool NextStep()
        {
            IWizardStepForm form = GetActiveWizardStepForm();
            if (!form.ModelIsValid())
                return false;
            form.UpdateToModel(Model);
            if (_currentStep == StaticConstructionWizardStepHelper.Last)
                return false;
            StaticConstructionWizardStep next = StaticConstructionWizardStepHelper.Next(_currentStep);
            if (_availableStep < next)
                _availableStep = next;
            ShowStep(next);
            return true;
        }

        /// <summary>Goes back one step, keeping the values of this one.</summary>
        public void PrevStep()
        {
            if (_currentStep == StaticConstructionWizardStepHelper.First)
                return;
            GetActiveWizardStepForm().UpdateToModel(Model);
            ShowStep(StaticConstructionWizardStepHelper.Prev(_currentStep));
        }

        private void ShowStep(StaticConstructionWizardStep step)
        {
            MainForm.BeginStepChange();
            IWizardStepForm old;
            if (_forms.TryGetValue(_currentStep, out old) && old.HasBeenInitialized())
                old.SetVisible(false);

            IWizardStepForm form = _forms[step];
            if (!form.HasBeenInitialized())
            {
                form.InitializeWizardStep();
                Control control = (Control)form;
                control.Dock = DockStyle.Top;
                MainForm.WizardContentPanel.Controls.Add(control);
            }
            _currentStep = step;
            form.UpdateFromModel(Model);
            form.SetVisible(true);

            MainForm.SetPrevButtonEnabled(step != StaticConstructionWizardStepHelper.First);
            MainForm.SetNextButtonEnabled(step != StaticConstructionWizardStepHelper.Last);
            ShowStepView(step);
            MainForm.EndStepChange();
            StepChanged?.Invoke(step);
        }

        /// <summary>The view and its tool that fit the step.</summary>
        private void ShowStepView(StaticConstructionWizardStep step)
        {
            ViewToolsManager tools = ViewToolsManager;
            switch (step)
            {
                case StaticConstructionWizardStep.Geometry:
                    MainForm.ViewerMode = ViewControlMode.Framework;
                    tools?.ActivateTool(Model.ShapeModel.ShapeType == ShapeType.Beam ? ViewToolType.oneBeamEdit : ViewToolType.geometryEdit);
                    break;
                case StaticConstructionWizardStep.Parameters:
                    MainForm.ViewerMode = ViewControlMode.Framework;
                    tools?.ActivateTool(ViewToolType.PointLineLoad);
                    break;
                default:
                    MainForm.ViewerMode = Model.ValidationSuccess ? ViewControlMode.Results : ViewControlMode.Framework;
                    tools?.ActivateTool(ViewToolType.None);
                    break;
            }
            MainForm.SceneContextMenuManager?.UpdateContextMenu(step);
        }

        /// <summary>The shown step's values (and the camera) into the construction.</summary>
        public void UpdateToModel()
        {
            GetActiveWizardStepForm().UpdateToModel(Model);
            MainForm.UpdateToModel(Model);
        }

        /// <summary>Shows the construction's framework again.</summary>
        public void UpdateView()
        {
            EdgeMeasurmentGroup.CurrentFramework = Model.Framework;
            MainForm.SetStatic3DFramework(Model.Framework);
        }

        /// <summary>
        /// Makes the framework again from the construction's shape and shows it (centred with
        /// centerView).
        /// </summary>
        public void UpdateViewFromNative(bool centerView)
        {
            ShapeGeometryHelper.GenerateFramework(Model);
            UpdateView();
            if (centerView)
                MainForm.CenterSceneOnConstruction();
        }

        /// <summary>The framework's changes (edges, supports, loads) into the construction.</summary>
        public void Static3DFrameworkToNative()
        {
            MainForm.Static3DFrameworkToNative(Model);
        }

        /// <summary>
        /// A change invalidates the step and those after it: their values are reset (resetValues),
        /// the validation is undone and the results view goes (resetResults).
        /// </summary>
        public void ResetCalculations(StaticConstructionWizardStep fromStep, bool resetValues, bool resetResults)
        {
            if (resetValues)
            {
                foreach (KeyValuePair<StaticConstructionWizardStep, IWizardStepForm> form in _forms)
                {
                    if (form.Key >= fromStep && form.Key != _currentStep && form.Value.HasBeenInitialized())
                        form.Value.ResetValues();
                }
            }
            Model.ValidationSuccess = false;
            Model.ValidationResults = string.Empty;
            if (resetResults && MainForm.ViewerMode != ViewControlMode.Framework && MainForm.ViewerMode != ViewControlMode.None)
                MainForm.ViewerMode = ViewControlMode.Framework;
            ResetAvailableStep(fromStep);
        }

        /// <summary>The step is the furthest the wizard's values reach now.</summary>
        public void ResetAvailableStep(StaticConstructionWizardStep step)
        {
            if (_availableStep > step)
                _availableStep = step;
        }

        /// <summary>The furthest step the values reach.</summary>
        public StaticConstructionWizardStep AvailableStep
        {
            get { return _availableStep; }
        }

        /// <summary>Shows the calculated deformation of the beams.</summary>
        public void SetResultView(CancelRequestHandle cancelHandle)
        {
            MainForm.CreateNewResultView(cancelHandle, Model.Framework.BeamResults);
            MainForm.ViewerMode = ViewControlMode.Results;
        }

        /// <summary>The progress (0 to 100) of the result view's calculation, shown by the validation step.</summary>
        public void ReportValidationProgress(int progress)
        {
            StaticCalculationValidationForm validation = _forms[StaticConstructionWizardStep.Validation] as StaticCalculationValidationForm;
            if (validation == null || !validation.HasBeenInitialized())
                return;
            if (validation.InvokeRequired)
                validation.BeginInvoke((MethodInvoker)(() => validation.SetValidationProgress(progress)));
            else
                validation.SetValidationProgress(progress);
        }

        /// <summary>Lets the step forms finish what they build before a view is made of them.</summary>
        public void WaitForFormInitialization()
        {
            Application.DoEvents();
        }

        /// <summary>Lays the step panel out again (after a step's form changed its size).</summary>
        public void RefreshLayout()
        {
            MainForm.BeginStepChange();
            MainForm.EndStepChange();
            MainForm.RefreshContentPanel();
        }
    }
}
