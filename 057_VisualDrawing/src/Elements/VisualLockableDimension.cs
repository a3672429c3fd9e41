/*
 * Extends a linear dimension with a circular marker at the midpoint between its start and end
 * points, sized by the arrow size. The constructor hands every dimension argument to the base,
 * then stores the midpoint, the radius and the lock state. It adds one shape to mCollection whose
 * outline is a full 0–360 elliptical arc. The lock state at construction decides that shape's
 * resource: pRsc when unlocked, or a separate black-pen, red-brush resource when locked.
 */
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;
using System;
using System.Collections.Generic;

namespace VisualDrawing.Elements
{
    public class VisualLockableDimension : VisualDimension
    {
        /// <summary>
        /// Midpoint of pStart and pEnd, so (0,0) and (10,4) give (5,2). Nothing here recomputes it
        /// after construction.
        /// </summary>
        private Vect2 mMiddle;
        /// <summary>
        /// Set equal to pArrowSize, so the marker scales with the arrowheads.
        /// </summary>
        private double mCircleRadius;
        private bool mLocked;

        public Vect2 Middle {
            get {
                return mMiddle;
            }
        }

        public double CircleRadius {
            get {
                return mCircleRadius;
            }
        }

        public bool Locked {
            get {
                return mLocked;
            }
            // This setter only stores the flag; the marker shape and its colours are chosen once,
            // in the constructor.
            set {
                mLocked = value;
            }
        }

        /// <summary>
        /// A dimension with a circle marker at its middle.
        /// When locked, the marker circle is filled red.
        /// </summary>
        internal VisualLockableDimension(Guid pId, Guid pLayerId, int pDrawingPriority,
            VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
            Vect2 pStart, Vect2 pEnd, Vect2 pOptionalTarget, EndingTypes pEndingType, bool pLocked, 
            double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, 
            string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, 
            pStart, pEnd, pOptionalTarget, pEndingType, pOffset, pTextSize, 
            pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, pFactory, true) {
            
                this.mMiddle = new Vect2((pStart.x + pEnd.x) / 2, (pStart.y + pEnd.y) / 2);
                this.mCircleRadius = pArrowSize;
                this.mLocked = pLocked;

                // A full circle given as 0 to 360 degrees. Both branches below use it as the
                // single contour of their shape.
                VisualEllipticalArc outEllipticArc = pFactory.GetVisualEllipticalArc(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, pRsc, mMiddle, mCircleRadius, mCircleRadius, 0d, 360d);
                
                if (pLocked == false) {
                    VisualShape outCircle = pFactory.GetVisualShape(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, pRsc);
                    outCircle.SetMainContour(new List<VisualCurve>() { outEllipticArc });
                    this.mCollection.AddElement(outCircle);
                }
                else {
                    // The locked marker gets its own resource instead of pRsc, so only this shape
                    // takes the black pen and the red fill.
                    VisualGraphicsResource middleCircleRsc = pFactory.GetGraphicsResource();

                    var pen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                    var brush = new VisualBrush(Vect4.Red, VisualBrush.FillStyles.Solid);
                    middleCircleRsc.SetBrush(brush);
                    middleCircleRsc.SetPen(pen);

                    VisualShape middleCircle = pFactory.GetVisualShape(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, middleCircleRsc);
                    middleCircle.SetMainContour(new List<VisualCurve>() { outEllipticArc });
                    this.mCollection.AddElement(middleCircle);
                }
            }

        public override void Accept(IVisualDrawingVisitor visitor) {
                visitor.Visit(this);
        }
    }
}
