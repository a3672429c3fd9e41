/*
 * Writes edited grid polygon groups back into their wireframe as one command. The model and group
 * come from the first element. The command first undoes each group's hidden transform and, unless
 * preservation is None, opens a resource snapshot. Inside one wireframe operation it adds every
 * group's segments, then detects intersections and merges collinear edges, then adds regions. It
 * then closes the operation and the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.Wireframe;

using Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation;

using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
	public class ApplyGridManagerChangesToWireframeCommand : DynamicBatchCommand
	{
		private readonly CPEditingGridPolygonGroup[] _gridPolygonGroups;
		private readonly WireframeModel _wireframeModel;
		private readonly WireframeGroup _wireframeGroup;

		private WireframeGroupResourceSnapshot _snapshot;

		public ResourcePreservationMode ResourcePreservationMode { get; set; }

		public ApplyGridManagerChangesToWireframeCommand( params CPEditingGridPolygonGroup[] gridPolygonGroups )
			: this( (IEnumerable<CPEditingGridPolygonGroup>)gridPolygonGroups )
		{
		}

		public ApplyGridManagerChangesToWireframeCommand( IEnumerable<CPEditingGridPolygonGroup> gridPolygonGroups )
		{
			// An empty input throws here because the model and group below are read from the first
			// element; later elements never supply them.
			if ( !gridPolygonGroups.Any() )
			{
				throw new Exception( $"ApplyGridManagerChangesToWireframeCommand: Empty GridPolygonGroup enumeration!" );
			}

			_gridPolygonGroups = gridPolygonGroups.ToArray();

			_wireframeModel = gridPolygonGroups.First().WireframeModel;
			_wireframeGroup = gridPolygonGroups.First().WireframeGroup;
		}

		protected override bool FirstExecuteCore()
		{
			foreach ( var gpGroup in _gridPolygonGroups )
			{
				// Restore the gridpolygon hidden transform before adding segments
				new TransformGridPolygonGroupCommand( gpGroup, gpGroup.HiddenTransform.Inverse ).Execute();
			}

			if ( ResourcePreservationMode != ResourcePreservationMode.None )
			{
				CPEditingGridPolygonGroup gpGroup = null;
				// Global passes the first group to the snapshot, while any other mode except None
				// passes null.
				if ( ResourcePreservationMode == ResourcePreservationMode.Global )
				{
					gpGroup = _gridPolygonGroups.First();
				}

				_snapshot = new WireframeGroupResourceSnapshot( _wireframeGroup,
					CoveringPlaneIdentificationMode.ByReference, gpGroup );
				_snapshot.BeginFirstExecOn( this );
			}

			// The processor is pushed before BeginOperation and popped after EndOperation, so this
			// command is the processor for the whole wireframe edit.
			_wireframeModel.PushCommandProcessor( this );
			_wireframeModel.BeginOperation( _wireframeGroup );

			foreach ( var gpGroup in _gridPolygonGroups )
			{
				gpGroup.AddSegmentsToWireframeAndRemoveExistingFaces();
			}

			// Segments from every group are in place before intersection detection and edge
			// merging, and regions are added only afterwards onto the merged edge set.
			_wireframeModel.DetectEdgeIntersections();
			_wireframeModel.MergeEdgesInCommonLine();

			foreach ( var gpGroup in _gridPolygonGroups )
			{
				gpGroup.AddRegionsToWireframe();
			}

			_wireframeModel.EndOperation( EndOperationTasks.DEFAULT | EndOperationTasks.ReportExceptions | EndOperationTasks.PerformPostOperationCleanup );

			_wireframeModel.PopCommandProcessor();

			if ( ResourcePreservationMode != ResourcePreservationMode.None )
			{
				_snapshot.EndFirstExecOn( this );
			}

			return true;
		}
	}
}
