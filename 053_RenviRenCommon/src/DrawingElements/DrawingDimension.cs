using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt;
using Welnevan.Commands;
using System.Drawing;
namespace RenviRen.Common.DrawingElements
{
	/// <summary>
	/// A measured dimension: a line between two points, two arrow or DIN endings, a centred length
	/// label and leader lines, all placed as children of this symbol.
	/// </summary>
	public class DrawingDimension : VisualSymbol
	{

		#region private fields
		private Guid mLine;
		private Guid mEndingArrow1;
		private Guid mEndingArrow2;
		private Guid mEndingDin1;
		private Guid mEndingDin2;
		private Guid mText;
		private double mOffset;
		private double mArrowSize;
		private double mArrowAngle;
		private double mUnitInPixels;
		private string mUnit;
		private string mNumberFormat;
		private Vect2 mTransOffset;
		private Vect2 mPointOffset;
		private Vect2 mStart;
		private Vect2 mEnd;
		private Vect2 mStartOffset;
		private Vect2 mEndOffset;
		private bool mNeedSwitch;
		private VisualText mVisualText;

		#endregion private fields


		#region public properties (Start)

		/// <summary>
		/// Start and End give the caller's points back through mNeedSwitch, even though the
		/// children are drawn from the reordered mStart and mEnd.
		/// </summary>
		public Vect2 Start
		{
			get
			{
				if (mNeedSwitch)
					return mEnd;
				else
					return mStart;

			}
		}

		#endregion public properties (Start)


		#region public properties (End)

		public Vect2 End
		{
			get
			{
				if (mNeedSwitch)
					return mStart;
				else
					return mEnd;
			}
		}

		#endregion public properties (End)


		#region public properties (StartOffset)

		public Vect2 StartOffset
		{
			get
			{
				return mStartOffset;
			}
		}

		#endregion public properties (StartOffset)


		#region public properties (EndOffset)

		public Vect2 EndOffset
		{
			get
			{
				return mEndOffset;
			}
		}

		#endregion public properties (EndOffset)


		/// <summary>
		/// Length in units; mUnitInPixels is 1, so a distance of 250 reads as 250.
		/// </summary>
		public double Length
		{
			get
			{
				return (End - Start).Length / mUnitInPixels;
			}
		}

		/// <summary>
		/// The stored font size is the text size times DrawingText.FontSizeMultiplier, so the
		/// getter divides and the setter multiplies.
		/// </summary>
		public double TextSize
		{
			get
			{
				return mVisualText.GraphicsResource.VFont.Size / DrawingText.FontSizeMultiplier;
			}

			set
			{
				mVisualText.GraphicsResource.VFont.Size = value * DrawingText.FontSizeMultiplier;
				// Writing Text back to itself makes the label pick up the new font size.
				mVisualText.Text = mVisualText.Text;
				InvalidateBoundingBox();
			}
		}

		#region public constructors (DrawingDimension)

		// pStart - point, where the dimension shall start
		// pEnd - point, where the dimension shall end
		// pStartTextOffset - departure point for arrow pointed to start
		// pEndTextOffset - departure point for arrow pointed to end
		// pTransform - transformation for all drawing elements relative to the parent (not absolute position)
		// pRsc - pen and color to use for drawing
		// pEndingType - choice between Arrows and DIN symbols
		// pFactory - factory to create drawing elements


