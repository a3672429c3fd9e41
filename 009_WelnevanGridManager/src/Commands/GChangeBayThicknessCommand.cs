/*
 * Changes the thickness of a bay, the span between two net component handles, by moving one or
 * both of its bounding handles. BayChangeData uses the bay's place in the handle list to decide
 * which directions it may grow in, and FilterWith turns a requested extension mode into one of
 * those directions. Without chaining, the command queues wrappers that move handles by computed
 * offsets. With any chaining mode it hands the work to ChangeBayThicknessSubcommand. Proxy keeps
 * the arguments so the command can be built later against a given group.
 */
namespace Welnevan.GridManager.Commands
{
	using System;
	using System.Linq;
	using Welnevan.Commands;
	using Welnevan.Math;
	using Welnevan.Math.Geometry;
	using Descriptors;

	public class BayChangeData
	{
		public Orientation BayOrientation { get; }

		public Orientation NchOrientation => BaseMath.OppositeOrientation(BayOrientation);

		public double Start { get; private set; }

		public double End { get; private set; }

		public BayExtensionModeFilter Filter { get; private set; }

		public BayExtensionMode DefaultExtensionMode { get; private set; }

		public BayChangeData(GridPolygonGroup gpg, double start, double end, Orientation orientation)
		{
			Start = start;
			End = end;
			BayOrientation = orientation;

			// The bay is bounded by handles of the opposite orientation; First and Last throw if
			// this collection is empty.
			var nchEnum = gpg.GetHandleCollectionByOrientation(NchOrientation);
			var apx = gpg.Apx;

			Filter = BayExtensionModeFilter.Both;
			DefaultExtensionMode = BayExtensionMode.Plus;

			// A bay that starts at the first handle can only grow toward Plus. This check wins
			// when the bay also ends at the last handle.
			if (apx.Equals(nchEnum.First().Position, start))
			{
				Filter = BayExtensionModeFilter.Plus;
				return;
			}

			// A bay that ends at the last handle can only grow toward Minus, which also becomes
			// its default mode.
			if (apx.Equals(nchEnum.Last().Position, end))
			{
				Filter = BayExtensionModeFilter.Minus;
				DefaultExtensionMode = BayExtensionMode.Minus;
			}
		}
	}

	public static class BayExtensionUtils
	{
		/// <summary>
		/// Replaces a mode whose direction the filter forbids. For example, Center with a Plus-only
		/// filter passes the first test and is turned into Plus by the second. With a Minus-only
		/// filter it becomes Minus. A mode the filter allows comes back unchanged.
		/// </summary>
		public static BayExtensionMode FilterWith(this BayExtensionMode mode, BayExtensionModeFilter filter)
		{
			if (mode != BayExtensionMode.Minus && !filter.HasFlag(BayExtensionModeFilter.Plus))
				mode = BayExtensionMode.Minus;
			if (mode != BayExtensionMode.Plus && !filter.HasFlag(BayExtensionModeFilter.Minus))
				mode = BayExtensionMode.Plus;
			return mode;
		}
	}

	public class GChangeBayThicknessCommand : GridPolygonGroupCommand
	{
		public IRootTemplateProxy RootTemplateProxy { get; }

		public class Proxy
		{
			public Proxy(Orientation ncOrientation, double startNcPos, double endNcPos, double newThickness, BayExtensionMode extensionMode, ChainingMode chainingMode, IRootTemplateProxy rootTemplateProxy = null)
			{
				NcOrientation = ncOrientation;
				StartNcPos = startNcPos;
				EndNcPos = endNcPos;
				NewThickness = newThickness;
				ExtensionMode = extensionMode;
				ChainingMode = chainingMode;
				RootTemplateProxy = rootTemplateProxy;
			}

			public Orientation NcOrientation { get; }

			/// <summary>
			/// Start and end stay settable so the bay bounds can be adjusted before CreateCommand
			/// runs.
			/// </summary>
			public double StartNcPos { get; set; }

			public double EndNcPos { get; set; }

			public double NewThickness { get; }

			public BayExtensionMode ExtensionMode { get; }

			public ChainingMode ChainingMode { get; }

			public IRootTemplateProxy RootTemplateProxy { get; }

			public Command CreateCommand(GridPolygonGroup gpGroup)
			{
				return new GChangeBayThicknessCommand(gpGroup, NcOrientation, StartNcPos, EndNcPos, NewThickness, ExtensionMode, ChainingMode, RootTemplateProxy);
			}
			/// <summary>
			/// Takes the bounds before the orientation and leaves RootTemplateProxy null.
			/// </summary>
			public static Proxy CreateChangeCommandProxy(double startPos, double endPos, Orientation orientation,
				double newThickness, BayExtensionMode extensionMode, ChainingMode chainingMode)
			{
				return new Proxy(orientation, startPos, endPos, newThickness, extensionMode, chainingMode);
			}
		}

