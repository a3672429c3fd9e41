/*
 * Base classes for commands that wrap a drawing command while editing the DXF side through a
 * CommandInvoker; the generic form holds the wrapped command, which must not be null.
 */
using Welnevan.Commands;
using VisualDrawing.Commands;
using WW.Actions;
using WW.Cad.Drawing;
using WW.Cad.Model;

namespace VisualDrawing.CADInterop.Commands
{
	public abstract class SynchronisedCommandWrapper : SynchronisedCommand
	{
		public CommandInvoker Invoker;

		protected SynchronisedCommandWrapper(DxfSynchronizer synchronizer)
			:base(synchronizer)
		{
			
		}

		protected override bool FirstExecuteCore()
		{
			base.FirstExecuteCore();

			// An invoker set by the creator is kept; one is made only if none was given before
			// first execution.
			if (Invoker == null)
			{
				Invoker = new CommandInvoker();
			}

			return true;
		}
	}
	public abstract class SynchronisedCommandWrapper<TOriginalCommand> : SynchronisedCommandWrapper where TOriginalCommand : VisualDrawingCommand
	{
		public TOriginalCommand OriginalCommand
		{
			get; 
			protected set;
		}

		protected SynchronisedCommandWrapper(DxfSynchronizer synchronizer, TOriginalCommand command): base(synchronizer)
		{
			if(command == null)
				throw new System.ArgumentNullException("command", "Can't perform command without a valid base visual drawing command.");
			OriginalCommand = command;
		}
	}
}