		public DrawingDimension(Guid pLayerId,
			int pDrawingPriority,
			VisualDrawingElement pParent,
			Matrix3x3 pTransform,
			VisualGraphicsResource pRsc,
			Vect2 pStart, Vect2 pEnd,
			Vect2 pStartTextOffset, Vect2 pEndTextOffset,
			VisualDimension.EndingTypes pEndingType,
			VisualDrawingDevice pDevice,
			VisualDrawingFactory pFactory,
			double pTextSize,
			double pTextSizeMultiplier)
			: base(Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
		{
			Validator.Check(pDevice, "pDevice");
			Validator.Check(pFactory, "pFactory");
			VisualValidator.CheckPen(pRsc, "pRsc");
			VisualValidator.CheckBrush(pRsc, "pRsc");
			VisualValidator.CheckFont(pRsc, "pRsc");

			mStartOffset = pStartTextOffset;
			mEndOffset = pEndTextOffset;

			// default parameter 
			mOffset = 0;
			// The arrow length is 100 drawing units, the half-angle is 45 degrees (tan = 1), and
			// the label reads as a whole number followed by "mm".
			mArrowSize = 100;
			mArrowAngle = BaseMath.Deg2Rad(45);
			mUnitInPixels = 1.0;
			mUnit = "mm";
			mNumberFormat = "{0:0}";

			mStart = pStart;
			mEnd = pEnd;
			// Coincident points move mEnd to the origin so that the direction used below is
			// defined.
			if (ApproximateComparer.Default.IsZero(pStart - pEnd))
				mEnd = Vect2.Zero;

			// vector (offset-start), where offset defines the parallel line
			mTransOffset = pStartTextOffset - mStart;

			// shifted distance for resizing the interfering leaders 
			mPointOffset = Vect2.Normalize(mTransOffset) * 0.04;

			// First reorder so that mStart is the leftmost point.
			mNeedSwitch = mStart.x > mEnd.x;  // mStart shall be leftmost point

			// space the 2 points to start and end of the symbol and not vice versa
			if (mNeedSwitch)
			{
				Vect2 tempVect2 = mStart;
				mStart = mEnd;
				mEnd = tempVect2;
			}



			// start symbol not at top point, if mEnd is lower than mStart under an
			// angle near zero or slightly smaller than 90deg (1.571 rad)

			bool firstSwitch = mNeedSwitch;
			mNeedSwitch = false;

			// 4.712... is 3π/2, so anglediff is the direction angle measured from straight down.
			double anglediff = (mEnd - mStart).Angle - 4.71238898038469;

			// Points almost straight down (up to 0.157 rad, that is π/20 or 9 degrees, past
			// vertical) are swapped a second time. Start and End account for both swaps.
			if (anglediff > -0.00001 && anglediff < 0.15707963267948966 && mStart.y > mEnd.y)
				mNeedSwitch = true;


			// make sure that the top point is mStart in the end
			if (mNeedSwitch)
			{
				Vect2 tempVect2 = mStart;
				mStart = mEnd;
				mEnd = tempVect2;
			}
			mNeedSwitch = mNeedSwitch != firstSwitch;

			// The line is built in the unshifted coordinates and then moved by the leader vector.
			VisualLine workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this,
														Matrix3x3.Identity, pRsc, mStart, mEnd);

			mLine = workLine.Id;

			// move the symbol there where the user clicked to define the location
			workLine.ExecuteTransform(Matrix3x3.CreateTranslation(mTransOffset));

			mCollection.AddElement(workLine);

			// the distance / length of the dimension
			var HypothenuseLength = Vect2.Distance(mStart, mEnd);

			// normalized vector from mStart to mEnd
			var ix = Vect2.Normalize(mEnd - mStart);

			// normalized vector normal to ix
			var iy = new Vect2(-ix.y, ix.x);

			double tanAngle = Math.Tan(mArrowAngle); // see arrowsize

			// for drawing the ArrowHeads as a VisualShape
			List<VisualCurve> workList;

			switch (pEndingType)
			{
				case VisualDimension.EndingTypes.Arrows:
					VisualShape workVisualShape = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					mEndingArrow1 = workVisualShape.Id;
					workList = new List<VisualCurve>(3);

					Vect2 mpVertex1 = mStart;
					// The arrow tip is at the point, and the base lies 100 along the line,
					// ±100·tan45 = ±100 across it.
					Vect2 mpVertex2 = mStart + mArrowSize * ix + mArrowSize * tanAngle * iy;
					Vect2 mpVertex3 = mStart + mArrowSize * ix - mArrowSize * tanAngle * iy;

					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex1, mpVertex2);
					workList.Add(workLine);
					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex2, mpVertex3);
					workList.Add(workLine);
					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex3, mpVertex1);
					workList.Add(workLine);
					workVisualShape.SetMainContour(workList);

					// reverse symbol before transforming, if small distance
					if (Vect2.GetLength(pEnd - pStart) <= 2 * mArrowSize + 0.001)
					{
						workVisualShape.ExecuteTransform(Matrix3x3.CreateTranslation(mEnd - mStart));

						// reverse approachment line
						workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.CreateTranslation(mTransOffset),
							pRsc, mStart, mStart - mArrowSize * 4.0 / 3.0 * ix);

