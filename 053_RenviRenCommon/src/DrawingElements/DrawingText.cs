/*
 * Wraps a VisualText inside a VisualSymbol so drawing text can be created either as a user element
 * or as a cloned element. Font sizes are stored multiplied by FontSizeMultiplier and divided back
 * when read. Cloned elements get their y axis flipped, and when their font size is above 2 their
 * position is set from the size difference against the same text rendered at size 2.
 */
using System;
using VisualDrawing;
using VisualDrawing.Elements;
using RenviRen.Common.DrawingTools;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;
using Graphics = VisualDrawing.Graphics;

namespace RenviRen.Common.DrawingElements
{
    public class DrawingText : VisualSymbol
    {
        /// <summary>
        /// TextSize 3 is stored as font size 12 and read back as 12 / 4 = 3.
        /// </summary>
        internal static readonly int FontSizeMultiplier = 4;
        private VisualText _visualText;
        public bool IsClonedElement { get; private set; }
        
        public string Text 
        { 
            get { return _visualText.Text; }
            set { _visualText.Text = value; }
        }

        public double TextSize
        {
            get { return _visualText.GraphicsResource.VFont.Size / FontSizeMultiplier; }
            set { _visualText.GraphicsResource.VFont.Size = value * FontSizeMultiplier; }
        }

        public Vect2 Position { get { return _visualText.Position; } }

        private DrawingText(TextTool textTool, Matrix3x3 transform, Graphics.VisualGraphicsResource rsc)
            :base(Guid.NewGuid(), textTool.TargetLayer, textTool.DrawingPriority, null, transform, rsc)
        {
        }

        /// <summary>
        /// The font size is written to the resource before the VisualText is created, so the text
        /// is built at the scaled size.
        /// </summary>
        private void CreateVisualText(TextTool textTool, string text, Vect2 position, double fontSize, VisualText.Align align,
            Graphics.VisualGraphicsResource rsc, VisualDrawingDatabase drawing, Graphics.VisualDrawingDevice device)
        {
            rsc.VFont.Size = fontSize * FontSizeMultiplier;

            Matrix3x3 transform = Matrix3x3.Identity;
            
            //Since the rendering is upside down when using UI as Reference
            if(IsClonedElement)
            {
                // Setting m22 to -1 mirrors the y axis of the text for cloned elements.
                transform.m22 = -1;
            }
            
            _visualText = drawing.Factory.GetVisualText(textTool.TargetLayer,
                textTool.DrawingPriority, this, transform, rsc, text, position, textTool.TextSizeMultiplier, align, device);
            // For a clone, this replaces the position that was passed in whenever the font size is
            // above 2.
            UpdateClonedElementPosition();
            Collection.AddElement(_visualText);
        }

        public static DrawingText CreateForUserElements(TextTool textTool, string text, Vect2 position, double fontSize, Matrix3x3 transform,
            Graphics.VisualGraphicsResource rsc, VisualDrawingDatabase drawing, Graphics.VisualDrawingDevice device)
        {
            DrawingText result;
            result = new DrawingText(textTool, transform, rsc);
            result.CreateVisualText(textTool, text, position, fontSize, VisualText.Align.UNSPECIFIED, rsc, drawing, device);
            return result;
        }

        /// <summary>
        /// IsClonedElement has to be set before CreateVisualText, because that method reads it to
        /// choose the flipped transform and the position offset.
        /// </summary>
        public static DrawingText CreateForClonedElements(TextTool textTool, string text, Vect2 position, double fontSize, Matrix3x3 transform,
            Graphics.VisualGraphicsResource rsc, VisualDrawingDatabase drawing, Graphics.VisualDrawingDevice device)
        {
            DrawingText result;
            result = new DrawingText(textTool, transform, rsc);
            result.IsClonedElement = true;
            result.CreateVisualText(textTool, text, position, fontSize, VisualText.Align.UNSPECIFIED, rsc, drawing, device);

            return result;
        }

        /// <summary>
        /// Measures the text at its current size and again at size 2, then restores the current
        /// size and moves the text up and left by half of each difference.
        /// </summary>
        public void UpdateClonedElementPosition()
        {
            if (!IsClonedElement)
                return;

            double currentFontSize = GraphicsResource.VFont.Size / FontSizeMultiplier;

            // Clones at size 2 or smaller, within approximate comparison, keep their position.
            if (!ApproximateComparer.Default.IsGreater(currentFontSize, 2))
                return;

            double currentHeight = _visualText.Height;
            double currentWidth = _visualText.Width;

            this.GraphicsResource.VFont.Size = 2 * FontSizeMultiplier;
            // Text is reassigned after each size change and before Width and Height are read
            // again.
            _visualText.Text = _visualText.Text;

            double idealHeight = _visualText.Height;
            double idealWidth = _visualText.Width;

            this.GraphicsResource.VFont.Size = currentFontSize * FontSizeMultiplier;
            _visualText.Text = _visualText.Text;

            // With a current width of 40 and a width of 16 at size 2, diffX is -24 and the x
            // position becomes -12.
            double fontSizeDiffX = -System.Math.Abs(currentWidth - idealWidth);
            double fontSizeDiffY = -System.Math.Abs(currentHeight - idealHeight);
            _visualText.Position = new Vect2(fontSizeDiffX / 2, fontSizeDiffY / 2);
        }
    }   
}
