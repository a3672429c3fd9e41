/*
 * Inserts a bay of a given size at a net component handle, with the outline locked. It computes
 * the new bay bounds and draws short segments across the bay at each crossing node. It adds full
 * lines at both bounds. Deletion of the segments on the old handle is queued before the new lines
 * are added, and both commands cover all command groups.
 */
namespace Welnevan.GridManager.Commands {
    using System.Collections.Generic;
    using GridObjects;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;

    public class GInsertBayLockedCommand : GridPolygonGroupCommand {
        public GInsertBayLockedCommand(GridPolygonGroup gpGroup, Orientation pOrientation, double pPosition, BayExtensionMode pBayExtensionMode,
                                       double pBaySize) :
            base(gpGroup, true) {
            NetComponentHandle lNCHandle = _gpGroup.GetHandle(pOrientation, pPosition);
            var lAllContourCuttingLines = new List<LineBase2>();
            double lStartPos;
            double lEndPos;

            // For position 20 and size 6, Minus gives 14 to 20, Plus gives 20 to 26, and any other
            // mode gives 17 to 23.
            if (pBayExtensionMode == BayExtensionMode.Minus) {
                lStartPos = pPosition - pBaySize;
                lEndPos = pPosition;
            }
            else if (pBayExtensionMode == BayExtensionMode.Plus) {
                lStartPos = pPosition;
                lEndPos = pPosition + pBaySize;
            }
            else {
                lStartPos = pPosition - pBaySize * 0.5;
                lEndPos = pPosition + pBaySize * 0.5;
            }



            foreach (NetComponent lNc in lNCHandle.AttachedNetComponents) {
                foreach (NetNode lNetNode in lNc.NetNodes) {
                    // Only nodes where a perpendicular straight segment meets the component get a
                    // bridge, so crossing lines stay joined across the new bay.
                    if (lNetNode.HasStraightSegmentWithOrientation(BaseMath.OppositeOrientation(pOrientation))) {
                        Vect2 lNodeStart;
                        Vect2 lNodeEnd;

                        // For a horizontal handle, the bridge keeps the node's x and spans y from
                        // the bay start to its end; a vertical handle swaps the axes.
                        if (pOrientation == Orientation.Horizontal) {
                            lNodeStart = new Vect2(lNetNode.Position.x, lStartPos);
                            lNodeEnd = new Vect2(lNetNode.Position.x, lEndPos);
                        }
                        else {
                            lNodeStart = new Vect2(lStartPos, lNetNode.Position.y);
                            lNodeEnd = new Vect2(lEndPos, lNetNode.Position.y);
                        }

                        lAllContourCuttingLines.Add(new LineSegment2(lNodeStart, lNodeEnd));
                    }
                }
            }

            // Unbounded lines at both bounds become the new bay's edges.
            lAllContourCuttingLines.Add(new Line2(pOrientation, lStartPos));
            lAllContourCuttingLines.Add(new Line2(pOrientation, lEndPos));

            GDeleteSegmentsForNCHCommand lDeleteSegmentsForNCHCommand =
                new GDeleteSegmentsForNCHCommand(_gpGroup, pOrientation, pPosition, -1);
            GAddStraightSegmentGroupCommand lAddStraightSegmentGroupCommand =
                new GAddStraightSegmentGroupCommand(_gpGroup, -1, lAllContourCuttingLines);

            // Deletion is queued first so the old segments are gone before the new lines are
            // added.
            Commands.Add(lDeleteSegmentsForNCHCommand);
            Commands.Add(lAddStraightSegmentGroupCommand);

        }
    }
}
