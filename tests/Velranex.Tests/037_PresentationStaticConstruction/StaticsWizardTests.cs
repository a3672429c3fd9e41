/*
 * Drives the statics wizard's controller through its steps on a one-pane construction, and checks
 * how the wind load geometry manager writes sizes into a settings string. The constructor installs
 * a base translation engine if none is set, builds the native construction record in unmanaged
 * memory and sets the pane's sizes. Dispose puts the earlier engine back and disposes the
 * construction. xUnit makes a new instance for each test, so every test gets its own construction.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Dialog;
using Presentation.StaticConstruction.Utilities;
using Xunit;
using Construction = Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction;

namespace Velranex.Tests.StaticsWizard
{
    /// <summary>
    /// The statics wizard on a one-pane canopy 3000 wide that falls 900 over a depth of 1200, with
    /// one rafter and one transom inside.
    /// </summary>
    public unsafe class StaticsWizardTests : IDisposable
    {
        private readonly Construction _construction;
        /// <summary>
        /// The engine in place before the test, which may be null. It is put back on Dispose.
        /// </summary>
        private readonly Presentation.Winforms.Translation.Translation _translation;

        public StaticsWizardTests()
        {
            // The program sets the translation engine when it starts; the base engine keeps the
            // texts as written.
            _translation = Presentation.Winforms.Translation.Translation.syrotecTranslationInterface;
            if (_translation == null)
                Presentation.Winforms.Translation.Translation.syrotecTranslationInterface = new Presentation.Winforms.Translation.Translation();

            // The shape is written into the record before the wrapper is built, and the model read
            // back is then cast to OnePaneModel.
            H_StaticConstruction* native = (H_StaticConstruction*)Marshal.AllocHGlobal(sizeof(H_StaticConstruction));
            native->Shape = ShapeType.OnePane;
            _construction = new Construction(native);
            OnePaneModel pane = (OnePaneModel)_construction.ShapeModel;
            // The wind load test reads these sizes as whole metres: 3000 gives WIDTH 3., 900 gives
            // HEIGHT 1. (0.9 rounded) and 1200 gives DEPTH 1. (1.2 rounded).
            pane.Length = 3000;
            pane.Height = 900;
            pane.B = 1200;
            pane.Rafters = 1;
            pane.Transoms = 1;
        }

        public void Dispose()
        {
            // The engine is restored before the construction is disposed.
            Presentation.Winforms.Translation.Translation.syrotecTranslationInterface = _translation;
            _construction.Dispose();
        }

        [Fact]
        public void TheWizardStepsFromTheGeometryThroughTheParametersToTheValidation()
        {
            StaticConstructionMainController wizard = new StaticConstructionMainController(_construction);
            // The using block disposes the controller's main form when the test ends, even after a
            // failed assert.
            using (wizard.MainForm)
            {
                Assert.Equal(StaticConstructionWizardStep.Geometry, wizard._currentStep);
                Assert.IsType<StaticCalculationGeometryForm>(wizard.GetActiveWizardStepForm());
                // The framework is already built at the geometry step, with 6 beams for these
                // sizes.
                Assert.Equal(6, _construction.Framework.Beams.Count);

                Assert.True(wizard.NextStep());
                Assert.Equal(StaticConstructionWizardStep.Parameters, wizard._currentStep);
                Assert.IsType<StaticCalculationParametersForm>(wizard.GetActiveWizardStepForm());

                Assert.True(wizard.NextStep());
                Assert.Equal(StaticConstructionWizardStep.Validation, wizard._currentStep);
                Assert.IsType<StaticCalculationValidationForm>(wizard.GetActiveWizardStepForm());
                // AvailableStep reaches Validation once the wizard has gone there.
                Assert.Equal(StaticConstructionWizardStep.Validation, wizard.AvailableStep);
                Assert.True(wizard.GetActiveControl().Visible);

                // The last step goes no further; back, the parameters show again.
                Assert.False(wizard.NextStep());
                // At the last step NextStep returns false and leaves the current step as it was.
                // PrevStep goes back by one.
                Assert.Equal(StaticConstructionWizardStep.Validation, wizard._currentStep);
                wizard.PrevStep();
                Assert.Equal(StaticConstructionWizardStep.Parameters, wizard._currentStep);
            }
        }

        [Fact]
        public void AConstructionWithItsLimitsOnGoesOnToTheValidationWithNoReportYet()
        {
            // The limits are turned on before the controller is built, so the wizard starts with
            // them on.
            _construction.DisplacementLimitsEnabled = true;
            StaticConstructionMainController wizard = new StaticConstructionMainController(_construction);
            using (wizard.MainForm)
            {
                Assert.True(wizard.NextStep());
                Assert.True(wizard.NextStep());
                Assert.True(wizard.GetActiveControl().Visible);
                // The results box, searched for by name through every nested control, holds no
                // text yet.
                Assert.Equal(string.Empty, wizard.GetActiveControl().Controls.Find("rtbResults", true).Single().Text);
            }
        }

        [Fact]
        public void TheSizesOfTheCanopyGoIntoTheWindLoadSettingsAndTheOtherSectionsStay()
        {
            // An empty section between two others stays where it is.
            WindLoadGeometryManager manager = new WindLoadGeometryManager(ShapeType.OnePane, _construction.ShapeModel);
            // Only HEIGHT, WIDTH and DEPTH are replaced. COUNTRY, MODE, ALTITUDE, TERRAINCATEGORY
            // and the empty section between the two $ signs pass through in place.
            Assert.Equal("COUNTRY:0$$MODE:AUTO$HEIGHT:1.$WIDTH:3.$DEPTH:1.$ALTITUDE:0.$TERRAINCATEGORY:0",
                manager.UpdateWindLoadSettings("COUNTRY:0$$MODE:AUTO$HEIGHT:20.$WIDTH:10.$DEPTH:10.$ALTITUDE:0.$TERRAINCATEGORY:0"));
        }

        [Fact]
        public void WithoutAModelTheDepthGoesIntoTheSettingsAsTheHeightItIsReadBackAs()
        {
            using (var width = new System.Windows.Forms.TextBox { Text = "5000" })
            using (var height = new System.Windows.Forms.TextBox { Text = "3000" })
            {
                // The boxes are created though they are never shown on a form.
                width.CreateControl();
                height.CreateControl();
                WindLoadGeometryManager manager = new WindLoadGeometryManager(ShapeType.OnePane, width, height);
                // With only a width box and a height box, the 3000 of the height box goes into
                // both HEIGHT and DEPTH, and the 5000 gives WIDTH 5.
                Assert.Equal("HEIGHT:3.$WIDTH:5.$DEPTH:3.$ALTITUDE:0.",
                    manager.UpdateWindLoadSettings("HEIGHT:20.$WIDTH:10.$DEPTH:10.$ALTITUDE:0."));
            }
        }
    }
}
