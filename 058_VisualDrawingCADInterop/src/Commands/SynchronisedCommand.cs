/*
 * Base for commands bound to a DXF synchronizer: the constructor rejects a null synchronizer, and
 * first execution checks that its model and drawing database exist before derived work runs.
 */
using System;
using Welnevan.Commands;

namespace VisualDrawing.CADInterop.Commands
{
	public abstract class SynchronisedCommand : Command
	{
		public DxfSynchronizer Synchronizer { get; }

		protected SynchronisedCommand(DxfSynchronizer synchronizer)
		{
			if (synchronizer == null)
				throw new ArgumentNullException(nameof(synchronizer), "Can't perform command without a valid DXF synchronizer.");
			Synchronizer = synchronizer;
		}

		protected override bool FirstExecuteCore()
		{
			if (Synchronizer.Model == null)
				throw new NullReferenceException("Can't perform command without a valid DXF model.");
			if (Synchronizer.DrawingDatabase == null)
				throw new NullReferenceException("Can't perform command without a valid visual drawing database.");
		    // Returns true only after both checks pass; a missing model or database throws instead
		    // of returning false.
		    return true;
		}
    }
}
