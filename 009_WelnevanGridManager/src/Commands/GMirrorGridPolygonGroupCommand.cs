/*
 * Reflects a polygon group across an axis line. Handles of the axis orientation move to mirrored
 * positions, each polygon's contour is mirrored, and the group's IsMirrored flag flips before the
 * default update runs. Reflecting twice restores the original, so Unexecute repeats the same
 * operation.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    public class GMirrorGridPolygonGroupCommand : Command
    {
        private readonly Orientation mAxisOrientation;
        private readonly double mAxisPosition;
        private readonly GridPolygonGroup mGpGroup;

        public GMirrorGridPolygonGroupCommand(GridPolygonGroup pGpGroup, Orientation pAxisOrientation,
                                              double pAxisPosition)
        {
            mGpGroup = pGpGroup;
            mAxisOrientation = pAxisOrientation;
            mAxisPosition = pAxisPosition;
        }

        public override Result Execute()
        {
            Mirror();
            return Success();
        }

        public override void Unexecute()
        {
            Mirror();
            base.Unexecute();
        }

        private void Mirror()
        {
            NCHandleCollection nchCollection = mGpGroup.GetHandleCollectionByOrientation(mAxisOrientation);
            List<NetComponentHandle> handles =
                new List<NetComponentHandle>(nchCollection);
            // Handles are copied out, the collection is cleared, and each handle is added back
            // after its position changes.
            nchCollection.Clear();
            foreach (NetComponentHandle nch in handles)
            {
                nch.Position = GetDest(nch.Position);
                nchCollection.Add(nch);
            }
            Line2 axis = new Line2(mAxisOrientation, mAxisPosition);
            foreach (GridPolygon gp in mGpGroup)
            {
                gp.UpdateNetComponentCollections();
                gp.ContourPolygon.Mirror(axis);
            }
            mGpGroup.IsMirrored = !mGpGroup.IsMirrored;
            mGpGroup.ExecuteDefaultUpdate();
        }

        private double GetDest(double pNchPos)
        {
            // Reflection pos + 2·(axis − pos): axis 10 and position 4 give 16, and 16 gives back
            // 4.
            double diff = mAxisPosition - pNchPos;
            return pNchPos + 2 * diff;
        }
    }
}
