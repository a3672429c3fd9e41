using System.Linq;

using Welnevan.AppFwExt.Workflow.Subcommands;

using Welnevan.Commands;
using Welnevan.DebugUtils;

namespace Welnevan.AppFwExt.Workflow
{
    /// <summary>
    /// Enters the group's current phase, passing its goback phase, and marks the group running.
    /// Undo leaves the phase and suspends the group.
    /// </summary>
    public class StartPhaseGroupCommand : Command
    {
        private PhaseGroup mPhaseGroup;

        private EnterPhaseSubcommand mEnterSubcommand;

        /// <summary>
        /// LocalTransitionContext is throw-away, it is only used to
        /// pass the transition name so that end user code can distinguish
        /// between start, stop and switch, later we will guarantee that
        /// more information will be available.
        /// GlobalTransitionContext is not used here because phase group
        /// start is executed from main application (the application is
        /// already completely initialized e.g. there is no problem to
        /// execute queue after command), so this command is capable
        /// of executing queued commands by itself.
        /// </summary>
        internal StartPhaseGroupCommand(PhaseGroup pPhaseGroup, LocalTransitionContext pParentContext)
        {
            Init(pPhaseGroup);
            mEnterSubcommand = new EnterPhaseSubcommand(pPhaseGroup.CurrentPhase, pPhaseGroup.GobackPhase, pParentContext);
        }

        /// <summary>
        /// Constructor will be called from StartPhaseGroup function,
        /// since the application is fully initialized after it returns (application can call it
        /// in responce to some button click), GlobalTransitionContext with queue processing step will be used
        /// (this step can modify phase group (e.g. stop it) right after it is started, we want to handle such case
        /// properly).
        /// </summary>
        internal StartPhaseGroupCommand(PhaseGroup pPhaseGroup, bool pExecutingInCommand)
        {
            Init(pPhaseGroup);
            GlobalTransitionContext lParentContext = GlobalTransitionContext.CreateForPhaseGroupStart(pPhaseGroup, pExecutingInCommand);
            mEnterSubcommand = new EnterPhaseSubcommand(pPhaseGroup.CurrentPhase, pPhaseGroup.GobackPhase, lParentContext, false);
        }

        private void Init(PhaseGroup pPhaseGroup)
        {
            // A group that is already running must not be passed in when the command is built.
            Expect.ShouldBeTrue(pPhaseGroup.State != PhaseGroupState.Running, "");
            mPhaseGroup = pPhaseGroup;
        }

        /// <summary>
        /// Builds its own global transition context as if not already executing inside another
        /// command.
        /// </summary>
        public StartPhaseGroupCommand(PhaseGroup pPhaseGroup)
            : this(pPhaseGroup, false)
        {
        }

        protected override bool ExecuteCore()
        {
            // The state is checked again because the group may have been started after this
            // command was built. When it is already running, nothing is entered and execution
            // still returns true.
            if (mPhaseGroup.State != PhaseGroupState.Running)
            {
                // The phase is entered before StartImpl, so the group is not yet Running while the
                // enter subcommand runs.
                mEnterSubcommand.Execute();
                mPhaseGroup.StartImpl();
            }
            return true;
        }

        protected override void UnexecuteCore()
        {
            // Undo is skipped when a later command has already suspended the group, so the phase
            // is not left a second time.
            if (mPhaseGroup.State != PhaseGroupState.Suspended)
            {
                mEnterSubcommand.Unexecute();
                mPhaseGroup.SuspendImpl();
            }
        }
    }

    /// <summary>
    /// Leaves the active phase for Phase.Idle and suspends the group. Undo re-enters the phase and
    /// starts the group again.
    /// </summary>
    public class SuspendPhaseGroupCommand : Command
    {
        private PhaseGroup mPhaseGroup;

        private LeavePhaseSubcommand mLeaveSubcommand;

        internal SuspendPhaseGroupCommand(PhaseGroup pPhaseGroup, LocalTransitionContext pParentContext)
        {
            mPhaseGroup = pPhaseGroup;
            //Create leave phase (to idle) subcommand, use current phase as from phase if phase group is running
            //and go back phase otherwise.
            Phase lPhase = (pPhaseGroup.State == PhaseGroupState.Running) ? pPhaseGroup.CurrentPhase : pPhaseGroup.GobackPhase;
            mLeaveSubcommand = new LeavePhaseSubcommand(lPhase, Phase.Idle, pParentContext);
        }

        internal SuspendPhaseGroupCommand(PhaseGroup pPhaseGroup, bool pExecutingInCommand)
        {
            mPhaseGroup = pPhaseGroup;
            GlobalTransitionContext lParentContext = GlobalTransitionContext.CreateForPhaseGroupStart(pPhaseGroup, pExecutingInCommand);
            mLeaveSubcommand = new LeavePhaseSubcommand(pPhaseGroup.CurrentPhase, Phase.Idle, lParentContext, false);
        }

        public SuspendPhaseGroupCommand(PhaseGroup pPhaseGroup)
            : this(pPhaseGroup, false)
        {
        }

        protected override bool ExecuteCore()
        {
            // Suspending a group that is not running changes nothing, but execution still returns
            // true.
            if (mPhaseGroup.State == PhaseGroupState.Running)
            {
                mLeaveSubcommand.Execute();
                mPhaseGroup.SuspendImpl();
            }
            return true;
        }

        protected override void UnexecuteCore()
        {
            //Unexecution of this command may follow after execution of other commands, hence we use Suspended state check here.
            if (mPhaseGroup.State == PhaseGroupState.Suspended)
            {
                mLeaveSubcommand.Unexecute();
                mPhaseGroup.StartImpl();
            }
        }
    }
}
