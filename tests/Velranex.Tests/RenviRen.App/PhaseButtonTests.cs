/*
 * Clicks each of the accordion's five phase buttons in turn and checks that its phase becomes
 * current and its button selected. The test runs inside WithLogoBesideRunner. A timer records and
 * closes any message box, and at the end none may have appeared.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenviRen.App;
using RenviRen.Common.Controls;
using Velranex.Tests.ParametricBlocksTests;
using Velranex.Tests.VelranexPart;
using Welnevan.AppFwExt.Workflow;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class PhaseButtonTests : BlockModelTests
    {
        [Fact]
        public void AClickOnEachPhaseButtonEntersItsPhase()
        {
            ShownRenviRen.WithLogoBesideRunner(ClickEachPhaseButton);
        }

        /// <summary>
        /// The buttons are clicked in the program as it starts, with an empty structure; a message
        /// box shown on the way is recorded and closed.
        /// </summary>
        private void ClickEachPhaseButton()
        {
            var messages = new List<string>();
            using (var closer = new Timer { Interval = 100 })
            using (var shown = new ShownRenviRen())
            {
                closer.Tick += (s, e) =>
                {
                    // Message boxes are recognised by their form type's name, and
                    // StartTests.MessageText reads each one's text before the form is closed.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        messages.Add(StartTests.MessageText(box));
                        box.Close();
                    }
                };
                closer.Start();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                var buttons = shown.App.Accordion.Controls.OfType<RenviRenAccordionButton>().ToList();
                Assert.Equal(5, buttons.Count);

                // Blocks comes last, after four other phases, so its click also has to change the
                // current phase.
                foreach (var phase in new Phase[] { phases.Divisions, phases.PhotoMatch, phases.Drawing2D, phases.Documentation, phases.Blocks })
                {
                    var button = buttons.Single(b => b.Phase == phase);
                    // The button shows where the user clicks it, above the panels.
                    var center = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
                    // GetChildAtPoint at the button's centre must return the button itself, so no
                    // other control covers the spot a user would click.
                    Assert.Same(button, shown.App.Accordion.GetChildAtPoint(center));
                    button.PerformClick();

                    Assert.Same(phase, phases.CurrentPhase);
                    Assert.True(button.Selected);
                }
            }
            Assert.Empty(messages);
        }
    }
}
