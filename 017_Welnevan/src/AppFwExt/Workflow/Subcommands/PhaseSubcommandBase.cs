/*
 * Shared state for phase transition subcommands: the from and to phases plus a
 * LocalTransitionContext. The context is created from the global context for the first subcommand
 * of a transition, or as a child of the parent's local context otherwise.
 */
using Welnevan.Commands;
using Welnevan.Utils;
namespace Welnevan.AppFwExt.Workflow.Subcommands
{
	internal abstract class PhaseSubcommandBase : Command
	{
		protected LocalTransitionContext mContext;
		protected static ILog LOG = Log.ForClass<PhaseSubcommandBase>(true);

		protected Phase mFrom;
		protected Phase mTo;

		// First of its family
		public PhaseSubcommandBase(Phase pFrom, Phase pTo, GlobalTransitionContext pGlobalContext, bool pInternalTransition)
		{
			mFrom = pFrom;
			mTo = pTo;
			mContext = pGlobalContext.CreateLocalContext(pFrom, pTo, pInternalTransition);
		}

		public PhaseSubcommandBase(Phase pFrom, Phase pTo, LocalTransitionContext pParentContext)
		{
			mFrom = pFrom;
			mTo = pTo;
			mContext = pParentContext.CreateChildContext(pFrom, pTo);
		}
	}
}
