/*
 * Leaves the "from" phase. Before the phase's leaving hooks run, a batch built at construction
 * suspends each of the phase's sub-phase groups. The first execution runs OnLeaving and OnLeft
 * around EndCommandProcessing on the local context. A redo runs the same hooks with RedoCommands
 * in that slot. Undo reverses the suspension and re-enters the phase, with UndoCommands between
 * OnEntering and OnEntered.
 */
using System.Linq;
using Welnevan.Commands;
namespace Welnevan.AppFwExt.Workflow.Subcommands
{
	internal class LeavePhaseSubcommand : PhaseSubcommandBase
	{
		private BatchCommand mSubphaseSuspendingBatch = new BatchCommand(false);

		public LeavePhaseSubcommand(Phase pFrom, Phase pTo, GlobalTransitionContext pGlobalContext, bool pInternalTransition) : base(pFrom, pTo, pGlobalContext, pInternalTransition)
		{
			InitSubPGSuspendCommands();
		}

		public LeavePhaseSubcommand(Phase pFrom, Phase pTo, LocalTransitionContext pParentContext) : base(pFrom, pTo, pParentContext)
		{
			InitSubPGSuspendCommands();
		}

		private void InitSubPGSuspendCommands()
		{
			// The batch is filled once at construction, so sub-phase groups added to mFrom later
			// are not suspended.
			foreach (PhaseGroup item in mFrom.SubPhaseGroups)
			{
				SuspendPhaseGroupCommand suspendPhaseGroupCommand = new SuspendPhaseGroupCommand(item, mContext);
				mSubphaseSuspendingBatch.Commands.Add(suspendPhaseGroupCommand);
			}
		}

		protected override bool FirstExecuteCore()
		{
			mSubphaseSuspendingBatch.Execute();

			// The "from" phase is actually left
			LOG.Info("{0}.OnLeaving() ...", mFrom);
			mFrom.OnLeaving(mContext);

			mContext.EndCommandProcessing();

			LOG.Info("{0}.OnLeft() ...", mFrom);
			mFrom.OnLeft(mContext);

			mFrom.InvokeLeftEvent(mContext);

			return true;
		}

		protected override void UnexecuteCore()
		{
			// Suspension is reversed first, before the phase is entered again.
			mSubphaseSuspendingBatch.Unexecute();

			// Entering again, redoing on/off commands
			mContext.InitUndoing();

			LOG.Info("{0}.OnEntering() ...", mFrom);
			mFrom.OnEntering(mContext);

			mContext.UndoCommands();

			LOG.Info("{0}.OnEntered() ...", mFrom);
			mFrom.OnEntered(mContext);
			mFrom.InvokeEnteredEvent(mContext);
		}

		protected override bool ExecuteCore()
		{
			mSubphaseSuspendingBatch.Execute();

			// Init redoing
			// for phase on/off commands to be flattened into the command queue
			mContext.InitRedoing(); 

			// The "from" phase is actually left
			mFrom.OnLeaving(mContext);

			mContext.RedoCommands();

			mFrom.OnLeft(mContext);

			mFrom.InvokeLeftEvent(mContext);

			return true;
		}
	}
}
