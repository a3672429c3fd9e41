/*
 * Commands that delete the straight segments running along net components. One command takes the
 * components selected in each polygon, the other the components attached to a single handle. Each
 * queues one DeleteStraightSegmentGroupAction per polygon or per component. A negative command
 * group includes every group.
 */
namespace Welnevan.GridManager.Commands {
    using System;
    using System.Collections.Generic;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using Descriptors;
    using GridObjects;

    #region GDeleteSegmentsOnSelectedNetComponents

    [Obsolete("StraightSegments are selected by selecting NetComponent-s, so this command is not needed anymore")]
    public class GDeleteSegmentsOnSelectedNetComponentsCommand : GridPolygonGroupCommand {
        public GDeleteSegmentsOnSelectedNetComponentsCommand(GridPolygonGroup gpGroup, int pCmdGroup) :
            base(gpGroup, true) {
            foreach (GridPolygon lGridPolygon in gpGroup) {
                List<StraightSegment> lSelectedSegments = new List<StraightSegment>();

                // Polygons outside the requested group still get an action, but with an empty
                // list.
                if (pCmdGroup < 0 || pCmdGroup == gpGroup.CommandGroupOf(lGridPolygon)) {
                    foreach (NetComponent lNetComponent in lGridPolygon.AllNetComponents) {
                        if (lNetComponent.IsSelected) {
                            lSelectedSegments.AddRange(lNetComponent.ParallelStraightSegments);
                        }
                    }
                }
                Commands.Add(new DeleteStraightSegmentGroupAction(lGridPolygon, false, true, lSelectedSegments));
            }
        }
    }

    #endregion

    #region GDeleteSegmentsForNCH

    public class GDeleteSegmentsForNCHCommand : GridPolygonGroupCommand {
        public GDeleteSegmentsForNCHCommand(GridPolygonGroup gpGroup, Orientation pOrientation, double pPosition, int pCmdGroup) :
            base(gpGroup, true) {
            // The handle is looked up in the group by orientation and position.
            NetComponentHandle lNCHandle = _gpGroup.GetHandle(pOrientation, pPosition);
            List<StraightSegment> lSelectedSegments = new List<StraightSegment>();

            foreach (NetComponent lNC in lNCHandle.AttachedNetComponents) {
                // Components of other groups still get an action, but with no segments. The list
                // is cleared after each component.
                if (pCmdGroup == lNC.OwnerPolygon.CommandGroupId || pCmdGroup < 0) {
                    lSelectedSegments.AddRange(lNC.ParallelStraightSegments);
                }

                Commands.Add(new DeleteStraightSegmentGroupAction(lNC.OwnerPolygon, false, true, lSelectedSegments));
                lSelectedSegments.Clear();
            }
        }
    }

    #endregion
}
