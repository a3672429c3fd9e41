/*
 * Renders a VisualDrawingDatabase to an SVG string. RenderSvg creates a fresh SvgDrawingDevice
 * with the given world-to-device transform and copies the background, stroke-width and picture
 * settings onto its SvgGraphics. It then draws every layer or only the listed ones, applies the
 * optional view box and width and height, and serializes the result. The thread's current culture
 * is switched to invariant while this runs and restored at the end. The settings are plain
 * properties, so one instance can render several drawings with the same options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Threading;
using System.Globalization;



using Welnevan.Utils.Obsolete;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using SvgNet;
using SvgNet.SvgGdi;

using VisualDrawing;
using VisualDrawing.Graphics;

using SvgNet.SvgTypes;

namespace GdiDrawingControl
{
    public class SvgExport
        {
        Vect4 mBackgroundColor;
        public Vect4 BackgroundColor
            {
            get { return mBackgroundColor; }
            set { mBackgroundColor = value; }
            }

        /// <summary>
        /// Handed to SvgGraphics.StrokeWidthUnit as a float. The default is 1.
        /// </summary>
        double mStrokeWidthUnit = 1;
        public double StrokeWidthUnit
            {
            get { return mStrokeWidthUnit; }
            set { mStrokeWidthUnit = value; }
            }

        bool mRenderBackgroundRect = true;
        public bool RenderBackgroundRect
            {
            get { return mRenderBackgroundRect; }
            set { mRenderBackgroundRect = value; }
            }

        bool mIgnorePictures;
        public bool IgnorePictures
            {
            get { return mIgnorePictures; }
            set { mIgnorePictures = value; }
            }

        public SvgExport()
            {
            BackgroundColor = Vect4.White;
            }


        AABB2 cfgViewBox;
        /// <summary>
        /// Becomes true on the first ViewBox assignment and is never reset, so every later render
        /// also sets a view box.
        /// </summary>
        bool mViewBoxSet;
        public AABB2 ViewBox
            {
            get { return cfgViewBox; }
            set
                {
                cfgViewBox = value;
                mViewBoxSet = true;
                }
            }

        /// <summary>
        /// Null leaves the SVG width as SvgGraphics has it. Any other value is parsed into an
        /// SvgLength.
        /// </summary>
        public string SvgWidth
            {
            get;
            set;
            }

        public string SvgHeight
            {
            get;
            set;
            }

        internal const string TempDirName = "SvgImages";
        /// <summary>
        /// Empties the temporary directory named by TempDirName through AppData.VDLocal.
        /// </summary>
        public static void DeleteTemporalImages()
            {
            AppData.VDLocal.ClearTemporalDir(TempDirName);
            }

        public string RenderSvg(VisualDrawingDatabase pDrawing, Matrix3x3 pDeviceTransform)
            {
            // Passing null for the layers makes the overload below draw every layer.
            return RenderSvg(pDrawing, null, pDeviceTransform);
            }

        public string RenderSvg(VisualDrawingDatabase pDrawing, IEnumerable<Guid> pLayers, Matrix3x3 pDeviceTransform)
            {
            // Note: Save the CurrentCulture used for double serialization, because the SvgLib expects InvariantCulture
            CultureInfo cult = CultureInfo.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            SvgDrawingDevice dev = new SvgDrawingDevice();

            dev.SetTransform(pDeviceTransform);

            SvgGraphics g = (SvgGraphics)dev.Graphics;
            g.SetBackgroundColor(Visual2GdiConverter.Convert(BackgroundColor));
            g.RenderBackgroundRect = RenderBackgroundRect;
            g.IgnorePictures = IgnorePictures;
            g.StrokeWidthUnit = (float)StrokeWidthUnit;

            if (pLayers == null)
                {
                pDrawing.DrawAllLayers(dev);
                }
            else
                {
                pDrawing.DrawLayers(pLayers, dev);
                }

            // Maps the world box corners into device space. The top comes from the Max corner, and
            // the height is lowerLeft.y - upperRight.y, which is positive when the transform flips
            // y. Example: Min (0,0) maps to (0,500) and Max (200,100) maps to (400,300), giving a
            // view box at x 0, y 300, width 400 and height 200.
            if (mViewBoxSet)
                {
                var m = dev.TransformToDevice;
                var lowerLeft = m.HomogeneTransform(cfgViewBox.Min);
                var upperRight = m.HomogeneTransform(cfgViewBox.Max);

                g.SetViewBox(
                    lowerLeft.x,
                    upperRight.y,
                    upperRight.x - lowerLeft.x,
                    lowerLeft.y - upperRight.y
                    );
                }

            if (SvgWidth != null)
                {
                g.SvgWidth = new SvgLength(SvgWidth);
                }
            if (SvgHeight != null)
                {
                g.SvgHeight = new SvgLength(SvgHeight);
                }

            // Serialized only after the view box and size are set, so that both appear in the
            // output.
            string svg = dev.GetSvgString();

            Thread.CurrentThread.CurrentCulture = cult;

            return svg;
            }
        }
    }
