/*
 * Moves one net component, picked by orientation and position, by the same offset in every grid
 * polygon of a command group, and keeps a shared handle's feedback in step. The constructor gets
 * the handle from the group, may start its feedback, and runs Calculate. Calculate can then be
 * called again with new offsets. GetDrawingElements only works while the last calculation was
 * valid, and Finish ends the feedback. Calculate builds one NcMovementDescriptor per polygon,
 * clamps the offset to the range all of them accept, then has each one compute its targets.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using System.Linq;
using VisualDrawing.Elements;
using Welnevan.GridManager.ViewManagement;

namespace Welnevan.GridManager.Descriptors
{
    public class GNcMovementDescriptor : GroupCommandDescriptor
    {
        /// <summary>
        /// Mirrors the JoiningSegmentsVisible state given to each per-polygon descriptor and the
        /// handle's visibility; it starts as true.
        /// </summary>
        private bool mNetComponentsVisible = true;
        protected Orientation mOrientation;
        protected double mPosition;
        protected double mOffset;
        /// <summary>
        /// Rebuilt from scratch on every Calculate call, with one entry per polygon in the command
        /// group that has a net component at mPosition.
        /// </summary>
        protected List<NcMovementDescriptor> mDescriptors = new List<NcMovementDescriptor>();
        /// <summary>
        /// Handle shared by the whole group; its Position is the reference for clamping, and it
        /// receives the final offset as feedback.
        /// </summary>
        protected NetComponentHandle mNcHandle;


        public GNcMovementDescriptor(GridPolygonGroup pGpGroup, int pCmdGroup, Orientation pOrientation, double pPosition, double pOffset, bool feedback = true)
            : base(pGpGroup, pCmdGroup)
        {
            mOrientation = pOrientation;
            mPosition = pPosition;
            mNcHandle = GpGroup.GetHandle(mOrientation, mPosition);
            if (feedback)
            {
                mNcHandle.BeginFeedback();
            }
            // Calculate may shrink pOffset, so mOffset can end up different from the value passed
            // here.
            Calculate(pOffset);
        }

        /// <summary>
        /// Used only by Clone; it skips the handle lookup, feedback and calculation, so the caller
        /// must copy every field.
        /// </summary>
        private GNcMovementDescriptor(GridPolygonGroup pGpGroup, int pCmdGroup)
            : base(pGpGroup, pCmdGroup)
        {
        }

        #region ICommandDescriptor Members

        public GNcMovementDescriptor Clone()
        {
            // The descriptor list is a new list that holds the same NcMovementDescriptor objects,
            // and the handle is the same object, so later changes to those through either copy
            // show in both. Setting NetComponentsVisible after mNetComponentsVisible finds no
            // change, so the setter only reassigns the field.
            GNcMovementDescriptor lClone =
                new GNcMovementDescriptor(GpGroup, CommandGroup)
                {
                    IsValid = IsValid,
                    mNetComponentsVisible = mNetComponentsVisible,
                    mOffset = mOffset,
                    mOrientation = mOrientation,
                    mPosition = mPosition,
                    mDescriptors = new List<NcMovementDescriptor>(mDescriptors),
                    NetComponentsVisible = mNetComponentsVisible,
                    mNcHandle = mNcHandle
                };
            // Because the descriptors are shared, this also sets visibility on the original's
            // descriptors.
            foreach (NcMovementDescriptor ncmd in lClone.mDescriptors)
            {
                ncmd.JoiningSegmentsVisible = mNetComponentsVisible;
            }
            return lClone;
        }

        public IEnumerable<NcMovementDescriptor> Descriptors
        {
            get
            {
                return mDescriptors;
            }
        }

        public Orientation Orientation
        {
            get
            {
                return mOrientation;
            }
        }

        public double Position
        {
            get
            {
                return mPosition;
            }
        }

        public double Offset
        {
            get
            {
                return mOffset;
            }
        }

        public void Calculate(double pOffset)
        {
            mDescriptors.Clear();
            mOffset = pOffset;

            foreach (var gridPolygon in GpGroup.GetGridPolygonsInCmdGroup(CommandGroup, true))
            {
                // Polygons where the lookup at mPosition gives null are skipped, so the list can
                // be empty; the range then stays unbounded, and the result is valid with no
                // descriptors.
                NetComponent nc = gridPolygon.GetNcCollectionFor(mOrientation)[mPosition];
                if (nc != null)
                {
                    NcMovementDescriptor ncMD = new NcMovementDescriptor(gridPolygon, nc, mNetComponentsVisible);
                    mDescriptors.Add(ncMD);
                }
            }

            // The range runs from the highest Min to the lowest Max across all polygons. For
            // example, ranges [0, 10] and [5, 20] give [5, 10]. Every polygon's own range then
            // holds the clamped position below.
            double lMin = double.MinValue, lMax = double.MaxValue;
            foreach (NcMovementDescriptor lDesc in mDescriptors)
            {
                if (lDesc.Min > lMin)
                {
                    lMin = lDesc.Min;
                }
                if (lDesc.Max < lMax)
                {
                    lMax = lDesc.Max;
                }
            }

            // Clamping uses the handle's position, not each component's own. Example: handle at 4,
            // offset 10, range [5, 10] gives 14, which is above 10, so the position becomes 10 and
            // mOffset becomes 6. Offset -3 gives 1, below 5, so mOffset becomes 1.
            double xPos = mNcHandle.Position;
            double newPosition = xPos + pOffset;
            if (newPosition > lMax)
            {
                newPosition = lMax;
                mOffset = newPosition - xPos;
            }
            else if (newPosition < lMin)
            {
                newPosition = lMin;
                mOffset = newPosition - xPos;
            }

            // Each descriptor rechecks the offset against its own Min and Max, measured from its
            // component's position. The first failure stops the loop, leaves later descriptors
            // uncalculated and skips the handle feedback.
            foreach (NcMovementDescriptor lDesc in mDescriptors)
            {
                lDesc.Calculate(mOffset);
                if (!lDesc.IsValid)
                {
                    IsValid = false;
                    return;
                }
            }
            IsValid = true;
            // Feedback is updated only for a valid result, so after a rejected offset the handle
            // has last received the previous valid one.
            mNcHandle.DoFeedback(mOffset);
        }

        public bool NetComponentsVisible
        {
            get { return mNetComponentsVisible; }
            set
            {
                if (this.mNetComponentsVisible != value)
                {
                    foreach (NcMovementDescriptor desc in mDescriptors)
                    {
                        desc.JoiningSegmentsVisible = value;
                    }
                    // Uses FindOrCreateHandle instead of the stored mNcHandle, and is reached only
                    // when the value actually changes.
                    GpGroup.FindOrCreateHandle(mOrientation, mPosition).IsVisible = value;
                }
                mNetComponentsVisible = value;
            }
        }

        public override IEnumerable<VisualDrawingElement> GetDrawingElements()
        {
            if (!this.IsValid)
            {
                throw new Exception("No drawing elements for an invalid position!");
            }

            // Deferred LINQ: the per-polygon elements, including their own validity checks, are
            // produced when the result is enumerated, from the descriptors' state at that moment.
            return
                mDescriptors.SelectMany(desc => desc.GetDrawingElements()).
                Concat(mNcHandle.GetDrawingElements(mOffset, true));
        }

        #endregion

        /// <summary>
        /// Ends the feedback started in the constructor once the move is done; it runs whether or
        /// not feedback was started.
        /// </summary>
        public void Finish()
        {
            mNcHandle.EndFeedback();
        }
    }
}
