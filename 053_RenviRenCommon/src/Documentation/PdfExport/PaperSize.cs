using System;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Common.Documentation.PdfExport
{
    /// <summary>
    /// A landscape ISO paper size of the documentation: the paper and its frame in millimetres
    /// (a 20 mm margin on each side), and the drawing scales the frame is laid out with. A scale
    /// is paper length over model length, so 0.01 prints 1/100.
    /// </summary>
    public sealed class PaperSize
    {
        private const double Margin = 20.0;

        /// <summary>
        /// The scales offered, largest first.
        /// </summary>
        private static readonly double[] Scales =
        {
            1.0, 1.0 / 2, 1.0 / 5, 1.0 / 10, 1.0 / 20, 1.0 / 25, 1.0 / 50, 1.0 / 100, 1.0 / 200,
            1.0 / 250, 1.0 / 500, 1.0 / 1000, 1.0 / 2000, 1.0 / 5000, 1.0 / 10000
        };

        public static readonly PaperSize A4 = new PaperSize("A4", 297, 210);
        public static readonly PaperSize A3 = new PaperSize("A3", 420, 297);
        public static readonly PaperSize A2 = new PaperSize("A2", 594, 420);
        public static readonly PaperSize A1 = new PaperSize("A1", 841, 594);
        public static readonly PaperSize A0 = new PaperSize("A0", 1189, 841);

        public static readonly PaperSize[] All = { A4, A3, A2, A1, A0 };

        private PaperSize(string name, double width, double height)
        {
            Name = name;
            PaperWidth = width;
            PaperHeight = height;
        }

        public string Name { get; }

        public string Text { get { return Name; } }

        public double PaperWidth { get; }

        public double PaperHeight { get; }

        public double FrameWidth { get { return PaperWidth - 2 * Margin; } }

        public double FrameHeight { get { return PaperHeight - 2 * Margin; } }

        /// <summary>
        /// The header keeps its printed size on every paper: on A3 it takes a smaller part of the
        /// frame than on A4.
        /// </summary>
        public double HeaderScale { get { return A4.FrameWidth / FrameWidth; } }

        /// <summary>
        /// An unknown name gives A4.
        /// </summary>
        public static PaperSize FromName(string name)
        {
            return All.FirstOrDefault(p => p.Name == name) ?? A4;
        }

        /// <summary>
        /// The scale that maps the given model width exactly onto the frame width.
        /// </summary>
        public double GetDefaultScale(double contentWidth)
        {
            return FrameWidth / contentWidth;
        }

        /// <summary>
        /// The largest offered scale at which a frame of the given model width still fits on the
        /// paper; the smallest offered one when none does.
        /// </summary>
        public double GetNearestScale(double frameWidth)
        {
            double exact = GetDefaultScale(frameWidth);
            foreach (double scale in Scales)
                if (scale <= exact)
                    return scale;
            return Scales[Scales.Length - 1];
        }

        /// <summary>
        /// The frame around the content, in model units: the content with the padding around it
        /// and the header below it, widened or heightened to the frame's proportions. The header is
        /// headerHeight screen pixels high in a view of the given width.
        /// </summary>
        public AABB2 GetDefaultFrameBB(AABB2 contentBox, int controlWidth, double padding, double headerHeight, DocumentData docData)
        {
            double aspect = FrameWidth / FrameHeight;
            double width = contentBox.Width + 2 * padding;
            double height = contentBox.Height + 2 * padding;
            // The header grows with the frame width: it is headerHeight * HeaderScale pixels of a
            // view showing the whole frame.
            double headerPerWidth = headerHeight * HeaderScale / Math.Max(controlWidth, 1);
            double free = 1.0 / aspect - headerPerWidth;
            if (free > 0)
                width = Math.Max(width, height / free);
            double frameHeight = width / aspect;
            double centerX = (contentBox.Min.x + contentBox.Max.x) * 0.5;
            double top = contentBox.Max.y + padding;
            return new AABB2(new Vect2(centerX - width * 0.5, top - frameHeight), new Vect2(centerX + width * 0.5, top));
        }

        /// <summary>
        /// Gives the frame the size the paper frame has at the scale, keeping its top centre.
        /// </summary>
        public void RescaleFrameBB(ref AABB2 frameBB, double scale)
        {
            double width = FrameWidth / scale;
            double height = FrameHeight / scale;
            double centerX = (frameBB.Min.x + frameBB.Max.x) * 0.5;
            double top = frameBB.Max.y;
            frameBB = new AABB2(new Vect2(centerX - width * 0.5, top - height), new Vect2(centerX + width * 0.5, top));
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
