/*
 * Checks how a PhaseGroup moves between its phases. Step records each enter and leave in one
 * shared log, and the group is started with three phases. A SequentialTransitCommand runs through
 * a CommandStack and is then undone, and finally the group is suspended. The log order shows that
 * a jump from the first phase to the last passes through the middle one, and that undo walks the
 * same path back.
 */
using System.Collections.Generic;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Commands;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class WorkflowTests
    {
        /// <summary>
        /// Appends "enter" or "leave" with its name to a log that all steps share, so order across
        /// phases can be asserted.
        /// </summary>
        private class Step : Phase
        {
            private readonly string _name;
            private readonly List<string> _log;

            public Step(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            protected override void OnEntered(LocalTransitionContext tc) => _log.Add("enter " + _name);

            protected override void OnLeft(LocalTransitionContext tc) => _log.Add("leave " + _name);
        }

        private class Wizard : PhaseGroup
        {
        }

        [Fact]
        public void SequentialTransitionWalksThroughTheMiddlePhaseAndUndoes()
        {
            var log = new List<string>();
            var wizard = new Wizard();
            var a = new Step("a", log);
            var b = new Step("b", log);
            var c = new Step("c", log);
            wizard.AddPhase(a);
            wizard.AddPhase(b);
            wizard.AddPhase(c);
            var transited = new List<Phase>();
            // Fires once per transition with the final target only: the single entry c shows the
            // pass through b is not reported.
            wizard.Transited += tc => transited.Add(tc.To);

            wizard.Start();
            Assert.Equal(PhaseGroupState.Running, wizard.State);
            Assert.Same(a, wizard.CurrentPhase);
            Assert.Equal(new[] { "enter a" }, log);

            // Running the command through a CommandStack is what makes the later Undo possible.
            var stack = new CommandStack();
            log.Clear();
            Assert.Equal(Command.Result.Success, stack.Execute(new SequentialTransitCommand(c)));
            Assert.Same(c, wizard.CurrentPhase);
            Assert.Equal(new[] { "leave a", "enter b", "leave b", "enter c" }, log);
            Assert.Equal(new Phase[] { c }, transited);

            log.Clear();
            stack.Undo();
            Assert.Same(a, wizard.CurrentPhase);
            Assert.Equal(new[] { "leave c", "enter b", "leave b", "enter a" }, log);

            // After suspending, the group has no phase of its own: CurrentPhase becomes
            // Phase.Idle.
            wizard.Suspend();
            Assert.Equal(PhaseGroupState.Suspended, wizard.State);
            Assert.Same(Phase.Idle, wizard.CurrentPhase);
        }
    }
}
