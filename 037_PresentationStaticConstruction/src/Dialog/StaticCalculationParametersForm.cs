using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Dialog.Calculation;
using Presentation.StaticConstruction.Utilities;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog
{
    /// <summary>
    /// The parameters step: the deflection limits of the shape's members (switched on or off)
    /// and the wind and snow loads, got from the wind load dialog; the point and line loads are
    /// placed in the 3-D view meanwhile.
    /// </summary>
    public class StaticCalculationParametersForm : UserControl, IWizardStepForm
    {
        private readonly StaticConstructionMainController _mainController;
        private CalculationForm _limits;
        private Button _windLoadButton;
        private Label _windLoadResult;
        private string _windLoadSettings;
        private readonly ErrorProvider _errors = new ErrorProvider { BlinkRate = 100 };
        private bool _initialized;

        public StaticCalculationParametersForm(StaticConstructionMainController mainController)
        {
            _mainController = mainController;
        }

        public void InitializeWizardStep()
        {
            SuspendLayout();
            AutoSize = true;
            _limits = new CalculationEnableableForm(LimitsForm(_mainController.Model.ShapeModel.ShapeType)) { Dock = DockStyle.Top };
            _limits.OnValueChanged += () => _mainController.ResetCalculations(StaticConstructionWizardStep.Validation, true, true);

            Translation translation = Translation.amadeusTranslationInterface;
            translation.Begin("STT_CSR");
            _windLoadButton = new Button { Text = translation.TranslateMessage(195, "Wind and snow loads..."), AutoSize = true, Dock = DockStyle.Top };
            translation.End();
            _windLoadButton.Click += (s, e) => EditWindLoads();
            _windLoadResult = new Label { AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(3) };

            Controls.Add(_windLoadResult);
            Controls.Add(_windLoadButton);
            Controls.Add(_limits);
            Visible = false;
            ResumeLayout();
            _initialized = true;
        }

        /// <summary>The deflection limits form of the shape's members.</summary>
        private static CalculationForm LimitsForm(ShapeType shape)
        {
            switch (shape)
            {
                case ShapeType.OnePane:
                    return new CalculationOnePaneForm();
                case ShapeType.TwoPanes:
                    return new CalculationTwoPanesForm();
                case ShapeType.Facade:
                    return new CalculationFacadeForm();
                case ShapeType.SloppedFacade:
                    return new CalculationSlopedFacadeForm();
                case ShapeType.Veranda:
                    return new CalculationVerandaForm();
                case ShapeType.Beam:
                    return new CalculationBeamForm();
                case ShapeType.CompositeConstruction:
                    return new CalculationCompositeConstructionForm();
                default:
                    return new CalculationWindowForm();
            }
        }

        /// <summary>Opens the wind and snow load dialog for the shape's sizes, with the settings saved before.</summary>
        private void EditWindLoads()
        {
            using (WindLoadForm dialog = new WindLoadForm())
            {
                ShapeModel shape = _mainController.Model.ShapeModel;
                dialog.SetDisplayType(shape.ShapeType);
                dialog.SetSettings(_windLoadSettings);
                dialog.SetWindLoadGeometryManager(new WindLoadGeometryManager(shape.ShapeType, shape));
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.NewResults)
                {
                    _windLoadResult.Text = dialog.Results;
                    _windLoadSettings = dialog.Settings;
                    _mainController.ResetCalculations(StaticConstructionWizardStep.Validation, true, true);
                }
            }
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
            _limits.UpdateFromModel(model);
        }

        public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            _limits.UpdateToModel(model);
        }

        /// <summary>
        /// Every deflection limit of the members is chosen, as the limits form writes each of them
        /// into the construction; a box without a choice is marked.
        /// </summary>
        public bool ModelIsValid()
        {
            _errors.Clear();
            ComboBox[] empty = LimitBoxes(_limits).Where(box => box.SelectedIndex < 0).ToArray();
            foreach (ComboBox box in empty)
                _errors.SetError(box, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 183, "__Field cannot be empty"));
            return empty.Length == 0;
        }

        private static IEnumerable<ComboBox> LimitBoxes(System.Windows.Forms.Control parent)
        {
            return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c is ComboBox box ? new[] { box } : LimitBoxes(c));
        }

        public void ResetValues()
        {
            _windLoadResult.Text = string.Empty;
        }

        /// <summary>
        /// The framework changed in the view (a support moved): the loads on it are written into
        /// the construction.
        /// </summary>
        public void UpdateToFramework()
        {
            _mainController.Static3DFrameworkToNative();
            _limits.UpdateFromModel(_mainController.Model);
        }
    }
}
