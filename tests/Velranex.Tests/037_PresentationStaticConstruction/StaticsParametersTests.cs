/*
 * Drives the statics wizard through ZeroSizesWizardTests.InWizard, which takes a shape type, an
 * action that sizes the shape, and an action that receives the construction and the wizard
 * controller. The tests check the wind load dialog opened from the parameters step, how
 * displacement limits set on the construction come back after the steps, and the 5 mm cap checkbox
 * of a beam.
 */
using System.Linq;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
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
                // The dialog is read right after the click at 260, so that click must keep
                // messages running until the dialog closes. The timer therefore polls every 100 ms
                // for a visible WindLoadForm and clicks its save button.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    dialog = Application.OpenForms.OfType<WindLoadForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    // The timer is stopped before the click so that save is pressed only once.
                    timer.Stop();
                    ((Button)dialog.Controls.Find("btnSave", true).Single()).PerformClick();
                };
                timer.Start();
                // The parameters step is expected to have exactly one direct Button, the one that
                // opens the wind load dialog; Single fails otherwise.
                wizard.GetActiveControl().Controls.OfType<Button>().Single().PerformClick();

                Assert.True(dialog.NewResults);
                // NaN is how the dialog reports that the zone gave no snow factor.
                Assert.True(double.IsNaN(dialog.SnowFactorBasedOnZone));
            });
        }

        [Fact]
        public void ASlopedFacadeWithACombinedRoofLimitKeepsItsFacadeMemberLimits()
        {
            ZeroSizesWizardTests.InWizard(ShapeType.SloppedFacade, shape =>
            {
                SloppedFacadeModel facade = (SloppedFacadeModel)shape;
                facade.Length = 3000;
                facade.H1 = 900;
                facade.H2 = 2500;
                facade.B = 1200;
            }, (construction, wizard) =>
            {
                // One limit for the whole roof, and the facade's limits per member.
                StaticLimitChannelDisplacement limits = new StaticLimitChannelDisplacement();
                // Add takes the absolute limit and then the ratio; the FacadeTranVertical entry
                // below is read back as 0.3 absolute and 500 relative.
                limits.Add(LimitChannelDisplacementType.RoofVertical, 0.0, 300);
                limits.Add(LimitChannelDisplacementType.MullionVertical, 0.0, 150);
                limits.Add(LimitChannelDisplacementType.FacadeTranHorizontal, 0.0, 150);
                limits.Add(LimitChannelDisplacementType.FacadeTranVertical, 0.3, 500);
                construction.LimitChannelDisplacements = limits;

                // The first step leads to the parameters and the second to the validation; the
                // limits are saved on the way.
                Assert.True(wizard.NextStep());
                Assert.True(wizard.NextStep());

                StaticLimitChannelDisplacement saved = construction.LimitChannelDisplacements;
                // RaftVertical and RoofTranVertical were never added, yet both come back as 300
                // from the single RoofVertical limit.
                Assert.Equal(300, saved.GetRelLimit(LimitChannelDisplacementType.RaftVertical));
                Assert.Equal(300, saved.GetRelLimit(LimitChannelDisplacementType.RoofTranVertical));
                Assert.Equal(150, saved.GetRelLimit(LimitChannelDisplacementType.MullionVertical));
                Assert.Equal(500, saved.GetRelLimit(LimitChannelDisplacementType.FacadeTranVertical));
                Assert.Equal(0.3, saved.GetAbsLimit(LimitChannelDisplacementType.FacadeTranVertical), 6);
            });
        }

        [Fact]
        public void TheFiveMillimetreCapOfABeamGoesWhenItsRatioIsNoLonger300()
        {
            ZeroSizesWizardTests.InWizard(ShapeType.Beam, shape => ((BeamModel)shape).Length = 3000, (construction, wizard) =>
            {
                Assert.True(wizard.NextStep());
                System.Windows.Forms.Control parameters = wizard.GetActiveControl();
                ((CheckBox)parameters.Controls.Find("cbEnableLimits", true).Single()).Checked = true;
                CheckBox cap = (CheckBox)parameters.Controls.Find("cbxVert5", true).Single();
                cap.Checked = true;

                // 1/200 offers no 5 mm cap.
                ((ComboBox)parameters.Controls.Find("cbVertical", true).Single()).SelectedValue = 200;
                Assert.False(cap.Enabled);
                Assert.True(wizard.NextStep());

                StaticLimitChannelDisplacement saved = construction.LimitChannelDisplacements;
                Assert.Equal(200, saved.GetRelLimit(LimitChannelDisplacementType.BeamVertical));
                // The cap was checked before the ratio changed, yet no absolute limit is saved
                // once the ratio is 200.
                Assert.Equal(0.0, saved.GetAbsLimit(LimitChannelDisplacementType.BeamVertical));
            });
        }
    }
}
