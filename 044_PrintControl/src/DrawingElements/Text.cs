/*
 * Builds a symbol that holds a single text element. The text's position and rotation become that
 * element's own transform, and the text is centered on the given point.
 */
using System;
using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using VisualDrawing.Geom;
namespace PrintControl.DrawingElements
{
	internal class Text :
		VisualSymbol
	{
		public Text(
			Guid pLayerId,
			int pDrawingPriority,
			VisualDrawingElement pParent,
			VisualGraphicsResource pRsc,
			VisualDrawingDevice pDevice,
			VisualDrawingFactory pFactory,
			string pText,
			Vect2 pPosition,
			double pTextSize,
			double pRotate,
			Matrix3x3 pTranMat)
			: base(Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTranMat, pRsc)
		{
			Validator.Check(pDevice, "pDevice");
			Validator.Check(pFactory, "pFactory");

			// The resource is checked for a pen, a brush and a font before the text element is
			// built from it.
			VisualValidator.CheckPen(pRsc, "pRsc");
			VisualValidator.CheckBrush(pRsc, "pRsc");
			VisualValidator.CheckFont(pRsc, "pRsc");

			// The offset is Vect2.Zero because the position is already in the affine transform;
			// center alignment centers the text on pPosition.
			VisualText visualText = pFactory.GetVisualText(
				pLayerId,
				mDrawingPriority,
				this,
				Matrix3x3.CreateAffineTransform(pPosition, pRotate),
				pRsc,
				pText,
				Vect2.Zero,
				pTextSize,
				VisualText.Align.Center,
				pDevice);

			// The symbol passes itself as the text's parent and keeps the text in its own
			// collection.
			mCollection.AddElement(visualText);

		}
	}
}
