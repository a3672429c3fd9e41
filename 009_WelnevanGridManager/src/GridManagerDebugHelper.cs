/*
 * Renders a GridPolygonGroup to a PNG file for debugging. Each polygon's net nodes become small
 * filled circles and its straight segments become lines. Every point is shifted so that the
 * group's bounding box sits inside the bitmap with a margin. The bitmap is encoded in memory and
 * then written to the given path in one call.
 */
using System.Drawing.Imaging;
using System.Linq;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using System.IO;
using System.Drawing;

namespace Welnevan.GridManager
{
    public static class GridManagerDebugHelper
    {
        public static void DebugRender(this GridPolygonGroup gpg, string imageFilePath)
        {
            #region Parameters

            // Draw all polygons with all objects
            var bb = gpg.BoundingBox;
            // The bitmap is the bounding box size, truncated to whole pixels, plus 10, which
            // leaves a 5-pixel margin on each side; for example, a box 50.7 wide and 30 high gives
            // a 60 by 40 image.
            var minX = (int)bb.Width + 10;
            var minY = (int)bb.Height + 10;

            // Shifts every drawn point so that the box's Min corner lands at (5, 5); with Min at
            // (100, 200), a node at (150, 230) is drawn at (55, 35).
            var translate = new Vect2(5, 5) - gpg.BoundingBox.Min;

            #endregion Parameters

            #region Create Image

            using (var bmp = new Bitmap(minX, minY))
            {
                using (var gfx = Graphics.FromImage(bmp))
                {
                    var whiteBrush = new SolidBrush(Color.White);
                    var purpleBrush = new SolidBrush(Color.Purple);
                    var blackPen = new Pen(Color.Black, 2);
                    var magentaPen = new Pen(Color.Black, 1);
                    gfx.FillRectangle(whiteBrush, 0, 0, minX, minY);

                    foreach (GridPolygon gp in gpg)
                    {
                        foreach (NetNode node in gp.NetNodes)
                        {
                            var t = node.Position + translate;
                            // The 6 by 6 ellipse is offset by 3 in both directions so it is
                            // centred on the node.
                            gfx.FillEllipse(purpleBrush, (float)t.x - 3, (float)t.y - 3, 6, 6);
                        }

                        foreach (StraightSegment ss in gp.StraightSegments)
                        {
                            // Contour segments get the 2-pixel pen and all other segments use
                            // magentaPen, 1 pixel wide; segments are drawn after the polygon's
                            // nodes, so they can cover them.
                            var pen = ss.IsContourSegment ? blackPen : magentaPen;

                            var startPoint = ss.Start + translate;
                            var endPoint = ss.End + translate;
                            gfx.DrawLine(pen, (float)startPoint.x, (float)startPoint.y, (float)endPoint.x, (float)endPoint.y);
                        }
                    }

                    gfx.Flush();

                    using (var stream = new MemoryStream())
                    {
                        bmp.Save(stream, ImageFormat.Png);
                        var bs = stream.ToArray();
                        // File.WriteAllBytes replaces any existing file at imageFilePath.
                        File.WriteAllBytes(imageFilePath, bs);
                    }

                    whiteBrush.Dispose();
                    purpleBrush.Dispose();
                    blackPen.Dispose();
                    magentaPen.Dispose();
                }
            }

            #endregion Create Image
        }
    }
}
