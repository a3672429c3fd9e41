using System;
using Welnevan.Math.LinearAlgebra;
using System.Linq;
using System.Collections.Generic;

namespace VisualDrawing
{
    /// <summary>
    /// Both tests expect the polygon to be closed, with the last vertex repeating the first;
    /// without it the closing edge is never tested.
    /// </summary>
    internal class SoftSurfer
    {
        /// <summary>
        /// Crossing number test for a point in a polygon.
        /// V holds the vertex points of a closed polygon with V[n] = V[0].
        /// Returns 0 when the point is outside and 1 when it is inside.
        /// </summary>
        public static int cn_PnPoly(Vect2 P, List<Vect2> V)
        {
            // n is the edge count, one less than the vertex count; an empty list gives n = -1 and
            // the loop does nothing.
            int n = V.Count - 1;
            int cn = 0;    // the crossing number counter
            // loop through all edges of the polygon
            for (int i = 0; i < n; i++)
            {   // edge from V[i] to V[i+1]
                // The half-open rule (<= on one end, > on the other) counts a vertex lying exactly
                // on the ray once, not twice, and skips horizontal edges, so the division below
                // never divides by zero.
                if (
                    ((V[i].y <= P.y) && (V[i + 1].y > P.y))    // an upward crossing
                    || ((V[i].y > P.y) && (V[i + 1].y <= P.y))
                    )
                {// a downward crossing
                    // compute the actual edge-ray intersect x-coordinate
                    double vt = (double)(P.y - V[i].y) / (V[i + 1].y - V[i].y);
                    // Only crossings strictly to the right of P count; for example, a square from
                    // 0 to 2 tested at (1,1) gives one crossing at x = 2, so it is inside.
                    if (P.x < V[i].x + vt * (V[i + 1].x - V[i].x)) // P.x < intersect
                        ++cn;   // a valid crossing of y=P.y right of P.x
                }
            }
            // Only the lowest bit is kept, so the result is always 0 or 1, whatever the crossing
            // count.
            return cn & 1;    // 0 if even (out), and 1 if odd (in)
        }

        /// <summary>
        /// Winding number test for a point in a polygon.
        /// V holds the vertex points of a closed polygon with V[n] = V[0].
        /// Returns the winding number, which is 0 only when the point is outside.
        /// </summary>
        public static int wn_PnPoly(Vect2 P, List<Vect2> V)
        {
            // Same closed-polygon rule as the crossing test: V[n] must equal V[0].
            int n = V.Count - 1;
            int wn = 0;    // the  winding number counter
            // loop through all edges of the polygon
            for (int i = 0; i < n; i++)
            {   // edge from V[i] to  V[i+1]
                if (V[i].y <= P.y)
                {          // start y <= P.y
                    if (V[i + 1].y > P.y)      // an upward crossing
                    {
                        // An upward edge adds one turn only when P lies strictly left of it; a
                        // point exactly on the edge gives 0 and is not counted.
                        if (isLeft(V[i], V[i + 1], P) > 0)  // P left of  edge
                        {
                            ++wn;            // have  a valid up intersect
                        }
                    }
                }
                else
                {                        // start y > P.y (no test needed)
                    if (V[i + 1].y <= P.y)     // a downward crossing
                    {
                        // A downward edge takes one turn away only when P lies strictly right of
                        // it, so clockwise polygons give negative counts.
                        if (isLeft(V[i], V[i + 1], P) < 0)  // P right of  edge
                        {
                            --wn;            // have  a valid down intersect
                        }
                    }
                }
            }
            // The sign follows the winding direction, so callers should test for non-zero, not for
            // greater than zero.
            return wn;
        }

        private static int isLeft(Vect2 P0, Vect2 P1, Vect2 P2)
        {
            // This is the sign of the cross product of (P1 - P0) and (P2 - P0): +1 left, -1 right,
            // 0 on the line.
            return Math.Sign((P1.x - P0.x) * (P2.y - P0.y) - (P2.x - P0.x) * (P1.y - P0.y));
        }
    }
}
