/*
 * Builds a polyline that also records which side of its direction of travel counts as exterior,
 * reusing the base validation before construction.
 */
using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    public class OrientablePolyline2Builder : Polyline2Builder
    {
        public bool LeftIsExterior { get; }

        public OrientablePolyline2Builder(bool leftIsExterior)
        {
            LeftIsExterior = leftIsExterior;
        }

        public new OrientablePolyline2 Build(bool allowCollinear = false)
        {
            // The cast holds because the overridden Construct creates an OrientablePolyline2.
            return (OrientablePolyline2) base.Build(allowCollinear);
        }

        protected override Polyline2 Construct()
        {
            return new OrientablePolyline2(_vertices, LeftIsExterior);
        }
    }
}
