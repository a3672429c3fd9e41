using System;
using System.Drawing;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Common.Documentation.PdfExport
{
    /// <summary>
    /// A picture on a documentation page: its upper left corner in model units and the model size
    /// of one of its pixels.
    /// </summary>
    public class PdfImage : IDisposable
    {
        public PdfImage(Bitmap bitmap, Vect2 position, double scale)
        {
            Bitmap = bitmap;
            Position = position;
            Scale = scale;
        }

        public Bitmap Bitmap { get; private set; }
        public Vect2 Position { get; }
        public double Scale { get; }

        public void Dispose()
        {
            Bitmap?.Dispose();
            Bitmap = null;
        }
    }
}
