/*
 * Builds an angle dimension as a group of child elements added to mCollection: a circular arc of
 * radius pRadius around pCenter, a triangular arrow at each end of that arc, and a text label
 * giving the sweep in degrees. Everything is computed once in the constructor. Each child is made
 * by pFactory with this element as parent and an identity transform, so only this element's own
 * transform places the group. Angles arrive in degrees; the arc receives them unchanged, while the
 * arrow and text geometry works in radians.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements {
	public class VisualAngleDimension : VisualSymbol {
		public enum EndingTypes { OutwardArrow }

		internal VisualAngleDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc,
			Vect2 pCenter, double pRadius, double pStartAngle, double pSweepAngle, EndingTypes pEndingType, double pOffset,
			double pTextSize, double pArrowSize, double pArrowAngle, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory)
			: base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) {
				Validator.Check(pDevice, "pDevice");
				Validator.Check(pFactory, "pFactory");
				VisualValidator.CheckPen(pRsc, "pRsc");
				VisualValidator.CheckBrush(pRsc, "pRsc");
				VisualValidator.CheckFont(pRsc, "pRsc");
				// A radius of exactly 0 passes this check and gives a degenerate arc, with both
				// arrow apexes at pCenter.
				if(pRadius < 0d) throw new ArgumentException("pRadius must be greater than 0.");
				if(pTextSize <= 0d) throw new ArgumentException("pTextScale parameter must be greater than 0.");
				if(pArrowSize <= 0d) throw new ArgumentException("pArrowSize parameter must be greater than 0.");
				if(pArrowAngle < 0d || pArrowAngle > 45d) throw new ArgumentException("pArrowAngle must take it's values from the interval [0, 45] (in degree).");
				// A sweep that is approximately zero is replaced by 1 degree so the arc's two ends
				// differ; the label then reads 1°.
				if(ApproximateComparer.Default.IsZero(pSweepAngle))
					pSweepAngle = 1;
				double realTextSize = pTextSize, realArrowSize = pArrowSize;
				double realArrowAngle = BaseMath.Deg2Rad(pArrowAngle);
				double realStartAngle = BaseMath.Deg2Rad(pStartAngle);
				double realSweepAngle = BaseMath.Deg2Rad(pSweepAngle);
				// The arc factory gets the degree values pStartAngle and pSweepAngle, while the
				// radian copies above serve only the arrow and text geometry.
				var earc = pFactory.GetVisualEllipticalArc(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, 
					pCenter, pRadius, pRadius, pStartAngle, pSweepAngle);
				mCollection.AddElement(earc);

				//Visual(Line/Arrow)Head
				#region Visual(Line/Arrow)Head
					// Generators of arrow-head polyline
					var tan = Math.Tan(realArrowAngle);
					var endDir = new Vect2(Math.Cos(realStartAngle), Math.Sin(realStartAngle));
					// endNormal is endDir turned a quarter clockwise, so -endNormal is the
					// counter-clockwise tangent at the start point.
					var endNormal = new Vect2(endDir.y, -endDir.x);
					var endPoint = endDir * pRadius + pCenter;
						
					var shape = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					var contours = new List<VisualCurve>();
					var p1 = endPoint;
					// The apex p1 is the arc's start point, and the base p2–p3 lies one arrow size
					// along -endNormal, spanning ±size·tan(angle) radially. For example, size 10
					// and angle 15° give a base about 5.36 wide.
					var p2 = endPoint - realArrowSize * endNormal + realArrowSize * tan * endDir;
					var p3 = endPoint - realArrowSize * endNormal - realArrowSize * tan * endDir;
					VisualCurve tmp = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p1, p2);
					contours.Add(tmp);
					tmp = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p2, p3);
					contours.Add(tmp);
					tmp = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p3, p1);
					contours.Add(tmp);
					shape.SetMainContour(contours);
					mCollection.AddElement(shape);
				#endregion

				//Visual(Line/Arrow)Tail
				#region Visual(Line/Arrow)Tail

					// Generators of arrow-tail polyline
					var tan2 = Math.Tan(realArrowAngle);
					var endDir2 = new Vect2(Math.Cos(realStartAngle + realSweepAngle), Math.Sin(realStartAngle + realSweepAngle));
					var endNormal2 = new Vect2(endDir2.y, -endDir2.x);
					var endPoint2 = endDir2 * pRadius + pCenter;
						
					var shape2 = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					var contours2 = new List<VisualCurve>();
					var p12 = endPoint2;
					// This mirrors the start arrow, with the base along +endNormal2, the clockwise
					// tangent at the arc's end. For a positive sweep, both bases therefore lie
					// toward the inside of the arc.
					var p22 = endPoint2 + realArrowSize * endNormal2 + realArrowSize * tan2 * endDir2;
					var p32 = endPoint2 + realArrowSize * endNormal2 - realArrowSize * tan2 * endDir2;
					VisualCurve tmp2 = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p12, p22);
					contours2.Add(tmp2);
					tmp2 = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p22, p32);
					contours2.Add(tmp2);
					tmp2 = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, p32, p12);
					contours2.Add(tmp2);
					shape2.SetMainContour(contours2);
					mCollection.AddElement(shape2);
				#endregion

				//VisualText
				#region VisualText
					//Measured angle (In degree)
					string angleText = string.Format("{0:0.##}°", pSweepAngle);

					//Text (Angle) unit direction vector + Text (Angle) direction vector
					double textAngle = realStartAngle + .5 * realSweepAngle;
					var textDir = new Vect2(Math.Cos(textAngle), Math.Sin(textAngle));
					var textNormal = new Vect2(textDir.y, -textDir.x);
					
					// The anchor starts on the arc at the mid-angle and is shifted pOffset along
					// textNormal, the tangent there.
					Vect2 pos = textDir * pRadius + pCenter + pOffset * textNormal;
					VisualText text = pFactory.GetVisualText(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, angleText, pos, realTextSize, pDevice);
					// Uses the size the factory measured to move back half the text width along
					// the tangent and one text height outward along textDir.
					text.Position = text.Position - .5 * text.Width * textNormal + text.Height * textDir;

					text.SizeMultiplier *= realTextSize;

					Vect2 id = text.Position;
						
					// Wrapping the basis matrix in translations to and from the current position
					// turns the label about that point rather than the origin. The three calls
					// must stay in this order.
					text.ExecuteTransform(Matrix3x3.CreateTranslation(-id));
					text.ExecuteTransform(new Matrix3x3(textNormal, textDir));
					text.ExecuteTransform(Matrix3x3.CreateTranslation(id));
					mCollection.AddElement(text);
				#endregion
		}

		public override void Accept(IVisualDrawingVisitor visitor) { visitor.Visit(this); }
	}
}
