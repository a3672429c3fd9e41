/*
 * Extends the base selection tool so that double-clicking a selection made only of texts and
 * dimensions opens a text dialog, then writes the chosen size, and for a non-cloned text the
 * entered string, back to every selected element. Select reads TextSize from the last selected
 * element and raises TextSizeChanged, and both Select and Deselect raise SelectionChanged with
 * whether the selection is now empty. TextSize holds the last size read or applied and is shared
 * by the dialog, the events and UpdateTextSizeForSelectedElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing.Elements;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using System.Windows.Forms;
using System.Drawing;
using VisualDrawing.Commands;
using VisualDrawing.Graphics;
using Welnevan.Commands;
using RenviRen.Common.Forms;
using RenviRen.Common.DrawingElements;
using Welnevan.DebugUtils;

namespace RenviRen.Common.DrawingTools
{
	public class SelectionTool : GdiDrawingControl.SelectionTool
	{
		public event Action<bool> SelectionChanged;
		public event Action<double> TextSizeChanged;

		public SelectionTool(VisualDrawingTool.ApplicationExecute appExec)
			: base(appExec) { }

		public double TextSize { get; private set; }
		
		public bool IsSelectionEmpty { get { return mDrawing.SelectedCount == 0; } }

		public override void OnDoubleClick(Vect2 pMousepos)
		{
			base.OnDoubleClick(pMousepos);

			UpdateSelectedElementsTextAndSize();
			// The base tool's state is reset to 0 once the dialog closes, whatever its result.
			mState = 0;
		}

		private void UpdateSelectedElementsTextAndSize()
		{
			if (IsSelectionEmpty)
				return;

			// A selection holding any other element type gets no dialog and leaves TextSize as it
			// was.
			if (!mDrawing.SelectedElements.All(e => e is DrawingText || e is DrawingDimension))
				return;

			string text = null;

			// Both casts test the last selected element, so at most one of them is non-null and
			// that element alone supplies the dialog's starting text and size.
			DrawingText firstSelectedText = mDrawing.SelectedElements.Last() as DrawingText;
			DrawingDimension firstSelectedDimension = mDrawing.SelectedElements.Last() as DrawingDimension;

			// For a dimension the dialog shows Length with no decimals, so 12.6 appears as "13".
			if (firstSelectedText != null)
			{
				text = firstSelectedText.Text;
				TextSize = firstSelectedText.TextSize;
			}
			else if (firstSelectedDimension != null)
			{
				// Exclude length unit
				text = firstSelectedDimension.Length.ToString("0");
				TextSize = firstSelectedDimension.TextSize;
			}

			NotifyTextSizeChanged(TextSize);

			// Only a non-cloned DrawingText lets the user edit the string; dimensions and cloned
			// texts can only change size.
			InsertTextDialog dlg = new InsertTextDialog(
						GdiDrawingControl.LastMouseposCtrl,
						GdiDrawingControl.PointToScreen(new Point(0, 0)),
						GdiDrawingControl.Size,
						TextSize,
						text)
			{ TextBoxEnabled = firstSelectedText != null && !firstSelectedText.IsClonedElement };

			// Size changes are forwarded while the dialog is still open, before the user confirms.
			dlg.TextSizeChanged += NotifyTextSizeChanged;

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			TextSize = dlg.TextSize;
			// A null text makes each element keep its own string; otherwise every selected text
			// receives the same entered string.
			UpdateTextAndSizeForSelectedElements(dlg.TextSize,
				firstSelectedText != null && !firstSelectedText.IsClonedElement ? dlg.EnteredText : null);
		}

		private void NotifyTextSizeChanged(double textSize)
		{
			if (TextSizeChanged != null)
				TextSizeChanged(textSize);
		}

		private void UpdateTextSizeFromSelectedElements()
		{
			if (IsSelectionEmpty)
				return;

			if (!mDrawing.SelectedElements.All(e => e is DrawingText || e is DrawingDimension))
				return;

			DrawingText firstSelectedText = mDrawing.SelectedElements.Last() as DrawingText;
			DrawingDimension firstSelectedDimension = mDrawing.SelectedElements.Last() as DrawingDimension;

			if (firstSelectedText != null)
			{
				TextSize = firstSelectedText.TextSize;
			}
			else if (firstSelectedDimension != null)
			{
				TextSize = firstSelectedDimension.TextSize;
			}

			NotifyTextSizeChanged(TextSize);
		}

		protected override void Select(List<Hit> pHits)
		{
			base.Select(pHits);

			// TextSize is refreshed before SelectionChanged fires, so handlers see the new value.
			UpdateTextSizeFromSelectedElements();

			if (SelectionChanged != null)
				SelectionChanged(IsSelectionEmpty);
		}

		protected override void Deselect(List<Guid> pDeSelectedElementsGuid)
		{
			base.Deselect(pDeSelectedElementsGuid);

			if (SelectionChanged != null)
				SelectionChanged(IsSelectionEmpty);
		}

		public void UpdateTextSizeForSelectedElements(double textSize)
		{
			TextSize = textSize;

			UpdateTextAndSizeForSelectedElements(textSize);
			GdiDrawingControl.Invalidate();
		}

		private void UpdateTextAndSizeForSelectedElements(double textSize, string text = null)
		{
			if (IsSelectionEmpty)
				return;

			var selectedTexts = mDrawing.SelectedElements.OfType<DrawingText>();
			var selectedDimensions = mDrawing.SelectedElements.OfType<DrawingDimension>();

			foreach (var drawingText in selectedTexts)
			{
				drawingText.TextSize = textSize;
				drawingText.Text = text ?? drawingText.Text;

				// A cloned text also gets its font size set directly and its position recomputed.
				if (drawingText.IsClonedElement)
				{
					// Update cloned element size
					drawingText.GraphicsResource.VFont.Size = textSize * DrawingText.FontSizeMultiplier;
					drawingText.UpdateClonedElementPosition();
				}

			}

			foreach (var dimension in selectedDimensions)
			{
				// The dimension's TextSize setter resizes the font, reassigns its text and
				// invalidates the bounding box.
				dimension.TextSize = textSize;
			}
		}
	}
}
