/*
 * Draws a chain dimension beside the owning group's leading bounding box: a main line, a short
 * cross tick at each visible handle position, and a value label for each gap between neighbouring
 * positions that is wide enough. CalcPositions works out the geometry from the configured
 * detailed-dimension parameters. GenerateDrawingElements turns that geometry into visual lines and
 * texts and records, for each one, the position or gap index it stands for. PickLabel, Hover and
 * the feedback methods use those indices to map drawn elements back to positions. A drag runs
 * BeginFeedbackMode, then any number of FeedbackMove calls, then EndFeedbackMove; these calls
 * share the moved index, the original position, the affected elements and the last label
 * translation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using VisualDrawing.Elements;
using Welnevan.GridManager.Configuration;
using VisualDrawing.Graphics;

namespace Welnevan.GridManager.GridObjects
{
    public class DetailedDimension : DimensionBase
    {
        /// <summary>
        /// Handle coordinates along the dimension axis (x when horizontal, y when vertical). Every
        /// index used by the tick, label and feedback code refers into this array, so it must be
        /// filled before the drawing elements are generated.
        /// </summary>
        protected double[] mVisibleHandlePositions;
        VisualLine mMainLine;
        /// <summary>
        /// Maps each tick line to the index of the handle position it marks.
        /// </summary>
        private Dictionary<VisualLine, int> mSubdivisionLines = new Dictionary<VisualLine, int>();
        /// <summary>
        /// Maps each label to its gap index i, the gap between positions i and i+1; gaps without
        /// text have no entry here.
        /// </summary>
        private Dictionary<VisualText, int> mLabels = new Dictionary<VisualText, int>();
        /// <summary>
        /// One entry per gap, null where the gap is too short to get a label.
        /// </summary>
        private List<Vect2?> mTextPositions;

        protected VisualLine mMovedSubdivisionLine;
        protected VisualText mMovedLabel1;
        protected VisualText mMovedLabel2;

        /// <summary>
        /// Translation last applied to the moved labels, kept so the next move can undo it before
        /// applying its own.
        /// </summary>
        protected Matrix3x3 mLastLabelMatrix;

        /// <summary>
        /// Holds -1 and NaN until BeginFeedbackMode sets them.
        /// </summary>
        protected int mMovedIndex = -1;
        protected double mOrigininalPosition = double.NaN;

        protected internal DetailedDimension(
            GridPolygonGroup pOwnerGroup, Math.Geometry.Orientation pOrientation)
            : base(pOwnerGroup, pOrientation)
        {
        }

        #region LERetrieval

        public override GMEntities EntityType { get { return GMEntities.DetailedDimensions; } }

        protected override VisualGraphicsResource GraphicsResource { get { return this.ViewConfigurator.DetailedDimensionRsc; } }
        protected override GraphicDimensionParameters CurrentDimensionParameters { get { return this.ViewConfigurator.GraphicDetailedDimensionParameters; } }
        #endregion



        /// <summary>
        /// Rebuilds the main line, ticks and labels from the current positions; ticks are keyed
        /// 0..Length-1 and labels by gap index, the same indexing CalcPositions uses for text
        /// positions. Example with positions 0, 300, 305 and a text threshold of 10: three ticks,
        /// one label for the value 300 at gap 0, and gap 1 left unlabelled.
        /// </summary>
        private void GenerateDrawingElements()
        {
            Vect2 mainLineStart, mainLineEnd;
            double subdivisionStart, subdivisionEnd;
            LineSegment2 mainLineSegment;
            CalcPositions(out mainLineSegment, out subdivisionStart, out subdivisionEnd, out mTextPositions);
            mainLineStart = mainLineSegment.Start;
            mainLineEnd = mainLineSegment.End;

            mMainLine = CreateVisualLine(mainLineStart, mainLineEnd);
            // Cleared so the map holds only the ticks created by this rebuild.
            mSubdivisionLines.Clear();
            for (int i = 0; i < mVisibleHandlePositions.Length; i++)
            {
                VisualLine subdiv;
                if (this.Orientation == Math.Geometry.Orientation.Horizontal)
                {
                    subdiv = CreateVisualLine(
                        new Vect2(mVisibleHandlePositions[i], subdivisionStart),
                        new Vect2(mVisibleHandlePositions[i], subdivisionEnd)
                        );
                }
                else
                {
                    subdiv = CreateVisualLine(
                        new Vect2(subdivisionStart, mVisibleHandlePositions[i]),
                        new Vect2(subdivisionEnd, mVisibleHandlePositions[i])
                        );
                }
                mSubdivisionLines.Add(subdiv, i);
            }

            mLabels.Clear();
            for (int i = 0; i < mVisibleHandlePositions.Length - 1; i++)
            {
                // Null marks a gap that CalcPositions found shorter than IgnoreTextShorterThan.
                if (mTextPositions[i] != null)
                {
                    double labelValue = System.Math.Abs(mVisibleHandlePositions[i] - mVisibleHandlePositions[i + 1]);
                    var tMat = GetTextMatrix(mTextPositions[i].Value);
                    VisualText label = CreateVisualText(labelValue, tMat);
                    mLabels.Add(label, i);
                }
            }
        }

        /// <summary>
        /// For a horizontal dimension the main line spans the box's x range at y = Min.y -
        /// DistanceFromBox (LeftOrBottom) or Max.y + DistanceFromBox, extended by HangOut at both
        /// ends, and ticks reach EdgeHangOut to either side of it; the vertical case swaps x and y.
        /// Example: box x 0..500, y 0..200, LeftOrBottom, DistanceFromBox 50, HangOut 10 and
        /// EdgeHangOut 5 give a main line from (-10,-50) to (510,-50) and ticks from y -55 to -45.
        /// </summary>
        protected void CalcPositions(out LineSegment2 mainLineSegment, out double subdivStart, out double subdivEnd, out List<Vect2?> textPositions)
        {
            GraphicDimensionParameters dimPar = ViewConfigurator.GraphicDetailedDimensionParameters;

            Vect2 mainStart, mainEnd;
            // Both start at zero; only the coordinates set below make them differ.
            mainStart = mainEnd = new Vect2();
            textPositions = new List<Vect2?>();
            if (this.Orientation == Math.Geometry.Orientation.Horizontal)
            {
                mainStart.x = this.LeadingBoundingBox.Min.x;
                mainEnd.x = this.LeadingBoundingBox.Max.x;
                double offset;
                if (this.PlacementType == BoxPlacementType.LeftOrBottom)
                {
                    offset = this.LeadingBoundingBox.Min.y - dimPar.DistanceFromBox;
                }
                else
                {
                    offset = this.LeadingBoundingBox.Max.y + dimPar.DistanceFromBox;
                }
                mainEnd.y = mainStart.y = offset;
                mainLineSegment = new LineSegment2(
                    mainStart - new Vect2(dimPar.HangOut, 0),
                    mainEnd + new Vect2(dimPar.HangOut, 0));
                subdivStart = offset - dimPar.EdgeHangOut;
                subdivEnd = offset + dimPar.EdgeHangOut;
                for (int i = 0; i < this.mVisibleHandlePositions.Length - 1; i++)
                {
                    double labelValue = System.Math.Abs(
                        mVisibleHandlePositions[i] - mVisibleHandlePositions[i + 1]);
                    // Gaps below the threshold still get a null entry, so list indices keep
                    // matching gap indices.
                    if (labelValue < dimPar.IgnoreTextShorterThan)
                    {
                        textPositions.Add(null);
                    }
                    else
                    {
                        // The text sits on the main line at positions[i] plus half the gap, which
                        // is the gap's midpoint when positions ascend.
                        textPositions.Add(new Vect2(
                            (mVisibleHandlePositions[i] + labelValue * 0.5),
                            offset
                           ));
                    }
                }
            }
            else
            {
                mainStart.y = this.LeadingBoundingBox.Min.y;
                mainEnd.y = this.LeadingBoundingBox.Max.y;
                double offset;
                if (this.PlacementType == BoxPlacementType.LeftOrBottom)
                {
                    offset = this.LeadingBoundingBox.Min.x - dimPar.DistanceFromBox;
                }
                else
                {
                    offset = this.LeadingBoundingBox.Max.x + dimPar.DistanceFromBox;
                }
                mainEnd.x = mainStart.x = offset;
                mainLineSegment = new LineSegment2(
                    mainStart - new Vect2(0, dimPar.HangOut),
                    mainEnd + new Vect2(0, dimPar.HangOut)); ;
                subdivStart = offset - dimPar.EdgeHangOut;
                subdivEnd = offset + dimPar.EdgeHangOut;
                for (int i = 0; i < this.mVisibleHandlePositions.Length - 1; i++)
                {
                    double labelValue = System.Math.Abs(
                        mVisibleHandlePositions[i] - mVisibleHandlePositions[i + 1]);
                    if (labelValue < dimPar.IgnoreTextShorterThan)
                    {
                        textPositions.Add(null);
                    }
                    else
                    {
                        textPositions.Add(new Vect2(
                            offset,
                            (mVisibleHandlePositions[i] + labelValue * 0.5)
                        ));
                    }
                }
            }
        }

        public void HighlightLabels()
        {
        }

        /// <summary>
        /// Hit-tests the labels' bounding boxes with a 1e-05 tolerance. On a hit it returns the gap
        /// index and the two positions that bound it; otherwise it returns -1 and NaN. Only
        /// labelled gaps can be picked.
        /// </summary>
        public bool PickLabel(Vect2 pPosition, out int index, out double bayStart, out double bayEnd)
        {
            foreach (VisualDrawing.Elements.VisualText vl in this.mLabels.Keys)
            {
                if (vl.BoundingBox.Contains(pPosition, 1e-05))
                {
                    index = this.mLabels[vl];
                    bayStart = this.mVisibleHandlePositions[index];
                    bayEnd = this.mVisibleHandlePositions[index + 1];
                    return true;
                }
            }
            index = -1;
            bayStart = double.NaN;
            bayEnd = double.NaN;
            return false;
        }

        /// <summary>
        /// Returns the first index whose position matches within the default approximate comparer's
        /// tolerance, or -1 when none does.
        /// </summary>
        public int GetPositionIndex(double pPosition)
        {
            for (int posInd = 0; posInd < this.mVisibleHandlePositions.Length; posInd++)
            {
                if (Math.ApproximateComparer.Default.Equals(this.mVisibleHandlePositions[posInd], pPosition))
                {
                    return posInd;
                }
            }
            return -1;
        }

        /// <summary>
        /// Only interior positions can be dragged: with 4 positions only indices 1 and 2 are
        /// accepted, so the ends of the chain stay fixed. The method remembers the moved tick and
        /// the labels of the gaps before (index-1) and after (index). Either label stays null when
        /// that gap had no text. Resetting mLastLabelMatrix to identity makes the first move start
        /// from where the labels are drawn.
        /// </summary>
        public void BeginFeedbackMode(int pMovedIndex)
        {
            if (pMovedIndex < 1 || pMovedIndex > mVisibleHandlePositions.Length - 2)
            {
                throw new Exception("Invalid sectorNumber!");
            }
            mMovedIndex = pMovedIndex;
            mOrigininalPosition = mVisibleHandlePositions[mMovedIndex];
            foreach (KeyValuePair<VisualLine, int> line in this.mSubdivisionLines)
            {
                if (line.Value == pMovedIndex)
                {
                    mMovedSubdivisionLine = line.Key;
                    break;
                }
            }
            mMovedLabel1 = null;
            mMovedLabel2 = null;
            foreach (KeyValuePair<VisualText, int> lbl in this.mLabels)
            {
                if (lbl.Value == mMovedIndex - 1)
                {
                    mMovedLabel1 = lbl.Key;
                }
                if (lbl.Value == mMovedIndex)
                {
                    mMovedLabel2 = lbl.Key;
                }
                if (mMovedLabel1 != null && mMovedLabel2 != null)
                {
                    break;
                }
            }
            mLastLabelMatrix = Matrix3x3.Identity;
        }

        /// <summary>
        /// pOffset is measured from the original position, not from the previous call, since
        /// mVisibleHandlePositions is not changed here.
        /// </summary>
        public void FeedbackMove(double pOffset)
        {
            double newPosition = mOrigininalPosition + pOffset;
            Vect2 moveStart = mMovedSubdivisionLine.StartVertex;
            Vect2 moveEnd = mMovedSubdivisionLine.EndVertex;
            // Both tick vertices get the same new coordinate along the axis, which keeps the tick
            // perpendicular to the main line.
            if (this.Orientation == Math.Geometry.Orientation.Horizontal)
            {
                moveStart.x = moveEnd.x = newPosition;
            }
            else
            {
                moveStart.y = moveEnd.y = newPosition;
            }
            mMovedSubdivisionLine.StartVertex = moveStart;
            mMovedSubdivisionLine.EndVertex = moveEnd;

            // Labels move by half the offset because a gap's midpoint shifts half as far as one of
            // its ends.
            Matrix3x3 offset = this.Orientation == Math.Geometry.Orientation.Horizontal ?
                Matrix3x3.CreateTranslation(new Vect2(pOffset * 0.5, 0)) :
                Matrix3x3.CreateTranslation(new Vect2(0, pOffset * 0.5));

            if (mMovedLabel1 != null)
            {
                // The previous translation is undone and the new one applied; both are
                // translations, so the net shift is their difference and the label ends up
                // pOffset/2 from its original place.
                mMovedLabel1.ExecuteTransform(mLastLabelMatrix.Inverse * offset);
                // Example with positions 0, 100, 250, moved index 1 and pOffset 20: the left gap
                // shows |100 - 0 + 20| = 120 and the right gap |100 - 250 + 20| = 130.
                double labelValue1 = System.Math.Abs(
                    mVisibleHandlePositions[mMovedIndex] - mVisibleHandlePositions[mMovedIndex - 1] + pOffset);
                mMovedLabel1.Text = this.GetDimensionLabelText(labelValue1);
            }
            if (mMovedLabel2 != null)
            {
                mMovedLabel2.ExecuteTransform(mLastLabelMatrix.Inverse * offset);

                double labelValue2 = System.Math.Abs(
                        mVisibleHandlePositions[mMovedIndex] - mVisibleHandlePositions[mMovedIndex + 1] + pOffset);
                mMovedLabel2.Text = this.GetDimensionLabelText(labelValue2);
            }
            // Stored so the next call can undo this shift.
            mLastLabelMatrix = offset;
        }

        /// <summary>
        /// Moving by zero puts the tick, the labels and the label texts back at their original
        /// places and values; the handle positions themselves are left as they were.
        /// </summary>
        public void EndFeedbackMove()
        {
            this.FeedbackMove(0);
        }

        /// <summary>
        /// Hovers or unhovers the label of gap pIndex, and does nothing when that gap has no label.
        /// </summary>
        public void Hover(int pIndex, bool pHovered)
        {
            foreach (KeyValuePair<VisualText, int> lbl in this.mLabels)
            {
                if (lbl.Value == pIndex)
                {
                    Drawing.HoverElement(lbl.Key.Id, pHovered);
                    return;
                }
            }
        }
    }
}
