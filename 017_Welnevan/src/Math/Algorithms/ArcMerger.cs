/*
 * Merges arcs that meet end to end on a common circle. The constructor puts every input arc into a
 * set keyed by reference. GetMergedArcs first splits that set into connected groups with a
 * stack-based search, then turns each group into one arc. Each merged arc starts at the start
 * angle that no other arc's end angle meets and sweeps the summed sweep of the group's distinct
 * arcs; results with zero or full-circle sweep are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;

namespace Welnevan.Math.Algorithms
{
    /// <summary>
    /// Groups arcs that touch at a single point on a common circle and replaces each group with one
    /// arc that starts where the chain of touching arcs starts and sweeps their combined sweep.
    /// </summary>
    public class ArcMerger
    {
        private readonly Arc[] _inputArcs;
        /// <summary>
        /// Reference comparison keeps arcs with equal geometry apart; an arc leaves this set once
        /// it is placed in a group.
        /// </summary>
        private readonly HashSet<Arc> _nonvisited;
        private readonly List<List<Arc>> _groups = new List<List<Arc>>();
        
        ///<summary>
        /// inputArcs should be non-self intersenting
        ///</summary>
        public ArcMerger(IEnumerable<Arc> inputArcs)
        {
            _inputArcs = inputArcs.ToArray();
            _nonvisited = new HashSet<Arc>(_inputArcs, new RefArcComparer());
        }

        private void CreateGroups()
        {
            // Each pass removes at least the start arc, so the loop ends once every arc has a
            // group.
            while (_nonvisited.Count > 0)
            {
                var start = _nonvisited.First();
                var group = VisitConnecting(start);
                _groups.Add(group);
            }
        }

        /// <summary>
        /// Depth-first flood from start: every unvisited arc that meets the popped arc at a single
        /// point on the same circle is pushed. Several neighbours can push the same arc before it
        /// is removed, so a group may hold it more than once; the sweep sum in GetMergedArcs counts
        /// distinct references for this reason.
        /// </summary>
        private List<Arc> VisitConnecting(Arc start)
        {
            var stack = new Stack<Arc>();
            stack.Push(start);

            var group = new List<Arc>(stack.Count);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                foreach (var curve in _nonvisited)
                {
                    if(!ReferenceEquals(curve, current))
                    {
                        var intersection = IntersectionUtil.Intersect(current, curve);
                        if (intersection.IntersectionType == IntersectionType.Point 
                            && intersection.Has(IntersectionInfo.CommonCircle))
                        {
                            stack.Push(curve);
                        }
                    }
                }
                group.Add(current);
                _nonvisited.Remove(current);
            }
            return group;
        }

        public List<Arc> GetMergedArcs()
        {
            CreateGroups();
            var radialDirctions = new List<Arc>();
            foreach (var group in _groups)
            {
                var startAngle = double.MaxValue;
                var endAngle = double.MinValue;
                
                if (group.Count == 0)
                    throw new Exception("Empty arc group! ??");

                foreach (var arc in group)
                {
                    // An arc whose start angle equals no other arc's end angle begins the chain;
                    // if several qualify, the last one found wins.
                    if (!group.Any(other => !ReferenceEquals(other, arc) && SameAngle(other.EndAngle, arc.StartAngle)))
                        startAngle = arc.StartAngle;
                }
                // No such arc means the group closes into a ring, so the first arc's start is
                // used.
                if (startAngle == double.MaxValue)
                    startAngle = group.First().StartAngle;
                // Example: arcs from 0 to π/2 and from π/2 to π give start 0 and end 0 + π/2 + π/2
                // = π.
                endAngle = startAngle + group.Distinct(new RefArcComparer()).Sum(a => a.SweepAngle);
                var center = group.First().Center;
                var radius = group.First().Radius;
                var newArc = new Arc(center, radius, startAngle, endAngle - startAngle);
                // Merged sweeps of zero or a full 2π are left out of the result.
                if (!(ApproximateComparer.Default.IsZero(newArc.SweepAngle) 
                        || ApproximateComparer.Default.Equals(newArc.SweepAngle, BaseMath.TwoPI)))
                {
                    radialDirctions.Add(newArc);
                }
            }
            return radialDirctions;
        }

        public static List<Arc> GetMergedArcs(IEnumerable<Arc> inputArcs)
        {
            var arcMerger = new ArcMerger(inputArcs);
            return arcMerger.GetMergedArcs();
        }

        public static List<Arc> GetMergedArcs(params Arc[] inputArcs)
        {
            return GetMergedArcs((IEnumerable<Arc>)inputArcs);
        }

        /// <summary>
        /// Compares angles modulo 2π. The C# remainder keeps the sign of a - b, so the difference
        /// lies in (-2π, 2π), and a value near ±2π also counts as equal, as for 0 and 2π.
        /// </summary>
        private static bool SameAngle(double a, double b)
        {
            var diff = (a - b) % BaseMath.TwoPI;
            return ApproximateComparer.Default.IsZero(diff)
                || ApproximateComparer.Default.Equals(System.Math.Abs(diff), BaseMath.TwoPI);
        }


        /// <summary>
        /// Identity equality, with the runtime hash, so only the very same Arc instance matches.
        /// </summary>
        private class RefArcComparer : IEqualityComparer<Arc>
        {
            public bool Equals(Arc x, Arc y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Arc obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }

}
