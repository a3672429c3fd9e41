/*
 * Builds a dimension annotation between two points as a symbol made of child elements: the
 * measured line, an optional pair of end markings, and a text label showing the measured length.
 * The constructor checks the sizes and orders the endpoints. It then derives the unit direction u
 * and its normal v, and adds the line, the endings picked by the ending type, and the rotated
 * label to the inherited collection. CreateEndingSymbolDin and Convert read the readonly arrow
 * size and unit, so the constructor assigns those before calling them. After construction, later
 * transforms update only the stored endpoints.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
	public class VisualDimension : VisualSymbol
	{
		/// <summary>
		/// Aliases share values with the main members, so Arrow, Arrows and OutwardArrow compare
		/// equal, and the Din case in the constructor also handles Line and DIN.
		/// </summary>
		public enum EndingTypes
		{
			None,
			OutwardArrow,
			Din,

			// The grid manager's name for the DIN tick ending.
			Line = Din,

			// The names the RenviRen documentation dimensions use.
			Arrow = OutwardArrow,
			Arrows = OutwardArrow,
			DIN = Din
		}

		#region Private fields

		/// <summary>
		/// Set once in the constructor before the endings are built; it is the arrow length along
		/// the line and the base for the tick half-length.
		/// </summary>
		private readonly double mArrowSize;
		private readonly string mUnit;

		#endregion

		#region Protected fields

		/// <summary>
		/// Kept ordered by the constructor so that, after the first swap, start has the smaller x
		/// within the comparer's tolerance.
		/// </summary>
		protected Vect2 mStart;
		protected Vect2 mEnd;

		#endregion

		#region Public properties

		public Vect2 Start => mStart;
		public Vect2 End => mEnd;

		#endregion

		#region Initialize and Release

		internal VisualDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, 
			Vect2 pStart, Vect2 pEnd, Vect2 pOptionalTarget, EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, 
			string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory, bool pIsMetric = true)
			: base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
		{
			Validator.Check(pDevice, "pDevice");
			Validator.Check(pFactory, "pFactory");
			VisualValidator.CheckPen(pRsc, "pRsc");
			VisualValidator.CheckBrush(pRsc, "pRsc");
			VisualValidator.CheckFont(pRsc, "pRsc");
			// Arrow angles are capped at 45 degrees, so the arrow half-width arrowSize*tan(angle)
			// never exceeds the arrow length; 0 gives a zero-width arrow.
			if (pTextSize <= 0.0) throw new ArgumentException("pTextSize parameter must be greater than 0.");
			if (pArrowSize <= 0.0) throw new ArgumentException("pArrowSize parameter must be greater than 0.");
			if (pArrowAngle < 0.0 || pArrowAngle > 45.0) throw new ArgumentException("pArrowAngle must take it's values from the interval [0, 45] (in degree).");
			if (pUnitInPixels <= 0.0) throw new ArgumentException("pUnitInPixels parameter must be greater than 0.");

			mStart = pStart;
			mEnd = pEnd;

			// A start and end that coincide within tolerance would give a zero-length line, so the
			// end is replaced by pOptionalTarget.
			if (ApproximateComparer.Default.Equals(ref pStart, ref pEnd))
			{
				mEnd = pOptionalTarget;
			}

			// The first swap puts the endpoint with the smaller x first, so the label direction u
			// points toward increasing x.
			var isSwapped = ApproximateComparer.Default.IsGreater(mStart.x, mEnd.x);
			if (isSwapped)
			{
				var tmp = mStart;
				mStart = mEnd;
				mEnd = tmp;
			}

			isSwapped = false;
			// A second swap applies only when the angle minus this constant falls in the narrow
			// window (-1e-5, about 0.157) and start lies above end in y.
			var ang = (mEnd - mStart).Angle - 4.71238898038469;
			if (ang > -1E-5 && ang < 0.15707963267948966 && mStart.y > mEnd.y)
			{
				isSwapped = true;
			}

			if (isSwapped)
			{
				var tmp = mStart;
				mStart = mEnd;
				mEnd = tmp;
			}

			// The arrow size must be stored before CreateEndingSymbolDin runs, because that method
			// reads mArrowSize.
			mArrowSize = pArrowSize;
			var arrAngle = BaseMath.Deg2Rad(pArrowAngle);
			mUnit = pUnit;

			var vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, mStart, mEnd);
			mCollection.AddElement(vLine);

			var dist = Vect2.Distance(ref mStart, ref mEnd);
			// u is the unit direction from start to end and v is u turned a quarter turn; every
			// ending and the label are placed in this frame.
			var u = Vect2.Normalize(mEnd - mStart);
			var v = new Vect2(-u.y, u.x);
			var tanA = System.Math.Tan(arrAngle);

			switch (pEndingType)
			{
				case EndingTypes.Din:
					CreateEndingSymbolDin(pFactory, pRsc, tanA, u, v);
					break;

				case EndingTypes.OutwardArrow:
					var outgoingArr = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					var lst = new List<VisualCurve>();

					var p = mStart;
					// Arrow triangle: the tip is at the endpoint and the base corners lie
					// mArrowSize inward along u, ±mArrowSize*tanA along v; with size 10 and 20
					// degrees the half-width is about 3.64.
					var p11 = mStart + mArrowSize * u + (mArrowSize * tanA) * v;
					var p12 = mStart + mArrowSize * u - (mArrowSize * tanA) * v;

					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p, p11);
					lst.Add(vLine);
					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p11, p12);
					lst.Add(vLine);
					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p12, p);
					lst.Add(vLine);

					outgoingArr.SetMainContour(lst);
					mCollection.AddElement(outgoingArr);
					outgoingArr = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					lst = new List<VisualCurve>();

					p = mEnd;
					// Mirror of the start arrow: the base lies inward from the end, along -u, so
					// both tips point away from the segment.
					p11 = mEnd -mArrowSize * u + (mArrowSize * tanA) * v;
					p12 = mEnd - mArrowSize * u - (mArrowSize * tanA) * v;

					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p, p11);
					lst.Add(vLine);
					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p11, p12);
					lst.Add(vLine);
					vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p12, p);
					lst.Add(vLine);

					outgoingArr.SetMainContour(lst);
					mCollection.AddElement(outgoingArr);
					break;
			}

			// The measured value is taken from the original pStart and pEnd divided by
			// pUnitInPixels, not from the reordered or replaced endpoints; for a length of 500 at
			// 2 pixels per unit the value is 250.
			var converted = Convert((pEnd - pStart).Length / pUnitInPixels, pNumberFormat, pIsMetric);
			// The label anchor is the midpoint of the line, shifted pOffset along the normal; the
			// matrix built from u and v then turns the text to follow the line.
			var location = mStart + dist * 0.5 * u + pOffset * v;
			var tx = pFactory.GetVisualText(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, converted, location, pTextSize, VisualText.Align.BottomCenter, pDevice);
			tx.ExecuteTransform(new Matrix3x3(u, v));
			mCollection.AddElement(tx);
		}

		#endregion

		#region Overrides of VisualDrawingElement

		/// <summary>
		/// Only a transform change moves the stored endpoints through the current Transform; other
		/// change kinds leave them as they are.
		/// </summary>
		protected override void UpdateGeometry(GeometryChange inGeometryChange)
		{
			if (inGeometryChange == GeometryChange.Transform)
			{
				mStart = Transform.HomogeneTransform(mStart);
				mEnd = Transform.HomogeneTransform(mEnd);
			}
		}

		#endregion

		#region Protected implementation details

		/// <summary>
		/// Draws a tick mark at each endpoint: a cross line of half-length mArrowSize*tanAngle
		/// along v, a slanted stroke through the endpoint, and a short stub that runs outward past
		/// the end of the line.
		/// </summary>
		protected void CreateEndingSymbolDin(VisualDrawingFactory pFactory, VisualGraphicsResource pRsc,
			double tanAngle, Vect2 uWorld, Vect2 vWorld)
		{
			var outgoingArr = pFactory.GetVisualSymbol(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);

			var p = mStart;
			var p11 = mStart + mArrowSize * tanAngle * vWorld;
			var p12 = mStart - mArrowSize * tanAngle * vWorld;

			// With mArrowSize 19, interim is 10, so the slanted stroke reaches 10 units along u on
			// either side of the endpoint.
			var interim = mArrowSize / 1.9;
			var pm = mStart + interim * uWorld + interim * tanAngle * vWorld;
			var pn = mStart - interim * uWorld - interim * tanAngle * vWorld;
			// At the start the stub extends toward -u, and at the end toward +u, so both stubs
			// point away from the measured segment.
			var pp = mStart - interim * uWorld;

			var vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p11, p12);
			outgoingArr.Collection.AddElement(vLine);
			vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, pm, pn);
			outgoingArr.Collection.AddElement(vLine);
			vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p, pp);
			outgoingArr.Collection.AddElement(vLine);
			mCollection.AddElement(outgoingArr);

			outgoingArr = pFactory.GetVisualSymbol(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);

			p = mEnd;
			p11 = mEnd + mArrowSize * tanAngle * vWorld;
			p12 = mEnd - mArrowSize * tanAngle * vWorld;

			interim = mArrowSize / 1.9;
			pm = mEnd + interim * uWorld + interim * tanAngle * vWorld;
			pn = mEnd - interim * uWorld - interim * tanAngle * vWorld;
			pp = mEnd + interim * uWorld;

			vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p11, p12);
			outgoingArr.Collection.AddElement(vLine);
			vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, pm, pn);
			outgoingArr.Collection.AddElement(vLine);
			vLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, outgoingArr, Matrix3x3.Identity, pRsc, p, pp);
			outgoingArr.Collection.AddElement(vLine);
			mCollection.AddElement(outgoingArr);
		}

		/// <summary>
		/// In metric mode the unit is appended to the composite format string, so "{0:F2}" with
		/// unit "mm" and 12.5 gives "12.50 mm".
		/// </summary>
		protected string Convert(double value, string numberFormat, bool isMetric)
		{

			if (isMetric)
			{
				if (!string.IsNullOrEmpty(mUnit))
				{
					numberFormat += " " + mUnit;
				}
				return string.Format(numberFormat, value);
			}

			// The imperial branch treats the value as millimetres, using 304.8 per foot and 25.4
			// per inch.
			const double ft = 304.8;
			const double inch = 25.4;

			// The feet count is truncated and the remainder becomes inches; 1000 gives 3 feet,
			// with 85.6 left over, which is 3.37 inches, so the result is 3'3.37".
			var numFt = (int)(value / ft);
			var numIn = (value - numFt * ft) / inch;

			var lengthText = "";

			if (!ApproximateComparer.Default.IsZero(numFt))
			{
				lengthText = numFt + "'";
			}

			// A zero part is left out entirely, so a value near zero yields an empty string.
			if (!ApproximateComparer.Default.IsZero(numIn))
			{
				// Whole inch counts are printed without decimals; any other count is printed with
				// two decimals.
				if (ApproximateComparer.Default.Equals(System.Math.Round(numIn), numIn))
				{
					lengthText += numIn.ToString("0.") + "\"";
				}
				else
				{
					lengthText += numIn.ToString("0.00") + "\"";
				}
			}

			return lengthText;
		}

		#endregion

		#region Accept the visitor

		public override void Accept(IVisualDrawingVisitor visitor)
		{
			visitor.Visit(this);
		}

		#endregion

	}
}
