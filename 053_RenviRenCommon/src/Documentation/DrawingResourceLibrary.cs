using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Graphics;
using System.Runtime.CompilerServices;

namespace RenviRen.Common.Documentation
{
    /// <summary>
    /// Serves drawing resources which shall be used within the documentation.
    /// </summary>
    public class DrawingResourceLibrary
    {
        /// <summary>
        /// The cached resource for the documentation lines.
        /// </summary>
        private static VisualGraphicsResource _documentationLineResource;

        /// <summary>
        /// The documentation line resources, one per drawing database.
        /// </summary>
        private static readonly ConditionalWeakTable<VisualDrawingDatabase, VisualGraphicsResource> _documentationLineResources =
            new ConditionalWeakTable<VisualDrawingDatabase, VisualGraphicsResource>();

        /// <summary>
        /// Creates a library resource for the documentation lines.
        /// </summary>
        /// <param name="drawing">The drawing database.</param>
        /// <returns>The resource.</returns>
        public static VisualGraphicsResource DocumentationLineResource(VisualDrawingDatabase drawing)
        {
            // Lazily created once per drawing and cached. Each resource is registered with the
            // drawing it was created for.
            if (!_documentationLineResources.TryGetValue(drawing, out _documentationLineResource))
            {
                _documentationLineResource = drawing.Factory.GetGraphicsResource();
                // The pen and the brush are both black with a width of 1, so lines and any fills
                // look the same.
                VisualPen pen = new VisualPen(Black, 1);
                _documentationLineResource.SetPen(pen);
                VisualBrush brush = new VisualBrush(Black);
                _documentationLineResource.SetBrush(brush);
                drawing.AddResource(_documentationLineResource);
                _documentationLineResources.Add(drawing, _documentationLineResource);
            }

            return _documentationLineResource;
        }

        private static VisualGraphicsResource _documentationDimensionFeedbackResource;

        /// <summary>
        /// A new resource for a user text: black, Arial. Each text gets its own, since a text sets
        /// its font size on it.
        /// </summary>
        public static VisualGraphicsResource DocumentationLabelResource(VisualDrawingDatabase drawing)
        {
            return CreateTextResource(drawing, Black);
        }

        /// <summary>
        /// A new resource for a dimension: black lines and text.
        /// </summary>
        public static VisualGraphicsResource DocumentationDimensionResource(VisualDrawingDatabase drawing)
        {
            return CreateTextResource(drawing, Black);
        }

        /// <summary>
        /// The resource of the dimension drawn while it is being placed: dark green, made once.
        /// </summary>
        public static VisualGraphicsResource DocumentationDimensionFeedbackResource(VisualDrawingDatabase drawing)
        {
            if (_documentationDimensionFeedbackResource == null)
                _documentationDimensionFeedbackResource = CreateTextResource(drawing, DarkGreen);
            return _documentationDimensionFeedbackResource;
        }

        private static VisualGraphicsResource CreateTextResource(VisualDrawingDatabase drawing, Vect4 color)
        {
            VisualGraphicsResource rsc = drawing.Factory.GetGraphicsResource();
            rsc.SetPen(new VisualPen(color, 1));
            rsc.SetBrush(new VisualBrush(color));
            rsc.SetFont(new VisualFont("Arial", 10.0, false, false, false));
            drawing.AddResource(rsc);
            return rsc;
        }

        #region Pen Colors
        /// <summary>
        /// Red color
        /// </summary>
        internal static Vect4 Red = new Vect4(1, 0, 0, 1);
        /// <summary>
        /// DarkGray color
        /// </summary>
        internal static Vect4 DarkGray = new Vect4(.4, .4, .4, 1);
        /// <summary>
        /// Light-Gray color
        /// </summary>
        internal static Vect4 LightGray = new Vect4(.86, .86, .86, 1);
        /// <summary>
        /// Black color
        /// </summary>
        internal static Vect4 Black = new Vect4(0, 0, 0, 1);
        /// <summary>
        /// Dark-Green color
        /// </summary>
        internal static Vect4 DarkGreen = new Vect4(0, .6, 0, 1);
        /// <summary>
        /// Fade color
        /// </summary>
        internal static Vect4 Fade = new Vect4(1, 1, 1,.8);
        /// <summary>
        /// White color
        /// </summary>
        internal static Vect4 White = Vect4.White;

        /// <summary>
        /// Dark-Red color
        /// </summary>
        internal static Vect4 DarkRed = new Vect4(1, .1, .1, 1);
        #endregion
    }
}
