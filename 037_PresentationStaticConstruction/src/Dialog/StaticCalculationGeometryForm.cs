/*
 * A wizard step control that hands all of its model work to the geometry controller passed to its
 * constructor. InitializeWizardStep registers the control with that controller, together with the
 * shape type from the main controller's model. It then hides the control until the wizard calls
 * SetVisible, and sets the flag that HasBeenInitialized reports. UpdateFromModel, UpdateToModel,
 * ModelIsValid and ResetValues pass straight through to the same controller.
 */
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Controller;
using System.Windows.Forms;

namespace Presentation.StaticConstruction.Dialog
{
    public partial class StaticCalculationGeometryForm : UserControl, IWizardStepForm
    {
        private readonly StaticConstructionGeometryController _geometryController;
        private bool _initialized;

        public StaticCalculationGeometryForm(StaticConstructionGeometryController geometryController)
        {
            InitializeComponent();

            _geometryController = geometryController;
        }

        #region IWizardStepForm
        public void InitializeWizardStep()
        {
            InitializeComponent();

            // The shape type is read from the main controller's current model at this moment, so
            // the model's shape must already be set before this step is initialized.
            _geometryController.SetGeometryForm(this, _geometryController.MainController.Model.ShapeModel.ShapeType);

            Visible = false;

            // Set only after registration and hiding have run, so HasBeenInitialized stays false
            // if SetGeometryForm throws.
            _initialized = true;
        }

        public bool HasBeenInitialized()
        {
            return _initialized;
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        public void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            _geometryController.UpdateFromModel(model);
        }

        public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            _geometryController.UpdateToModel(model);
        }

        public bool ModelIsValid()
        {
            return _geometryController.ModelIsValid();
        }
        #endregion


        public void ResetValues()
        {
            _geometryController.ResetValues();
        }
    }
}
