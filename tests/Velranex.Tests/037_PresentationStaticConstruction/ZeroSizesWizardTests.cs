using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Controller;
using Xunit;
using Construction = Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction;
using Translation = Presentation.Winforms.Translation.Translation;

namespace Velranex.Tests.StaticsWizard
{
    public unsafe class ZeroSizesWizardTests
    {
        /// <summary>
        /// The statics wizard on a new construction of the shape (its sizes at 0 unless given), with
        /// the base translation engine, which keeps the texts as written.
        /// </summary>
        internal static void InWizard(ShapeType shape, Action<ShapeModel> sizes, Action<Construction, StaticConstructionMainController> steps)
        {
            Translation translation = Translation.syrotecTranslationInterface;
            if (translation == null)
                Translation.syrotecTranslationInterface = new Translation();
            H_StaticConstruction* native = (H_StaticConstruction*)Marshal.AllocHGlobal(sizeof(H_StaticConstruction));
            *native = default(H_StaticConstruction);
            native->Shape = shape;
            using (Construction construction = new Construction(native))
            {
                sizes(construction.ShapeModel);
                StaticConstructionMainController wizard = new StaticConstructionMainController(construction);
                using (wizard.MainForm)
                    steps(construction, wizard);
            }
            Translation.syrotecTranslationInterface = translation;
        }

        [Fact]
        public void ANewTwoPanesWizardWithItsSizesAtZeroStaysAtTheGeometryStepUntilTheyAreGiven()
        {
            InWizard(ShapeType.TwoPanes, shape => { }, (construction, wizard) =>
            {
                // Refused as a negative length is, instead of hanging.
                Assert.False(wizard.NextStep());
                Assert.Equal(StaticConstructionWizardStep.Geometry, wizard._currentStep);

                Control form = (Control)wizard.StaticConstructionGeometryController.GetActiveForm();
                foreach (string size in new[] { "Length", "H1", "B1", "H2", "B2" })
                    form.Controls.Find("tb" + size, true).Single().Text = (1000).ToString();
                Assert.True(wizard.NextStep());
                // The edges of the two panes, which share the ridge.
                Assert.Equal(7, construction.Framework.Beams.Count);
            });
        }
    }
}
