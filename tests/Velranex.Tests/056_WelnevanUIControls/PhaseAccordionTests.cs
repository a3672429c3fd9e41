/*
 * Checks how PhaseAccordion binds to a PhaseGroup. It makes one PhaseAccordionButton per phase,
 * with text matching the phase class names here, hands each phase to the panel at the same index
 * and shows only the current phase's panel. A button click transits the group through the
 * accordion's CommandStack, so undoing that stack transits back. Once a second group is bound,
 * transits of the first group no longer move the selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Commands;
using Welnevan.UIControls;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class PhaseAccordionTests
    {
        /// <summary>
        /// Empty subclasses give the phases distinct type names, and the button text assertion
        /// below relies on them.
        /// </summary>
        private class Design : Phase { }
        private class Render : Phase { }
        private class Facade : PhaseGroup { }

        [Fact]
        public void TheAccordionShowsThePhasesAndAClickTransitsToTheClickedOne()
        {
            var group = new Facade();
            var design = new Design();
            var render = new Render();
            group.AddPhase(design);
            group.AddPhase(render);
            // The group is started before it is bound, and the test expects the first phase
            // already selected right after binding.
            group.Start();
            var panels = new List<PhasePanel> { new PhasePanel(), new PhasePanel() };

            using (var form = new Form())
            using (var accordion = new PhaseAccordion { Dock = DockStyle.Fill, CommandStack = new CommandStack() })
            {
                form.Controls.Add(accordion);
                form.Show();
                // Panels are set before the group, and the assertions below expect phase i on
                // panel i.
                accordion.Panels = panels;
                accordion.PhaseGroup = group;

                var buttons = accordion.Controls.OfType<PhaseAccordionButton>().ToList();
                Assert.Equal(new[] { "Design", "Render" }, buttons.Select(b => b.Text));
                Assert.Same(design, panels[0].Phase);
                Assert.True(buttons[0].Selected);
                Assert.True(panels[0].Visible);
                Assert.False(panels[1].Visible);

                // PerformClick raises the click as a user press would. The transit it starts must
                // land on the accordion's CommandStack for the Undo below to find it.
                buttons[1].PerformClick();
                Assert.Same(render, group.CurrentPhase);
                Assert.True(buttons[1].Selected);
                Assert.True(panels[1].Visible);
                Assert.False(panels[0].Visible);

                // Undo on that same stack reverts the transit, and the selected button follows the
                // group back to the first phase.
                accordion.CommandStack.Undo();
                Assert.Same(design, group.CurrentPhase);
                Assert.True(buttons[0].Selected);
            }
        }

        [Fact]
        public void ASecondGroupTakesOverAndTheFirstGroupsTransitsNoLongerMoveTheSelection()
        {
            var first = new Facade();
            var firstRender = new Render();
            first.AddPhase(new Design());
            first.AddPhase(firstRender);
            first.Start();
            var second = new Facade();
            second.AddPhase(new Design());
            second.AddPhase(new Render());
            second.Start();

            using (var form = new Form())
            using (var accordion = new PhaseAccordion { Dock = DockStyle.Fill, CommandStack = new CommandStack() })
            {
                form.Controls.Add(accordion);
                form.Show();
                accordion.Panels = new List<PhasePanel> { new PhasePanel(), new PhasePanel() };
                accordion.PhaseGroup = first;
                // Rebinding replaces the first group, and the two buttons now stand for the second
                // group's phases.
                accordion.PhaseGroup = second;

                // This transits the first group on a separate stack. If the accordion still
                // listened to that group, button 1 would become selected.
                new CommandStack().Execute(new SequentialTransitCommand(firstRender));

                var buttons = accordion.Controls.OfType<PhaseAccordionButton>().ToList();
                Assert.True(buttons[0].Selected);
                Assert.False(buttons[1].Selected);
            }
        }
    }
}
