/*
 * Builds a dimension chain between two 3D points as consecutive intervals along the start-to-end
 * direction. Each Add call advances a cursor by the interval length and appends to DimensionLine a
 * group holding a start marker, a line, an optional text label and an end marker. AddEmpty
 * advances the cursor without drawing anything. Fixed intervals use the fixed pen and text
 * material, and all others use the normal ones. A running total of lengths is checked against the
 * start-to-end distance with a tolerance comparer, and in strict mode the check throws when the
 * chain would overrun.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;


namespace Welnevan.VisualModeler3.Utils.DimensionChains
{
    public class DimensionBuilder
    {
        private readonly double _dimensionTotalLength;
        private readonly Vect3 _end;
        private readonly VisualGroup _endTemplate;
        private readonly OverlayPen _fixedPen;
        private readonly VisualGroup _innerTemplate;
        /// <summary>
        /// Selects PermissiveApx (built with 1) instead of Apx (built with 0.1) for the overrun
        /// check in AssertLength.
        /// </summary>
        private readonly bool _permissiveApproximateComparerEnabled;
        private readonly bool _strict;
        private readonly OverlayPen _normalPen;
        private readonly VisualGroup _startTemplate;
        private readonly IVisualMaterial _fixedTextMaterial;
        private readonly IVisualMaterial _normalTextMaterial;
        private readonly Vect3 _dimDirNormalized;
        /// <summary>
        /// Sum of the accepted interval lengths so far; an overrunning interval in non-strict mode
        /// is not added to it.
        /// </summary>
        private double _actualLength;
        /// <summary>
        /// Cursor along the dimension line; it starts at the start point and moves forward for
        /// every interval, including empty and overrunning ones.
        /// </summary>
        private Vect3 _currentSegmentEnd;

        public ApproximateComparer Apx { get; set; } = new ApproximateComparer(0.1);

        public ApproximateComparer PermissiveApx { get; set; } = new ApproximateComparer(1);

        public VisualGroup DimensionLine { get; } = new VisualGroup();

        public DimensionBuilder(Vect3 start, Vect3 end, OverlayPen normalPen, OverlayPen fixedPen, IVisualMaterial fixedTextMaterial, IVisualMaterial normalTextMaterial, VisualGroup startTemplate, VisualGroup endTemplate, VisualGroup innerTemplate, bool permissiveApproximateComparerEnabled = false, bool strict = true)
        {
            _end = end;
            _normalPen = normalPen;
            _fixedPen = fixedPen;
            _fixedTextMaterial = fixedTextMaterial;
            _normalTextMaterial = normalTextMaterial;
            _startTemplate = startTemplate;
            _endTemplate = endTemplate;
            _innerTemplate = innerTemplate;
            _permissiveApproximateComparerEnabled = permissiveApproximateComparerEnabled;
            _strict = strict;
            _dimensionTotalLength = (end - start).Length;
            _dimDirNormalized = (end - start).Normalized;
            _currentSegmentEnd = start;
        }

        public VisualGroup AddInterval(double length)
        {
            // The line part is built before AddIntervalImpl moves the cursor, so it spans from the
            // current cursor to the cursor plus the length.
            var currentSegmentEnd = _currentSegmentEnd + _dimDirNormalized * length;
            var linePart = CreateLinePart(false, _currentSegmentEnd, currentSegmentEnd);
            return AddIntervalImpl(length, linePart);
        }

        public VisualGroup AddInterval(double length, string text, PositioningOrigo positioningOrigo = PositioningOrigo.BottomCenter)
        {
            // Null or empty text falls back to the unlabelled overload, so no empty label is
            // created.
            if (string.IsNullOrEmpty(text))
                return AddInterval(length);
            var currentSegmentEnd = _currentSegmentEnd + _dimDirNormalized * length;
            var linePart = CreateLinePart(false, _currentSegmentEnd, currentSegmentEnd);
            var labelPart = CreateLabelPart(text, positioningOrigo, _currentSegmentEnd, currentSegmentEnd, false);
            return AddIntervalImpl(length, linePart, labelPart);
        }

        public VisualGroup AddFixedInterval(double length)
        {
            var currentSegmentEnd = _currentSegmentEnd + _dimDirNormalized * length;
            var linePart = CreateLinePart(true, _currentSegmentEnd, currentSegmentEnd);
            return AddIntervalImpl(length, linePart);
        }

        public VisualGroup AddFixedInterval(double length, string text, PositioningOrigo positioningOrigo = PositioningOrigo.BottomCenter)
        {
            if (string.IsNullOrEmpty(text))
                return AddFixedInterval(length);
            var currentSegmentEnd = _currentSegmentEnd + _dimDirNormalized * length;
            var linePart = CreateLinePart(true, _currentSegmentEnd, currentSegmentEnd);
            var labelPart = CreateLabelPart(text, positioningOrigo, _currentSegmentEnd, currentSegmentEnd, true);
            return AddIntervalImpl(length, linePart, labelPart);
        }

        private VisualGroup AddIntervalImpl(double length, OverlayPolyLine3D linePart, BillboardGroup labelPart = null)
        {
            // In strict mode an overrun throws here, before any part is added to DimensionLine.
            AssertLength(length);
            var group = new VisualGroup();

            var currentSegmentStart = _currentSegmentEnd;
            _currentSegmentEnd = currentSegmentStart + _dimDirNormalized * length;
            // Called after the cursor has moved, so the start marker receives the segment start
            // and the new segment end.
            var startTemplatePart = CreateStartTemplatePart(currentSegmentStart);

            group.Add(startTemplatePart);
            group.Add(linePart);
            if (labelPart != null)
                group.Add(labelPart);

            // The end marker is placed at the new cursor. It uses the end template only when the
            // cursor approximately reaches the overall end point, and the inner template
            // otherwise.
            var endTemplatePart = CreateEndTemplatePart(currentSegmentStart);
            group.Add(endTemplatePart);

            DimensionLine.Add(group);

            return group;
        }

        public void AddEmpty(double length)
        {
            AssertLength(length);

            var currentSegmentStart = _currentSegmentEnd;
            _currentSegmentEnd = currentSegmentStart + _dimDirNormalized * length;
        }

        private BillboardGroup CreateLabelPart(string text, PositioningOrigo positioningOrigo, Vect3 start, Vect3 end, bool isFixed)
        {
            // The label is anchored at the segment midpoint; e.g. start (0,0,0) and end (100,0,0)
            // give (50,0,0).
            var middle = start + (end - start) / 2;
            var material = isFixed ? _fixedTextMaterial : _normalTextMaterial;
            var label = new Label(text, "Arial12", positioningOrigo, material);
            var group = new BillboardGroup(new Vect3F(middle.x, middle.y, middle.z), start);
            group.Add(label);
            return group;
        }

        private OverlayPolyLine3D CreateLinePart(bool isFixed, Vect3 start, Vect3 end)
        {
            // The fixed or normal text material also serves as the line's material.
            return new OverlayPolyLine3D(new Vect3F[] {start, end}, isFixed ? _fixedPen : _normalPen, DrawMode.Open, isFixed ? _fixedTextMaterial : _normalTextMaterial);
        }

        private BillboardGroup CreateStartTemplatePart(Vect3 start)
        {
            var group = new BillboardGroup(start, _currentSegmentEnd);
            // DuplicateLocal is called for each interval instead of adding the shared template
            // group itself.
            group.Add(_startTemplate.DuplicateLocal());
            return group;
        }

        private BillboardGroup CreateEndTemplatePart(Vect3 start)
        {
            var end = _end;
            var group = new BillboardGroup(_currentSegmentEnd, start);
            var templatePart = _currentSegmentEnd.ApproximateEquals(ref end) ? _endTemplate.DuplicateLocal() : _innerTemplate.DuplicateLocal();
            group.Add(templatePart);
            return group;
        }

        private void AssertLength(double length)
        {
            // E.g. total 100, accepted 95 and a new interval of 10 give 105, which is greater than
            // 100 beyond the tolerance. Strict mode throws; otherwise the method returns with the
            // total left at 95.
            var actualLengthPlusNewLength = _actualLength + length;
            var gt = (_permissiveApproximateComparerEnabled ? PermissiveApx : Apx).IsGreater(actualLengthPlusNewLength, _dimensionTotalLength);

            if (gt)
            {
                if (_strict)
                    throw new ApplicationException($"A dimension segment ({_actualLength} mm -> {actualLengthPlusNewLength} mm) extends over the total dimension length ({_dimensionTotalLength} mm)! ");
                return;
            }

            _actualLength = actualLengthPlusNewLength;
        }
    }
}
