// Revit API stand-in (stubs/RevitAPI): curtain grids of curtain walls and systems, kept as built.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CurtainGrid
    {
        /// <summary>The grid lines (CurtainGridLine elements) in U and V.</summary>
        public ElementSet UGridLines { get; } = new ElementSet();
        public ElementSet VGridLines { get; } = new ElementSet();
        public CurtainCellSet Cells { get; } = new CurtainCellSet();

        public int NumULines => UGridLines.Size;
        public int NumVLines => VGridLines.Size;
    }

    public class CurtainGridLine : Element
    {
        public CurveArray AllSegmentCurves { get; } = new CurveArray();
        public CurveArray SkippedSegmentCurves { get; } = new CurveArray();

        /// <summary>Puts a skipped segment back.</summary>
        public void AddSegment(Curve segment)
        {
            // Works with no open transaction, which Revit requires for any change to a model.
            // Curves match only as the same object, so an equal copy of a skipped curve is not put
            // back.
            var remaining = new List<Curve>(SkippedSegmentCurves);
            SkippedSegmentCurves.Clear();
            foreach (var c in remaining) if (c != segment) SkippedSegmentCurves.Append(c);
        }
    }

    public class CurtainCell
    {
        public CurveArrArray CurveLoops { get; } = new CurveArrArray();
    }

    public class CurtainCellSet : RevitArray<CurtainCell> { }

    public class CurtainGridSet : RevitArray<CurtainGrid>
    {
        public CurtainGridSetIterator ForwardIterator() => new CurtainGridSetIterator(this);
    }

    public class CurtainGridSetIterator : RevitIterator<CurtainGrid>
    {
        internal CurtainGridSetIterator(IEnumerable<CurtainGrid> items) : base(items) { }
    }
}
