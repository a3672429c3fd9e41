/*
 * Draws a bitmap taken from the texture brush of the element's resource, either into SVG output or
 * onto a GDI+ surface. CreateGeometry builds a hidden rectangular shape sized in image pixels and
 * shifted by the alignment. DrawImpl has three paths: SVG devices write the bitmap with a
 * temporary brush transform, GDI devices in DrawImage mode map three image corners to device
 * points, and any other mode falls back to the base drawing. The SVG and DrawImage paths both
 * chain the alignment offset, a y flip, the brush's own transform, the render-stack value and the
 * device transform.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils.Obsolete;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using System.Collections.Generic;

namespace GdiDrawingControl
{
	public class GdiVisualPicture : VisualPicture
    {
        /// <summary>
        /// Shared by every picture. Only DrawImage selects direct image drawing; any other value
        /// uses the base class drawing, and SVG devices ignore this setting.
        /// </summary>
        public static RenderingModes RenderingMode = RenderingModes.DrawImage;
        public enum RenderingModes { FillPath, DrawImage }

        protected GdiVisualPicture(System.Guid pId) : base(pId) { }
        internal GdiVisualPicture(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pPosition, double pSizeScale, Align pAlign, VisualDrawingFactory pFactory) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pPosition, pSizeScale, pAlign, pFactory) {
        }

        protected override void CreateGeometry(VisualDrawingFactory pFactory)
        {
            // The resource must be a GDI resource whose basic brush is a texture brush, because
            // the image size is read from it; any other brush throws.
            GdiGraphicsResource rsc = (GdiGraphicsResource)mResource;
            if (!(rsc.BasicBrush is System.Drawing.TextureBrush)) throw new System.Exception("The brush of a picture must be texturebrush.");
            System.Drawing.TextureBrush brush = (System.Drawing.TextureBrush)rsc.BasicBrush;

            double xWidth = brush.Image.Width;
            double yWidth = brush.Image.Height;

            // The shape is a child of this picture with the identity transform, and its four lines
            // trace a closed rectangle of image width by image height.
            mRect = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, mResource);
            List<VisualCurve> curves = new List<VisualCurve>
            {
                pFactory.GetVisualLine(mLayerId, mDrawingPriority, mRect, Matrix3x3.Identity, mResource, new Vect2(0, -yWidth), new Vect2(xWidth, -yWidth)),
                pFactory.GetVisualLine(mLayerId, mDrawingPriority, mRect, Matrix3x3.Identity, mResource, new Vect2(xWidth, -yWidth), new Vect2(xWidth, 0)),
                pFactory.GetVisualLine(mLayerId, mDrawingPriority, mRect, Matrix3x3.Identity, mResource, new Vect2(xWidth, 0), new Vect2(0, 0)),
                pFactory.GetVisualLine(mLayerId, mDrawingPriority, mRect, Matrix3x3.Identity, mResource, new Vect2(0, 0), new Vect2(0, -yWidth))
            };
            mRect.SetMainContour(curves);
            Vect2 moveToPosition = new Vect2();
            // CENTER moves the rectangle back by half the image size, e.g. (-100,-50) for a 200 by
            // 100 image. LOWER_LEFT moves it by the full height, and any other alignment keeps a
            // zero offset.
            switch (mAlign)
            {
                case Align.LOWER_LEFT:
                    moveToPosition = new Vect2(0, -yWidth);
                    break;
                case Align.CENTER:
                    moveToPosition = new Vect2(-xWidth * 0.5, -yWidth * 0.5);
                    break;
            }
            // Flips the y axis and applies the alignment offset in one step, then hides the
            // shape's outline.
            mRect.ExecuteTransform(Matrix3x3.CreateTransform(new Vect2(1, 0), new Vect2(0, -1), moveToPosition));
            mRect.ShowContour = false;
        }
        
        public override VisualDrawingElement Clone() {
            return Copy();
        }
        public VisualPicture Copy() {
            GdiVisualPicture p_new = new GdiVisualPicture(IdProvider.Provider.NewGuid());
            p_new.Set(this);
            return p_new;
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            if (pDevice is SvgDrawingDevice)
            {
                SvgDrawingDevice device = (SvgDrawingDevice)pDevice;
                System.Drawing.TextureBrush brush = (System.Drawing.TextureBrush)((GdiGraphicsResource)mResource).BasicBrush;

                SvgNet.SvgGdi.SvgGraphics graphics = device.Graphics as SvgNet.SvgGdi.SvgGraphics;

                // The brush's transform is replaced only for this draw and restored afterwards, so
                // later users of the resource see it unchanged.
                System.Drawing.Drawing2D.Matrix oldMatrix = brush.Transform;

                Drawing.RenderStack.Push(mTransform);

                // CENTER shifts by half the image size, LOWER_LEFT by nothing, and any other
                // alignment by minus the full image height.
                Matrix3x3 translationMatrix = mAlign == Align.LOWER_LEFT ? Matrix3x3.Identity :
                        mAlign == Align.CENTER ? Matrix3x3.CreateTranslation(-new Vect2(brush.Image.Width * 0.5, brush.Image.Height * 0.5)) :
                        Matrix3x3.CreateTranslation(new Vect2(0, -brush.Image.Height));

                brush.Transform = Visual2GdiConverter.Convert(
                        translationMatrix *
                        new Matrix3x3(Vect2.UnitX, new Vect2(0, -1)) *
                        Gdi2VisualConverter.Convert(brush.Transform) *
                        Drawing.RenderStack.Value *
                        pDevice.TransformToDevice);

                // Reserves a new temporary PNG path under SvgImages and makes it relative to the
                // application's startup folder before passing it with the brush to DrawBitmap.
                string imagePath = AppData.VDLocal.NewTemporal("SvgImages", System.Drawing.Imaging.ImageFormat.Png.ToString());
                imagePath = AppData.GetRelativePath(imagePath, System.Windows.Forms.Application.StartupPath);
                graphics.DrawBitmap(brush, imagePath);

                Drawing.RenderStack.Pop();

                brush.Transform = oldMatrix; //restore transformation

                return;
            } else if (RenderingMode == RenderingModes.DrawImage) {
                GdiDrawingDevice device = (GdiDrawingDevice)pDevice;
                System.Drawing.TextureBrush brush = (System.Drawing.TextureBrush)((GdiGraphicsResource)mResource).BasicBrush;

                Matrix3x3 translationMatrix = mAlign == Align.LOWER_LEFT ? Matrix3x3.Identity :
                        mAlign == Align.CENTER ? Matrix3x3.CreateTranslation(-new Vect2(brush.Image.Width * 0.5, brush.Image.Height * 0.5)) :
                        Matrix3x3.CreateTranslation(new Vect2(0, -brush.Image.Height));

                Drawing.RenderStack.Push(mTransform);
                Matrix3x3 m = translationMatrix *
                        new Matrix3x3(Vect2.UnitX, new Vect2(0, -1)) *
                        Gdi2VisualConverter.Convert(brush.Transform) *
                        Drawing.RenderStack.Value *
                        pDevice.TransformToDevice;

                // Maps three image corners to device space: the origin, (width,0) and (0,height).
                // GDI+ takes them as the upper-left, upper-right and lower-left corners of the
                // target parallelogram, so rotation, skew and scale all carry over.
                Vect2 start = Vect2.Transform(Vect2.Zero, ref m);
                Vect2 pnt1 = Vect2.Transform(new Vect2(brush.Image.Width, 0), ref m);
                Vect2 pnt2 = Vect2.Transform(new Vect2(0, brush.Image.Height), ref m);
                // Popped before drawing, because only the computed matrix is needed from here on.
                Drawing.RenderStack.Pop();
                // Coordinates are truncated to whole pixels, so sub-pixel placement is lost.
                device.Graphics.DrawImage(brush.Image,
                    new[]
                    {
                    new System.Drawing.Point((int)start.x, (int)start.y),
                    new System.Drawing.Point((int)pnt1.x, (int)pnt1.y),
                    new System.Drawing.Point((int)pnt2.x, (int)pnt2.y),
                    });
            } else {
                base.DrawImpl(pDevice);
            }
        }
    }
}
