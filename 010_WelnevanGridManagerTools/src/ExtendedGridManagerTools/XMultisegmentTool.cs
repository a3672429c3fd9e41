/*
 * Places parallel straight segments with two clicks. On the first click PlaceStart builds a
 * MultiSegmentPlacementDescriptorX from the data provider's type, count or distance, dimension
 * targets and optional fixed orientation. While the end point is chosen, CalculateLines recomputes
 * the descriptor from the snap point and the clip polygon. The second click runs ExecuteAddLines,
 * which adds the segments either to the whole group or to the clip polygon. DrawFeedback previews
 * dimension lines, reference lines and the cut lines produced by CollectFeedbackLinesAtPosition.
 */
using Welnevan.Math.Geometry;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.ViewManagement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Welnevan.Math;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Tools;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XMultisegmentTool : XMultiSegmentToolBase
    {
        /// <summary>
        /// Replaced on every PlaceStart call and recalculated in place by CalculateLines.
        /// </summary>
        protected MultiSegmentPlacementDescriptor _descriptor;




        /// <summary>
        /// The setter casts, so a descriptor of any other type throws InvalidCastException; null
        /// passes, which is what Reset assigns.
        /// </summary>
        protected override ICommandDescriptor Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                _descriptor = (MultiSegmentPlacementDescriptor)value;
            }
        }

        public MultisegmentPlacementType CurrentMultisegmentPlacementType 
        {
            get { return _dataProvider.MultisegmentPlacementType; }
        }



        /// <summary>
        /// null means Auto, in which case the descriptor chooses the orientation during placement.
        /// </summary>
        protected Orientation? _segmentsOrientation;

        public XMultisegmentTool(ViewManager viewManager, IMultisegmentDataProvider dataProvider)
            : base(viewManager, dataProvider)
        {
           this._segmentsOrientation = null;
        }

        public XMultisegmentTool(
            ViewManager viewManager,
            IMultisegmentDataProvider dataProvider,
            Orientation orientation)
            : this(viewManager, dataProvider)
        {
            this._segmentsOrientation = orientation;
        }

        /// <summary>
        /// The provider's ClipMode picks the polygon only when SegmentClipMode is
        /// DefinedByMultiSegmentDataProvider; every other mode uses the base rule.
        /// </summary>
        protected override GridPolygon ClipGp
        {
            get
            {
                if (this.SegmentClipMode != ClipMode.DefinedByMultiSegmentDataProvider)
                    return base.ClipGp;

                return this.GetGridPolygonByClipMode(this._dataProvider.ClipMode);
            }
        }

        public bool SelectCommandGroupOnHover { get; set; }


        /// <summary>
        /// Changing the orientation while the end point is being placed throws. An enum value
        /// outside the three known ones leaves the orientation unchanged.
        /// </summary>
        public SegmentsOrientationType SegmentsOrientation
        {
            get
            {
                if (_segmentsOrientation == null)
                    return SegmentsOrientationType.Auto;
                if (_segmentsOrientation == Orientation.Horizontal)
                    return SegmentsOrientationType.Horizontal;

                return SegmentsOrientationType.Vertical;
            }

            set
            {
                if (_state == State.PlaceEnd)
                {
                    throw new System.Exception("Trying to modify SegmentsOrientation, during segment placement!");
                }

                switch (value)
                {
                    case SegmentsOrientationType.Auto:
                        this._segmentsOrientation = null;
                        break;
                    case SegmentsOrientationType.Horizontal:
                        this._segmentsOrientation = Orientation.Horizontal;
                        break;
                    case SegmentsOrientationType.Vertical:
                        this._segmentsOrientation = Orientation.Vertical;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The start click snaps to contour corners, variable corners and contours. Afterwards a
        /// horizontal descriptor snaps to variable corners and contours, and any other orientation
        /// snaps to contour and variable corners.
        /// </summary>
        protected override GMEntities SnapTo
        {
            get
            {
                if (_state == State.PlaceStart)
                {
                    return GMEntities.GpContourCorner | GMEntities.GpVariableCorner | GMEntities.GpContour;
                }

                if (_descriptor.Orientation == Orientation.Horizontal)
                    return GMEntities.GpVariableCorner | GMEntities.GpContour;
                else 
                    return GMEntities.GpContourCorner | GMEntities.GpVariableCorner;
            }
        }


        protected override bool StrictSnapping
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Count maps to the Count placement, and every other provider type, including Rectangle
        /// and its aliases, maps to Distance. The count is widened to double, so a count of 4 gives
        /// param 4.0. A rebuild keeps the previous descriptor's FromPos, while a fresh start uses
        /// the current snap point.
        /// </summary>
        protected override void PlaceStart(bool change = false)
        {
            var placementType = _dataProvider.MultisegmentPlacementType == MultisegmentPlacementType.Count ?
                Descriptors.MultiSegmentPlacementDescriptor.PlacementType.Count :
                Descriptors.MultiSegmentPlacementDescriptor.PlacementType.Distance;

            var param = placementType == Descriptors.MultiSegmentPlacementDescriptor.PlacementType.Count ?
                _dataProvider.MultisegmentCount :
                _dataProvider.MultisegmentDistance;
            Vect2 fromPos;

            if (change)
            {
                fromPos = _descriptor.FromPos;
            }
            else
            {
                fromPos = _snapPointWorld;
            }

            _descriptor = new MultiSegmentPlacementDescriptorX(
                this.GridPolygonGroup,
                placementType,
                _dataProvider.DimensionTargets,
                fromPos,
                param,
                _segmentsOrientation,
                GpSnapEpsilon);
        }

        /// <summary>
        /// Does nothing while waiting for the first click. With SelectCommandGroupOnHover, the
        /// hovered polygon's command group is copied into the descriptor only when its id is
        /// non-negative.
        /// </summary>
        protected override void CalculateLines()
        {
            if (_state != State.PlaceStart)
            {
                if (SelectCommandGroupOnHover)
                {
                    var groupId = this.GridPolygonGroup.CommandGroupOf(_lastHoveredGridPolygon);
                    if (groupId >= 0)
                    {
                        _descriptor.CommandGroup = groupId;
                    }
                }

                _descriptor.Calculate(_snapPointWorld, ClipGp);
            }
        }

        /// <summary>
        /// With no clip polygon the segments go to the whole grid polygon group with group id -1;
        /// otherwise they are added to the clip polygon alone.
        /// </summary>
        protected override void ExecuteAddLines()
        {
            if (ClipGp == null)
            {
                var action = new GAddStraightSegmentGroupCommand(this.GridPolygonGroup, -1, _descriptor.DestinationSegments);

                Execute(action);
            }
            else
            {
                var action = new AddStraightSegmentGroupAction(ClipGp, _descriptor.DestinationSegments, false);

                Execute(action);
            }
        }

        /// <summary>
        /// The snap tolerance passed to the descriptor equals the current snap range in world
        /// units.
        /// </summary>
        protected override double GpSnapEpsilon
        {
            get
            {
                return 1.0 * this.SnapRangeInWorld;
            }
        }

        /// <summary>
        /// Draws nothing once the mouse has left the control, and only the base feedback when the
        /// cursor is outside. Background lines are collected from bounding boxes, and both lists
        /// switch to invalid feedback types when the descriptor is invalid.
        /// </summary>
        public override void DrawFeedback()
        {
            if (MouseLeft)
            {
                return;
            }

            base.DrawFeedback();

            if (_isInside)
            {
                using (Graphics gr = this.GetGraphics())
                {
                    var lines = new List<LineSegment2>();
                    var backgroundLines = new List<LineSegment2>();

                    var feedbackType = FeedbackType.Default;
                    var backgroundFeedbackType = FeedbackType.Background;

                    switch (this._state)
                    {
                        case State.PlaceStart:
                            // Before the first click, dimension lines are drawn for each axis the
                            // orientation allows; Auto draws both directions and reference lines
                            // in both orientations.
                            if (_lastHoveredGridPolygon != null)
                            {
                                if (_segmentsOrientation == null || _segmentsOrientation.Value == Orientation.Vertical)
                                {
                                    this.FeedbackDrawer.DrawVDynamicDimensionLines(this.GridPolygonGroup, this._snapPointWorld.x, gr);
                                }

                                if (_segmentsOrientation == null || _segmentsOrientation.Value == Orientation.Horizontal)
                                {
                                    this.FeedbackDrawer.DrawHDynamicDimensionLines(this.GridPolygonGroup, this._snapPointWorld.y, gr);
                                }

                                if (_segmentsOrientation == null)
                                {
                                    this.FeedbackDrawer.DrawReferenceLinesToSegments(_lastHoveredGridPolygon, null, this._snapPointWorld, gr, Orientation.Horizontal);

                                    this.FeedbackDrawer.DrawReferenceLinesToSegments(_lastHoveredGridPolygon, null, this._snapPointWorld, gr, Orientation.Vertical);
                                }
                                else if (_lastHoveredGridPolygon != null)
                                {
                                    // The preview line lies at the snap point's coordinate on the
                                    // axis opposite the segment orientation, which is where a line
                                    // of that orientation passes through the snap point.
                                    var pos = _snapPointWorld.CoordOnAxis(BaseMath.OppositeOrientation(_segmentsOrientation.Value));
                                    CollectFeedbackLinesAtPosition(pos, lines, false);
                                    CollectFeedbackLinesAtPosition(pos, backgroundLines, true);

                                    if (_lastHoveredGridPolygon != null && lines.Count == 0 && backgroundLines.Count == 0)
                                    {
                                        System.Console.WriteLine("Buzi");
                                        CollectFeedbackLinesAtPosition(pos, lines, false);
                                        CollectFeedbackLinesAtPosition(pos, backgroundLines, true);
                                    }

                                    this.FeedbackDrawer.DrawReferenceLinesToSegments(_lastHoveredGridPolygon, null, this._snapPointWorld, gr, _segmentsOrientation.Value);
                                }
                            }

                            break;

                   

                        case State.PlaceEnd:

                            // Previews cut lines through the descriptor's first and last
                            // positions, in front of both the clip contours and their bounding
                            // boxes.
                            CollectFeedbackLinesAtPosition(_descriptor.First, lines, false);
                            CollectFeedbackLinesAtPosition(_descriptor.Last, lines, false);
                            CollectFeedbackLinesAtPosition(_descriptor.First, backgroundLines, true);
                            CollectFeedbackLinesAtPosition(_descriptor.Last, backgroundLines, true);

                            if (_descriptor.IsValid)
                            {
                                lines.AddRange(_descriptor.DestinationSegments);

                                // The dimension lines follow the descriptor's chosen orientation,
                                // so in Auto mode they can change direction while the mouse moves.
                                if (_descriptor.Orientation == Orientation.Horizontal)
                                {
                                    this.FeedbackDrawer.DrawHDynamicDimensionLines(this.GridPolygonGroup, this._snapPointWorld.y, gr);
                                }
                                else
                                {
                                    this.FeedbackDrawer.DrawVDynamicDimensionLines(this.GridPolygonGroup, this._snapPointWorld.x, gr);
                                }
                            }
                            else
                            {
                                feedbackType = FeedbackType.Invalid;
                                backgroundFeedbackType = FeedbackType.BackgroundInvalid;
                            }

                            break;
                        default:
                            break;
                    }



                    // The foreground list is drawn before the background list.
                    this.FeedbackDrawer.DrawSegmentFeedback(this.GridPolygonGroup, lines, gr, feedbackType);
                    this.FeedbackDrawer.DrawSegmentFeedback(this.GridPolygonGroup, backgroundLines, gr, backgroundFeedbackType);
                }
            }
        }

        
        /// <summary>
        /// Appends every piece of the line that each polygon's contour cuts out; polygons the line
        /// misses contribute nothing.
        /// </summary>
        static void CollectCutLines(Line2 inputLine, IEnumerable<SimplePolygon2> cutPolygons, List<LineSegment2> lines)
        {
            foreach (var p in cutPolygons)
            {
                var l = p.CutByContour(inputLine, cutAtlastSegment: false);
                lines.AddRange(l);
            }
        }

        /// <summary>
        /// Uses the fixed orientation, or during end placement the descriptor's orientation, and
        /// throws when neither is available.
        /// </summary>
        void CollectFeedbackLinesAtPosition(double pos, List<LineSegment2> feedbackLines, bool background)
        {
            Orientation orientation;
            if (_segmentsOrientation.HasValue)
            {
                orientation = _segmentsOrientation.Value;
            }
            else if (_state == State.PlaceEnd)
            {
                orientation = _descriptor.Orientation;
            }
            else
            {
                throw new System.Exception("no orientation defined :(");
            }

            // Builds an unbounded axis-aligned line of the chosen orientation at pos.
            var cutLine = new Line2(orientation, pos);
            IEnumerable<SimplePolygon2> cutPolygons;
            // A clip polygon limits cutting to its own contour; otherwise every active polygon's
            // contour is used, enumerated lazily when the lines are cut.
            if (this.ClipGp != null)
            {
                cutPolygons = Enumerable.Repeat<SimplePolygon2>(this.ClipGp.ContourPolygon, 1);
            }
            else
            {
                cutPolygons = this.GridPolygonGroup.ActiveGridPolygons.Select(gp => gp.ContourPolygon);
            }

            // For background feedback each polygon is replaced by its bounding box, so those lines
            // span the full box extent.
            if (background)
            {
                cutPolygons = cutPolygons.Select(p => p.BoundingBox.ToPolygon());
            }

            CollectCutLines(cutLine, cutPolygons, feedbackLines);
        }
	}
}
