/*
 * Builds one outline polygon for a boundary edge from four lengths and an angle, entirely in the
 * constructor. After the lengths are defaulted, BuildShape places six points: p1 and p4 on the Y
 * axis, p0 and p2 leaning left and right from p1 by half the angle, and p3 and p5 closing the
 * shape by line intersection. Consecutive duplicates are then dropped, and the result becomes the
 * only entry of Shape.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using System;
using System.Collections.Generic;

namespace Framework3D.VirtualDatabase
{
    /// <summary>
    /// EdgeBasicContour erzeugt die Kontur einer Berandungskante aus 4 Längen (lengthRight, lengthLeft, lengthInner, lengthOuter)
    /// und 1 Winkelangabe (alpha).
    /// </summary>   
    public class EdgeBasicContour
    {
        private double lengthRight;
        private double lengthLeft;
        private double lengthInner;
        private double lengthOuter;
        private double alpha;
        private List<List<Vect2F>> polygonList;
        public EdgeBasicContour(double dL, double dR, double dI, double dO, double dA)
        {
            polygonList = new List<List<Vect2F>>();
            // Wenn die gewünschte Länge negativ wird setze auf 5.- mm
            if (dL <= 0.01 && dR <= 0.01)
            {
                lengthRight = 5.0;
                lengthLeft = 5.0;
            }
            else
            {
                lengthRight = dR;
                lengthLeft = dL;
            }

            if (dI <= 0.01 && dO <= 0.01)
            {
                lengthInner = 5.0;
                lengthOuter = 5.0;

            }
            else
            {
                lengthInner = dI;
                lengthOuter = dO;
            }
            alpha = dA;
            BuildShape();
        }
        public double Right
        {
            get { return this.lengthRight; }
        }
        public double Left
        {
            get { return this.lengthLeft; }
        }
        public double Top
        {
            get { return this.lengthInner; }
        }
        public double Bottom
        {
            get { return this.lengthOuter; }
        }
        public double Alpha
        {
            get { return this.alpha; }
        }
        public List<List<Vect2F>> Shape
        {
            get { return polygonList; }
        }
        private void BuildShape()
        {
            Vect2[] p = new Vect2[6];
            double m1, m2, b1, b2;
            int MAXSLOP = 1000000;
            double da;
            // Alpha at or below 0.1 gives da = 0.1, otherwise da is alpha / 2, so a zero or
            // negative alpha never gives a zero sine in the divisions below.
            if (alpha <= 0.1)
            {
                da = 0.1;
            }
            else
            {
                da = alpha / 2.0;
            }

            double dSin = System.Math.Sin(da);
            double dCos = System.Math.Cos(da);

            p[1].x = 0.0;
            // Dividing by the sine puts the lines through p1 and p4 with direction (sin, cos) at
            // exactly lengthOuter and lengthInner from the origin.
            p[1].y = (-lengthOuter) / dSin;

            p[4].x = 0.0;
            p[4].y = lengthInner / dSin;

            // A lengthLeft at or below 0.01 collapses p0 onto p1; the same holds for lengthRight
            // and p2.
            if (lengthLeft <= 0.01)
            {
                p[0].x = p[1].x;
                p[0].y = p[1].y;
            }
            else
            {
                p[0].x = p[1].x - lengthLeft * dSin;
                p[0].y = p[1].y + lengthLeft * dCos;
            }
            if (lengthRight <= 0.01)
            {
                p[2].x = p[1].x;
                p[2].y = p[1].y;
            }
            else
            {
                p[2].x = p[1].x + lengthRight * dSin;
                p[2].y = p[1].y + lengthRight * dCos;
            }


            // Berechnung Punkt P(3)
            if (lengthRight <= 0.01)
            {
                p[3].x = p[4].x;
                p[3].y = p[4].y;
            }
            else
            {
                // p3 is where the line through p4 parallel to p1–p2 meets the perpendicular
                // through p2, with MAXSLOP used when m1 is zero. Example: da = π/6, lengthOuter =
                // lengthInner = 1 and lengthRight = 2 give p1 = (0, -2), p4 = (0, 2), p2 ≈ (1,
                // -0.27), m1 ≈ 1.73, m2 ≈ -0.58 and x ≈ -0.73.
                m1 = (p[2].y - p[1].y) / (p[2].x - p[1].x);
                b1 = p[4].y - m1 * p[4].x;
                if (m1 != 0.0)
                {
                    m2 = -1.0 / m1;
                }
                else
                {
                    m2 = MAXSLOP;
                }
                b2 = p[2].y - m2 * p[2].x;
                p[3].x = (b2 - b1) / (m1 - m2);
                // A negative x lies left of the axis, so p3 is pinned at x = 0 on the parallel
                // line, which is p4 itself because b1 equals p4.y; the example above ends here.
                if (p[3].x < 0.0)
                {
                    p[3].x = 0.0;
                    p[3].y = b1;
                }
                else
                {
                    p[3].y = m1 * p[3].x + b1;
                }
            }


            // Berechnung Punkt P(5)
            if (lengthLeft <= 0.01)
            {
                p[5].x = p[4].x;
                p[5].y = p[4].y;
            }
            else
            {
                // Mirrors the p3 step for the left side, clamping positive x instead.
                m1 = (p[0].y - p[1].y) / (p[0].x - p[1].x);
                b1 = p[4].y - m1 * p[4].x;

                if (m1 != 0.0)
                {
                    m2 = -1.0 / m1;
                }
                else
                {
                    m2 = MAXSLOP;
                }
                b2 = p[0].y - m2 * p[0].x;
                p[5].x = (b2 - b1) / (m1 - m2);
                if (p[5].x > 0.0)
                {
                    p[5].x = 0.0;
                    p[5].y = b1;
                }
                else
                {
                    p[5].y = m1 * p[5].x + b1;
                }
            }
            // Für den Fall einer symmetrischen Berandungsfläche....
            if (p[3].x == 0.0 && p[5].x == 0.0)
            {
                // When both sides sit on the axis, all three axis points take the lower of the p3
                // and p5 heights.
                if (p[3].y >= p[5].y)
                {
                    p[3].y = p[5].y;
                    p[4].y = p[5].y;
                }
                else
                {
                    p[4].y = p[3].y;
                    p[5].y = p[3].y;
                }
            }
            List<Vect2F> res = new List<Vect2F>();
            res.Add(new Vect2F((float)p[0].x, (float)p[0].y));
            int cnt;
            for (int i = 1; i < 6; i++)
            {

                Vect2F ok = new Vect2F((float)p[i].x, (float)p[i].y);
                // Skipping a point equal to the last one kept removes collapsed corners; the last
                // point is never compared with the first.
                if (ok != res[res.Count - 1])
                {
                    res.Add(ok);
                }

            }
            do
            {
                cnt = res.Count;
            } while (res.Count != cnt);



            polygonList.Add(res);
        }
    }
}
