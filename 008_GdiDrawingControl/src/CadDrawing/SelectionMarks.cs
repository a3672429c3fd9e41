/*
 * Draws selection handles for the selected elements. Lines and arcs get a filled square at each
 * end and an outlined square at the middle. Polycurves and shapes are broken into their line and
 * arc pieces, including every hole of a shape, and other element types get no marks. All drawing
 * goes through a GDI+ Graphics built from the device's HDC, so the device must be a
 * GdiDrawingDevice.
 */
using System.Collections.Generic;
using System.Drawing;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// Defines graphical marks for selected elements
	/// </summary>
	public static class SelectionMarks
	{
		#region Fields
		/// <summary>
		/// These are public mutable statics, so changing them restyles the marks for all later
		/// draws.
		/// </summary>
		public static Brush SelectedLineFeedbackBrush = Brushes.Red;
		public static Pen SelectedLineFeedbackPen = Pens.Red;
		/// <summary>
		/// Squares are centred on their point, so a half size of 3 gives a 6 by 6 square.
		/// </summary>
		public static int RectHalfSize = 3; 
		#endregion

		internal static void DrawSelectionMarks(VisualDrawingDatabase drawing, VisualDrawingDevice device)
		{
			foreach (VisualDrawingElement elem in drawing.SelectedElementsCopy)
			{
				if(elem is VisualLine)
					DrawSelectionMarks(elem as VisualLine, device);
				else if (elem is VisualSimpleArc)
					DrawSelectionMarks(elem as VisualSimpleArc, device);
				else if (elem is VisualPolyCurve)
					DrawSelectionMarks(elem as VisualPolyCurve, device);
				else if (elem is VisualShape)
					DrawSelectionMarks(elem as VisualShape, device);
			}
		}

		internal static void DrawSelectionMarks(VisualLine line, VisualDrawingDevice device)
		{
			// The cast throws if the device is not a GdiDrawingDevice. The Graphics is disposed
			// right after the three marks are drawn.
			using (Graphics graphics = Graphics.FromHdc(((GdiDrawingDevice)device).Hdc))
			{
				Vect2 sp = device.TransformToDevice.HomogeneTransform(line.StartVertex);
				Vect2 ep = device.TransformToDevice.HomogeneTransform(line.EndVertex);
				Vect2 mp = device.TransformToDevice.HomogeneTransform(line.Segment.Middle);
				// Device coordinates are truncated to integers, so (10.7, 20.2) gives a square
				// whose corner is at (7,17).
				graphics.FillRectangle(SelectedLineFeedbackBrush, (int)sp.x - RectHalfSize, (int)sp.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
				graphics.FillRectangle(SelectedLineFeedbackBrush, (int)ep.x - RectHalfSize, (int)ep.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
				// The middle mark is only outlined, which sets it apart from the filled endpoint
				// marks.
				graphics.DrawRectangle(SelectedLineFeedbackPen, (int)mp.x - RectHalfSize, (int)mp.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
			}
		}

		internal static void DrawSelectionMarks(VisualSimpleArc arc, VisualDrawingDevice device)
		{
			using (Graphics graphics = Graphics.FromHdc(((GdiDrawingDevice)device).Hdc))
			{
				Vect2 sp = device.TransformToDevice.HomogeneTransform(arc.GetStartVertex());
				Vect2 ep = device.TransformToDevice.HomogeneTransform(arc.GetEndVertex());
				Vect2 mp = device.TransformToDevice.HomogeneTransform(arc.GetMiddleVertex());

				graphics.FillRectangle(SelectedLineFeedbackBrush, (int)sp.x - RectHalfSize, (int)sp.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
				graphics.FillRectangle(SelectedLineFeedbackBrush, (int)ep.x - RectHalfSize, (int)ep.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
				graphics.DrawRectangle(SelectedLineFeedbackPen, (int)mp.x - RectHalfSize, (int)mp.y - RectHalfSize, RectHalfSize * 2, RectHalfSize * 2);
			}
		}

		internal static void DrawSelectionMarks(VisualPolyCurve polyline, VisualDrawingDevice device)
		{
			for(int i = 0; i < polyline.CurveCount; i++)
			{
				// Pieces that are neither a line nor an arc are skipped.
				VisualLine l = polyline[i] as VisualLine;
				if (l != null)
					DrawSelectionMarks(l, device);
				else if (polyline[i] is VisualSimpleArc)
					DrawSelectionMarks((VisualSimpleArc) polyline[i], device);
			}
		}

		internal static void DrawSelectionMarks(VisualShape polygon, VisualDrawingDevice device)
		{
			foreach (VisualCurve curve in polygon.MainContour)
			{
				if (curve is VisualLine)
					DrawSelectionMarks(curve as VisualLine, device);
				else if (curve is VisualSimpleArc)
					DrawSelectionMarks(curve as VisualSimpleArc, device);
			}

			foreach (List<VisualCurve> hole in polygon.Holes)
			{
				foreach (VisualCurve curve in hole)
				{
					if (curve is VisualLine)
						DrawSelectionMarks(curve as VisualLine, device);
					else if (curve is VisualSimpleArc)
						DrawSelectionMarks(curve as VisualSimpleArc, device);
				}
			}
		}
	}
}