		/// <summary>
		/// Builds the move command only on first execution, so its descriptor reads the group as it
		/// stands at that moment. The same command is reused on later executions.
		/// </summary>
		private class MoveNetComponentCommandWrapper : Command
		{
			private GMoveNetComponentCommand _command;
			private readonly GridPolygonGroup _gpGroup;
			private readonly Orientation _orientation;
			private readonly double _position;
			private readonly double _offset;

			public MoveNetComponentCommandWrapper(GridPolygonGroup pGpGroup, Orientation pOrientation, double pPosition,
												  double pOffset)
			{
				_gpGroup = pGpGroup;
				_orientation = pOrientation;
				_position = pPosition;
				_offset = pOffset;
			}

			public override Result Execute()
			{
				if (_command == null)
				{
					GNcMovementDescriptor lDescriptor = new GNcMovementDescriptor(_gpGroup, -1, _orientation, _position, _offset, true);

					_command = new GMoveNetComponentCommand(lDescriptor);
				}

				_command.Execute();

				return Success();
			}

			/// <summary>
			/// Relies on Execute having run first, because _command is only created there.
			/// </summary>
			public override void Unexecute()
			{
				base.Unexecute();
				_command.Unexecute();
			}
		}

		public GChangeBayThicknessCommand(GridPolygonGroup gpGroup, Orientation ncOrientation, double bayStart, double bayEnd, double newThickness, BayExtensionMode extensionMode, bool lockOutline, IRootTemplateProxy rootTemplateProxy = null)
			: this(gpGroup, ncOrientation, bayStart, bayEnd, newThickness, extensionMode, lockOutline ? ChainingMode.NoChain : ChainingMode.LockOutlineOnlyOne, rootTemplateProxy)
		{
		}

		/// <summary>
		/// The base flag is set only for LockOutlineOnlyOne. NoChain moves handles directly, and
		/// every other chaining mode goes to the subcommand.
		/// </summary>
		public GChangeBayThicknessCommand(GridPolygonGroup gpGroup, Orientation ncOrientation, double bayStart, double bayEnd, double newThickness,
			BayExtensionMode extensionMode, ChainingMode chainingMode, IRootTemplateProxy rootTemplateProxy = null)
			: base(gpGroup, chainingMode == ChainingMode.LockOutlineOnlyOne)
		{
			RootTemplateProxy = rootTemplateProxy;

			if (chainingMode == ChainingMode.NoChain)
			{
				// Each offset keeps one side of the bay fixed. For a bay from 0 to 10 with new
				// thickness 6, Minus moves the start handle by 10-6-0 = 4, giving 4 to 10. Plus
				// moves the end handle by 0+6-10 = -4, giving 0 to 6. Center moves them by +2 and
				// -2, giving 2 to 8. Any other mode queues nothing.
				switch (extensionMode)
				{
					case BayExtensionMode.Minus:
						AddMoveNCCommand(ncOrientation, bayStart, bayEnd - newThickness - bayStart);
						break;
					case BayExtensionMode.Plus:
						AddMoveNCCommand(ncOrientation, bayEnd, bayStart + newThickness - bayEnd);
						break;
					case BayExtensionMode.Center:
						AddMoveNCCommand(ncOrientation, bayStart, (bayEnd - newThickness - bayStart) * (0.5));
						AddMoveNCCommand(ncOrientation, bayEnd, (bayStart + newThickness - bayEnd) * 0.5);
						break;
				}
				return;
			}

			// Only LockOutlineShiftOtherDivisions asks the subcommand to shift other divisions.
			var shiftOtherDivisions = chainingMode == ChainingMode.LockOutlineShiftOtherDivisions;
			var changeBayThicknessSubcommand = new ChangeBayThicknessSubcommand(gpGroup, ncOrientation, bayStart, bayEnd, newThickness, extensionMode, shiftOtherDivisions, RootTemplateProxy);

			Commands.Add(changeBayThicknessSubcommand);
		}

		/// <summary>
		/// Uses the group held by the base class.
		/// </summary>
		private void AddMoveNCCommand(Orientation ncOrientation, double position, double offset)
		{
			MoveNetComponentCommandWrapper commandWrapper = new MoveNetComponentCommandWrapper(_gpGroup, ncOrientation, position, offset);

			Commands.Add(commandWrapper);
		}
	}
}
