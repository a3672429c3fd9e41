/*
 * Places a new text label at the point where the left mouse button is released. PlaceText shows
 * the text dialog with its size control hidden, forwards size changes through TextSizeChanged,
 * then maps the mouse position to world coordinates and adds a DrawingText through an
 * AddElementCommand handed to the application executor. TextSize starts at 5 and carries over from
 * one placement to the next.
 */
using System;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Common.DrawingElements;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Commands;
using VisualDrawing.Commands;
using System.Windows.Forms;
using RenviRen.Common.Forms;
using System.Drawing;
using GdiDrawingControl;
using DrawingResources = RenviRen.Common.Documentation.DrawingResourceLibrary;

namespace RenviRen.Common.DrawingTools
{
	public class TextTool : GdiDrawingTool
	{
		public event Action<double> TextSizeChanged;

		public int DrawingPriority { get; set; }
		public double TextSizeMultiplier { get; set; }
		public double TextSize { get; set; }
		public Guid TargetLayer { get; set; }
		private VisualSymbol Text { get; set; }

		public Point ControlScreenLocation { get { return GdiDrawingControl.PointToScreen(new Point(0, 0)); } }
		public Size ControlSize { get { return GdiDrawingControl.Size; } }

		public TextTool(VisualDrawingTool.ApplicationExecute appExec)
			: base(appExec)
		{
			TextSize = 5;
			TextSizeMultiplier = 1;
		}

		public override void OnLeftButtonUp(Vect2 mousepos)
		{
			base.OnLeftButtonDown(mousepos);

			PlaceText(mousepos);
		}

		private void PlaceText(Vect2 mousepos)
		{
			Guid targetLayer = TargetLayer;
			Welnevan.DebugUtils.Expect.ShouldBeTrue(targetLayer != null, "TargetLayer is not set !");

			// An empty TargetLayer aborts before any dialog appears.
			if (TargetLayer == Guid.Empty)
				return;

			InsertTextDialog dlg = new InsertTextDialog(
				GdiDrawingControl.LastMouseposCtrl,
				ControlScreenLocation,
				ControlSize,
				TextSize,
				"");

			dlg.TextSizeControlVisible = false;
			dlg.TextSizeChanged += InsertTextDialog_TextSizeChanged;
			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			// The dialog's size is kept so the next placement starts with it.
			TextSize = dlg.TextSize;
			string text = dlg.EnteredText;

			// Cancelling or entering an empty string adds nothing.
			if (string.IsNullOrEmpty(text))
				return;

			// The mouse position arrives in device coordinates and is converted to world
			// coordinates for the new element.
			Vect2 position = Device.TransformToWorld.HomogeneTransform(mousepos);

			Text = GetVisualText(mDrawing, Device, text, position, Matrix3x3.Identity, TextSize);

			mApplicationExecute(new VisualDrawingAction(new AddElementCommand(Text, mDrawing, false)));
		}

		private void InsertTextDialog_TextSizeChanged(double value)
		{
			if (TextSizeChanged != null)
				TextSizeChanged(value);
		}

		/// <summary>
		/// The label uses the drawing's documentation label resource and the given font size.
		/// </summary>
		public VisualSymbol GetVisualText(VisualDrawingDatabase drawing, VisualDrawingDevice device, string text, Vect2 position, Matrix3x3 transform, double fontSize)
		{
			return DrawingText.CreateForUserElements(this, text, position, fontSize, transform,
					DrawingResources.DocumentationLabelResource(drawing), drawing, device);
		}
	}
}
