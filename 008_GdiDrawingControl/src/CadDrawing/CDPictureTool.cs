/*
 * Places an image as a picture element at _firstPoint and ends at once, with no mouse handling of
 * its own. On activation, if a picture is set, it builds a graphics resource holding an image
 * brush and four pens. It then creates the picture with the chosen anchor and runs the placement
 * through a batch command. Without a picture it only terminates.
 */
using VisualDrawing;
using System.Drawing;
using GdiDrawingControl.CadDrawing.Commands;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace GdiDrawingControl.CadDrawing
{
	public class CDPictureTool : CadDrawingTool
	{
		#region Inner Types
		public enum PictureAnchor
		{
			Center,
			LeftTop
		}
		#endregion

		private Image _picture;
		private PictureAnchor _anchor;

		#region Properties
		public Image Picture
		{
			get { return _picture; }
			set { _picture = value; }
		}

		public PictureAnchor Anchor
		{
			get { return _anchor; }
			set { _anchor = value; }
		}
		#endregion

		public CDPictureTool(ApplicationExecute appExec)
			: base(appExec)
		{
			_name = "Picture";
			_type = CDTools.Picture;
		}

		internal override void OnActivate()
		{
			if (_picture != null)
			{
				// The four pens fill the resource's contour and three feedback slots; all are
				// solid with width 1.
				VisualPen contourPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Normal);
				VisualPen feedbackStrongColor = new VisualPen(Vect4.Green, 1, VisualPen.LineStyles.Normal);
				VisualPen feedbackLightColor = new VisualPen(new Vect4(0, 0, 0.8, 1), 1, VisualPen.LineStyles.Normal);
				VisualPen feedbackDottedColor = new VisualPen(Vect4.Red, 1, VisualPen.LineStyles.Normal);

				VisualBrush newBrush = new VisualBrush(_picture);
				VisualGraphicsResource gr = mDrawing.Factory.GetGraphicsResource();
				gr.SetPens(contourPen, feedbackStrongColor, feedbackLightColor, feedbackDottedColor);
				gr.SetBrush(newBrush);

				PlacePictureCommand com = new PlacePictureCommand(
					mDrawing.Factory.GetVisualPicture(_layer, _drawingPriority, gr, _firstPoint, AnchorToAlign(_anchor)), mDrawing);

				mApplicationExecute(new BatchCommand(com));
			}

			Terminate();
		}

		/// <summary>
		/// Maps the tool's anchor to the element's alignment; any value other than Center falls
		/// back to LeftTop.
		/// </summary>
		private VisualDrawing.Elements.VisualPicture.Align AnchorToAlign(PictureAnchor anchor)
		{
			switch (anchor)
			{
				case PictureAnchor.Center:
					return VisualDrawing.Elements.VisualPicture.Align.Center;
				default:
					return VisualDrawing.Elements.VisualPicture.Align.LeftTop;
			}
		}
	}
}