						mCollection.AddElement(workLine);
					}

					// move the symbol there where the user clicked to define the location
					workVisualShape.ExecuteTransform(Matrix3x3.CreateTranslation(mTransOffset));
					mCollection.AddElement(workVisualShape);


					workVisualShape = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
					mEndingArrow2 = workVisualShape.Id;
					workList = new List<VisualCurve>(3);

					mpVertex1 = mEnd;
					mpVertex2 = mEnd - mArrowSize * ix + mArrowSize * tanAngle * iy;
					mpVertex3 = mEnd - mArrowSize * ix - mArrowSize * tanAngle * iy;

					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex1, mpVertex2);
					workList.Add(workLine);
					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex2, mpVertex3);
					workList.Add(workLine);
					workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, workVisualShape, Matrix3x3.Identity, pRsc, mpVertex3, mpVertex1);
					workList.Add(workLine);
					workVisualShape.SetMainContour(workList);

					// reverse symbol before transforming, if small distance
					if (Vect2.GetLength(pEnd - pStart) <= 2 * mArrowSize + 0.001)
					{
						workVisualShape.ExecuteTransform(Matrix3x3.CreateTranslation(mStart - mEnd));

						// reverse approachment line
						workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this,
							Matrix3x3.CreateTranslation(mTransOffset), pRsc, mEnd, mEnd + mArrowSize * 4.0 / 3.0 * ix);

						mCollection.AddElement(workLine);
					}

					// move the symbol there where the user clicked to define the location
					workVisualShape.ExecuteTransform(Matrix3x3.CreateTranslation(mTransOffset));
					mCollection.AddElement(workVisualShape);
					break;

				case VisualDimension.EndingTypes.DIN:

					CreateEndingSymbolDin(pFactory, pRsc, tanAngle, ix, iy);

					break; //VisualDimension.EndingTypes.DIN

				default:
					// handling of no proper enum value selected
					break;
			}

			// The label uses the unswapped input points; the length is the same either way.
			string text = String.Format(mNumberFormat + " {1}", (pEnd - pStart).Length / mUnitInPixels, mUnit);

			// - adjust font size of drawin text
			pRsc.VFont.Size = pTextSize* DrawingText.FontSizeMultiplier;

			// paint the textsymbol

			// HypothenuseLength: the distance / length of the dimension (calculated above)
			// distances from point mStart to text point is half + vertical distance
			Vect2 tpoint = mStart + HypothenuseLength * 0.5 * ix + mOffset * iy;

			mVisualText = pFactory.GetVisualText(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, text, tpoint,
				pTextSizeMultiplier, VisualText.Align.ALI_CENTER, pDevice);

			mText = mVisualText.Id;

			// reorient symbol ix => ix to enhance readibility on top of screen / printout
	
			mVisualText.ExecuteTransform(new Matrix3x3(ix, iy));

            mVisualText.Position = mVisualText.Position + mTransOffset;

			mCollection.AddElement(mVisualText);

			// reverse (redraw) the parallel lines (leaders, visual aids), if leader letter location and vertices not in mind-distance aka dupont
			if (!pStart.ApproximateEquals(pStartTextOffset))
			{
				workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, pStart, pStartTextOffset);
				mCollection.AddElement(workLine);
			}

			if (!pEnd.ApproximateEquals(pEndTextOffset))
			{
				workLine = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, pEnd, pEndTextOffset);
				mCollection.AddElement(workLine);
			}

		}

		private void CreateEndingSymbolDin(VisualDrawingFactory pFactory, VisualGraphicsResource pRsc, double tanAngle, Vect2 uWorld, Vect2 vWorld)
		{
			// create 3 lines to form the DIN Norm for start/left ending
			VisualSymbol din1 = CreateSymbol(pFactory, pRsc);
			mEndingDin1 = din1.Id;

			// The DIN end is a cross-stroke 2·100·tan45 long across the line, a slanted stroke
			// about 52.6 long each way (100/1.9), and a short extension outward past the end.
			Vect2 vertex1 = mStart;
			Vect2 vertex2 = mStart + mArrowSize * tanAngle * vWorld;
			Vect2 vertex3 = mStart - mArrowSize * tanAngle * vWorld;
			double RoomForLetter = mArrowSize / 1.9;
			Vect2 vertex4 = mStart + RoomForLetter * uWorld + RoomForLetter * tanAngle * vWorld;
			Vect2 vertex5 = mStart - RoomForLetter * uWorld - RoomForLetter * tanAngle * vWorld;
			Vect2 vertex6 = mStart - RoomForLetter * uWorld;

			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex2, vertex3));
			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex4, vertex5));
			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex1, vertex6));
			din1.ExecuteTransform(Matrix3x3.CreateTranslation(mTransOffset)); // move the symbol there where the user clicked to define the location
			mCollection.AddElement(din1);


			// create 3 lines to form the DIN Norm for end/right end
			din1 = CreateSymbol(pFactory, pRsc);
			mEndingDin2 = din1.Id;

			vertex1 = mEnd;
			vertex2 = mEnd + mArrowSize * tanAngle * vWorld;
			vertex3 = mEnd - mArrowSize * tanAngle * vWorld;
			vertex4 = mEnd + RoomForLetter * uWorld + RoomForLetter * tanAngle * vWorld;
			vertex5 = mEnd - RoomForLetter * uWorld - RoomForLetter * tanAngle * vWorld;
			vertex6 = mEnd + RoomForLetter * uWorld;

			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex2, vertex3));
			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex4, vertex5));
			din1.Collection.AddElement(CreateLine(pFactory, mLayerId, din1, pRsc, vertex1, vertex6));
			din1.ExecuteTransform(Matrix3x3.CreateTranslation(mTransOffset)); // move the symbol there where the user clicked to define the location
			mCollection.AddElement(din1);
		}

		#endregion public constructors (DrawingDimension)


		private VisualLine CreateLine(VisualDrawingFactory pFactory, Guid pLayerId, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd)
		{
			return pFactory.GetVisualLine(pLayerId, mDrawingPriority, pParent, Matrix3x3.Identity, pRsc, pStart, pEnd);
		}

		private VisualSymbol CreateSymbol(VisualDrawingFactory pFactory, VisualGraphicsResource pRsc)
		{
			return pFactory.GetVisualSymbol(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
		}

	}
}
