/*
 * Represents one piece of a stretchable polygon, together with the wireframe vertices that lie
 * inside it. Stretch re-expresses each attached vertex relative to the current first four corners
 * using inverse bilinear interpolation. It then reapplies that relation over the new corners, so
 * the vertices keep their relative placement as the piece is reshaped. The lock flags are only
 * stored and copied here.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Framework3D.VirtualDatabase.LockDimensionInfo{
    public class StretchAreaSubPolygon{
        public Boolean LockedX{
            get;set;
        }
        public Boolean LockedY {
            get; set;
        }
        public List<Vect2> Polygon {
            get;
            private set;
        }
        public double Width {
            get; set;
        }
        public double Height {
            get; set;
        }
        public List<double> XCoordinates{
            get{
                List<double> x = new List<double>();
                foreach(Vect2 v in Polygon){
                    // The 0.0001 argument lets near-equal x values count as already present, so
                    // the result lists distinct x positions in first-seen order.
                    if(!x.Contains(v.x, 0.0001)){
                        x.Add(v.x);
                    }
                }
                return x;
            }
        }
        public List<double> YCoordinates {
            get {
                List<double> x = new List<double>();
                foreach (Vect2 v in Polygon) {
                    if (!x.Contains(v.y, 0.0001)) {
                        x.Add(v.y);
                    }
                }
                return x;
            }
        }
        public List<WireframeVertex2D> Vertices {
            get; set;
        } = new List<WireframeVertex2D>();
        public StretchAreaSubPolygon(List<Vect2> subPolygon){
            this.Polygon = subPolygon;
            // Width and Height are computed here from the given polygon; Stretch does not
            // recompute them.
            this.Width = Polygon.Width();
            this.Height = Polygon.Height();
        }
        public StretchAreaSubPolygon(StretchAreaSubPolygon subPolygon) {
            // Copies the list, so adding to or removing from this copy's Polygon leaves the
            // source's list untouched.
            this.Polygon = new List<Vect2>(subPolygon.Polygon);
            this.Vertices = subPolygon.Vertices.Clone();
            this.LockedX = subPolygon.LockedX;
            this.LockedY = subPolygon.LockedY;
            this.Width = subPolygon.Width;
            this.Height = subPolygon.Height;
        }

        internal bool Contains(WireframeVertex2D value){
            return Polygon.Contains(value);
        }

        internal void Stretch(List<Vect2> polygon){
            foreach (WireframeVertex2D wfv in Vertices) {
                // Both polygons need at least four points, with polygon[i] matching Polygon[i]. A
                // vertex at the centre of the old quad lands at the centre of the new one.
                wfv.Coordinate = Utility.bilerp(polygon[0], polygon[1], polygon[2], polygon[3],
                     Utility.inverseBilerp(Polygon[0], Polygon[1], Polygon[2], Polygon[3], wfv.Coordinate));
            }
            // Must follow the loop, because inverseBilerp reads the old Polygon corners.
            this.Polygon = polygon;
        }
    }
    /// <summary>
    /// Pairs a hydro wireframe vertex with its 2D position; Stretch overwrites Coordinate in place.
    /// </summary>
    public class WireframeVertex2D {
        public Geometry.HydroWireframeVertex Vertex;
        public Vect2 Coordinate;
        public WireframeVertex2D(Geometry.HydroWireframeVertex vertex, Vect2 coordinate){
            this.Coordinate=coordinate;
            this.Vertex = vertex;
        }
    }
}
