using System.Linq;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Dialog;
using Xunit;

namespace Velranex.Tests.StaticsWizard
{
    public class StaticsParametersTests
    {
        [Fact]
        public void TheSnowFactorOfTheParametersStepComesFromTheWindModuleOfTheZone()
        {
            ZeroSizesWizardTests.InWizard(ShapeType.OnePane, shape =>
            {
                OnePaneModel pane = (OnePaneModel)shape;
                pane.Length = 3000;
                pane.Height = 900;
                pane.B = 1200;
            }, (construction, wizard) =>
            {
                Assert.True(wizard.NextStep());

                // The wind and snow loads saved: the wind module of the country, which is native,
                // has no factor for the zone here.
                WindLoadForm dialog = null;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    dialog = Application.OpenForms.OfType<WindLoadForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    ((Button)dialog.Controls.Find("btnSave", true).Single()).PerformClick();
                };
                timer.Start();
                wizard.GetActiveControl().Controls.OfType<Button>().Single().PerformClick();

                Assert.True(dialog.NewResults);
                Assert.True(double.IsNaN(dialog.SnowFactorBasedOnZone));
            });
        }
    }
}
