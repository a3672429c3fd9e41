using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Graphics;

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
        /// Creates a library resource for the documentation lines.
        /// </summary>
        /// <param name="drawing">The drawing database.</param>
        /// <returns>The resource.</returns>
        public static VisualGraphicsResource DocumentationLineResource(VisualDrawingDatabase drawing)
        {
            // Lazily created once per process and cached in a static field. It is registered only
            // with the first drawing passed in; later drawings get the same instance without
            // AddResource being called for them.
            if (_documentationLineResource == null)
            {
                _documentationLineResource = drawing.Factory.GetGraphicsResource();
                // The pen and the brush are both black with a width of 1, so lines and any fills
                // look the same.
                VisualPen pen = new VisualPen(Black, 1);
                _documentationLineResource.SetPen(pen);
                VisualBrush brush = new VisualBrush(Black);
                _documentationLineResource.SetBrush(brush);
                drawing.AddResource(_documentationLineResource);
            }

            return _documentationLineResource;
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
