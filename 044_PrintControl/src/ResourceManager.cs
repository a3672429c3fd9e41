/*
 * Builds and caches the pen, brush and font sets (graphics resources) that drawings use for
 * polygons, lines, text, grid lines, grid text, map lines and overlap lines. Every getter follows
 * one pattern. It checks its static field, and for the parameterised getters the inputs remembered
 * with that field. If the field is null or an input differs, it asks pDrawing.Factory for a new
 * resource, sets pens, brushes and font, registers the resource with pDrawing through AddResource,
 * and stores it. Otherwise the cached object comes back and pDrawing is not used. Nothing in the
 * class clears a field, so every caller in the process shares the cached styles.
 */
using System;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using System.Windows.Forms;
using System.Drawing;
using PrintControl.Primitives;
using VisualDrawing.Textline;

namespace PrintControl
{
    /// <summary>
    /// Holds no instance state. Every member is static, so the class acts as one process-wide cache
    /// with one slot per getter.
    /// </summary>
    class ResourceManager
    {
        /// <summary>
        /// 3779.52755 pixels per metre equals 96 pixels per inch, since 96 / 0.0254 ≈ 3779.53.
        /// </summary>
        const double PIXEL_PER_METER = 3779.52755;

        /// <summary>
        /// Each field caches one style for the whole process. Because the fields are static, a
        /// style is registered only with the drawing passed on the call that built it. Later
        /// drawings get the same object without an AddResource call on them.
        /// </summary>
        private static VisualGraphicsResource mDefaultPolygonResource;
        /// <summary>
        /// Cache for GetSpecificResource. The three fields below hold the inputs it was built from,
        /// and all four are written together, so they always describe the resource currently held.
        /// </summary>
        private static VisualGraphicsResource mSpecificResource;
        private static Vect4 mSpecificFillColor;
        private static Vect4 mSpecificStrokeColor;
        private static int mSpecificStrokeWidth;

        /// <summary>
        /// One slot each for the polygon, line and text styles. A new build replaces the previous
        /// object in its slot, so only the most recent variant of each is held.
        /// </summary>
        private static VisualGraphicsResource mPolygonResource;
        private static VisualGraphicsResource mLineResource;
        private static VisualGraphicsResource mTextResource;
        /// <summary>
        /// These keep the raw Color passed in, not the black fallback, so a Color.Empty input is
        /// remembered as Color.Empty and compared as such on the next call.
        /// </summary>
        private static Color mPolygonFillColor, mPolygonStrokeColor, mLineFillColor, mLineStrokeColor, mTextStrokeColor;
        /// <summary>
        /// Stored exactly as passed, untrimmed, because the cache check compares this raw string.
        /// </summary>
        private static string mTextFontFamily;
        private static VisualGraphicsResource mOverlapLineResource;

        /// <summary>
        /// Fixed styles with no inputs. Each is built once on first request and never rebuilt.
        /// </summary>
        private static VisualGraphicsResource mGridlineResource;
        private static VisualGraphicsResource mGridtextResource;

        private static VisualGraphicsResource mMapLineResourceRed;
        private static VisualGraphicsResource mMapLineResourceBlack;
        
        /// <summary>
        /// Fixed style with a black outline and white fill. pDrawing is dereferenced only while the
        /// field is null, so once the style exists, later calls may pass any drawing, even null,
        /// and get the same object.
        /// </summary>
        public static VisualGraphicsResource DefaultPolygonResource(VisualDrawingDatabase pDrawing)
        {
            if (mDefaultPolygonResource == null)
            {
                mDefaultPolygonResource = pDrawing.Factory.GetGraphicsResource();

                // 1 px black when standard, 2 px red when selected, 2 px light red while hovered.
                // The same three choices recur in the specific, polygon and line styles.
                VisualPen lStandardPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(Vect4.Red, 2, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(1, 0.7, 0.7, 1), 2, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(Vect4.White, VisualBrush.FillStyles.Solid);

                // The family is the generic sans-serif face that System.Drawing resolves on the
                // running machine, so the actual typeface can differ between systems.
                VisualFont lFont = new VisualFont(
                   System.Drawing.FontFamily.GenericSansSerif.Name,
                   12,
                   true,
                   false,
                   false);

                // The standard pen fills both the first and the fourth pen slot, so no separate
                // construction pen is set here.
                mDefaultPolygonResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lStandardPen);
                mDefaultPolygonResource.SetBrush(lStandardBrush);
                mDefaultPolygonResource.SetFont(lFont);

                pDrawing.AddResource(mDefaultPolygonResource);
            }

            return mDefaultPolygonResource;
        }

        /// <summary>
        /// A style is built when the fill, stroke colour or width differ from the previous call.
        /// Otherwise the cached resource comes back.
        /// </summary>
        public static VisualGraphicsResource GetSpecificResource(VisualDrawingDatabase pDrawing, Vect4 pFillColor, Vect4 pStrokeColor, int pStrokeWidth)
        {
            // Null is tested first, so the first call always builds. Any single differing input
            // forces a rebuild, and only the last set is remembered. For example, widths 1, then
            // 2, then 1 build three resources.
            if (mSpecificResource == null || mSpecificFillColor != pFillColor || mSpecificStrokeColor != pStrokeColor || mSpecificStrokeWidth != pStrokeWidth)
            {
                mSpecificResource = pDrawing.Factory.GetGraphicsResource();
                // The inputs are stored before the pens are built. The next call compares against
                // these values, not against the resource's contents.
                mSpecificFillColor = pFillColor;
                mSpecificStrokeColor = pStrokeColor;
                mSpecificStrokeWidth = pStrokeWidth;

                // The stroke colour is copied component by component and pStrokeWidth passes
                // through unchanged. GetPolygonResource and GetLineResource fix the width at 1
                // instead.
                VisualPen lStandardPen = new VisualPen(new Vect4(pStrokeColor.x, pStrokeColor.y, pStrokeColor.z, pStrokeColor.w), pStrokeWidth, VisualPen.LineStyles.Solid);

                // The select and hover pens ignore the caller's inputs and stay 2 px red and light
                // red.
                VisualPen lSelectPen = new VisualPen(Vect4.Red, 2, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(1, 0.7, 0.7, 1), 2, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(new Vect4(pFillColor.x, pFillColor.y, pFillColor.z, pFillColor.w), VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   System.Drawing.FontFamily.GenericSansSerif.Name,
                   12,
                   true,
                   false,
                   false);

                mSpecificResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lStandardPen);
                mSpecificResource.SetBrush(lStandardBrush);
                mSpecificResource.SetFont(lFont);

                // Each rebuild registers a new resource with the drawing of that call. The
                // resource it replaces in mSpecificResource is not taken out of any drawing here.
                pDrawing.AddResource(mSpecificResource);
            }

            return mSpecificResource;
        }

        /// <summary>
        /// A style is built when the colours differ from the previous call. Otherwise the cached
        /// resource comes back. The stroke width is always 1 here, whatever pStrokeWidth holds.
        /// </summary>
        public static VisualGraphicsResource GetPolygonResource(VisualDrawingDatabase pDrawing, Color pFillColor, Color pStrokeColor, string pStrokeWidth)
        {
            // System.Drawing.Color equality compares the name and known-colour state as well as
            // ARGB. So Color.Red and Color.FromArgb(255, 0, 0) count as different and cause a
            // rebuild even though they draw alike. pStrokeWidth is not part of the check, so
            // changing only the width returns the cached resource.
            if (mPolygonResource == null || mPolygonFillColor != pFillColor || mPolygonStrokeColor != pStrokeColor)
            {
                mPolygonResource = pDrawing.Factory.GetGraphicsResource();
                mPolygonFillColor = pFillColor;
                mPolygonStrokeColor = pStrokeColor;

                // An empty Color (Color.Empty or default(Color)) falls back to black, while a
                // named colour with zero alpha still counts as set. Channels are scaled from the
                // byte values 0 to 255 to the 0 to 1 range used for the select and hover
                // pens.
                Vect4 lStrokeColor = Vect4.Black;
                if (!pStrokeColor.IsEmpty) 
                { 
                    lStrokeColor = Vect4.Color(pStrokeColor.R, pStrokeColor.G, pStrokeColor.B, pStrokeColor.A); 
                }

                // An empty fill also becomes black. A polygon given Color.Empty for both colours
                // is therefore drawn solid black, not unfilled.
                Vect4 lFillColor = Vect4.Black;
                if (!pFillColor.IsEmpty)
                {
                    lFillColor = Vect4.Color(pFillColor.R, pFillColor.G, pFillColor.B, pFillColor.A);
                }

                // The width is fixed here. The string pStrokeWidth is never parsed or read.
                int lStrikeWidth = 1;
                VisualPen lStandardPen = new VisualPen(lStrokeColor, lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(new Vect4(1, 0, 0, 1), 2, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(1, 0.7, 0.7, 1), 2, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(lFillColor, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   System.Drawing.FontFamily.GenericSansSerif.Name,
                   12,
                   true,
                   false,
                   false);

                // As in the default style, the standard pen is passed again in the fourth slot.
                mPolygonResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lStandardPen);
                // Only one brush is set, while the text, grid, map and overlap styles call
                // SetBrushes with four.
                mPolygonResource.SetBrush(lStandardBrush);
                mPolygonResource.SetFont(lFont);

                pDrawing.AddResource(mPolygonResource);
            }

            return mPolygonResource;
        }

        /// <summary>
        /// This follows the polygon style, but the fourth pen is a separate 1 pixel black
        /// construction pen rather than the standard pen again. A style is built when the colours
        /// differ from the previous call, and the stroke width is always 1.
        /// </summary>
        public static VisualGraphicsResource GetLineResource(VisualDrawingDatabase pDrawing, Color pFillColor, Color pStrokeColor, string pStrokeWidth)
        {
            // This is the same check as in GetPolygonResource but on separate fields. Polygon and
            // line styles are cached independently, so the same colours passed to both still build
            // two resources.
            if (mLineResource == null || mLineFillColor != pFillColor || mLineStrokeColor != pStrokeColor)
            {
                mLineResource = pDrawing.Factory.GetGraphicsResource();
                mLineFillColor = pFillColor;
                mLineStrokeColor = pStrokeColor;

                Vect4 lStrokeColor = Vect4.Black;
                if (!pStrokeColor.IsEmpty) 
                { 
                    lStrokeColor = Vect4.Color(pStrokeColor.R, pStrokeColor.G, pStrokeColor.B, pStrokeColor.A); 
                }

                // An empty fill falls back to black here as well, which the brush below then uses.
                Vect4 lFillColor = Vect4.Black;
                if (!pFillColor.IsEmpty)
                {
                    lFillColor = Vect4.Color(pFillColor.R, pFillColor.G, pFillColor.B, pFillColor.A);
                }

                int lStrikeWidth = 1;
                VisualPen lStandardPen = new VisualPen(lStrokeColor, lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(new Vect4(1, 0, 0, 1), 2, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(1, 0.7, 0.7, 1), 2, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(lFillColor, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   System.Drawing.FontFamily.GenericSansSerif.Name,
                   12,
                   true,
                   false,
                   false);

                // Unlike the polygon style, the fourth slot gets lConstructionPen. It stays black
                // even when the stroke colour is changed.
                mLineResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mLineResource.SetBrush(lStandardBrush);
                mLineResource.SetFont(lFont);

                pDrawing.AddResource(mLineResource);
            }

            return mLineResource;
        }

        /// <summary>
        /// Text style keyed by stroke colour and font family. Only the standard pen takes the
        /// caller's colour. The select, hover and construction pens and all four brushes are black,
        /// so text drawn in a selected or hovered state shows in black.
        /// </summary>
        public static VisualGraphicsResource GetTextResource(VisualDrawingDatabase pDrawing, Color pStrokeColor, string pFontFamily)
        {
            // Strings are compared with ordinal, case-sensitive inequality. "Arial", "arial" and
            // "" each cause a rebuild, even though "" also resolves to Arial below.
            if (mTextResource == null || mTextStrokeColor != pStrokeColor || mTextFontFamily != pFontFamily)
            {
                mTextResource = pDrawing.Factory.GetGraphicsResource();
                mTextStrokeColor = pStrokeColor;
                mTextFontFamily = pFontFamily;

                Vect4 lStrokeColor = Vect4.Black;
                if (!pStrokeColor.IsEmpty)
                {
                    lStrokeColor = Vect4.Color(pStrokeColor.R, pStrokeColor.G, pStrokeColor.B, pStrokeColor.A);
                }

                // pFontFamily must be non-null, because Trim is called on it. An empty or
                // whitespace-only name falls back to Arial. Any other name is used as passed,
                // untrimmed, so " Verdana" keeps its leading space.
                string lFontFamily = "Arial";
                if (!pFontFamily.Trim().Equals(string.Empty))
                {
                    lFontFamily = pFontFamily;
                }

                VisualPen lStandardPen = new VisualPen(lStrokeColor, 1, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                // Size 0.75 with the chosen family. The polygon and line styles use size 12 with
                // the generic sans-serif family.
                VisualFont lFont = new VisualFont(
                   lFontFamily,
                   0.75,
                   false,
                   false,
                   false);

                mTextResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                // Four brushes are set, one per state, where the polygon-type styles set a single
                // brush.
                mTextResource.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mTextResource.SetFont(lFont);

                pDrawing.AddResource(mTextResource);
            }

            return mTextResource;
        }


        /// <summary>
        /// Fixed style built once. The standard pen is 2 px pale red with fourth component 0.5, the
        /// slot Vect4.Color fills from alpha. Selection uses a darker red and hover a brighter red.
        /// The first three brushes are zero in every component, so nothing is filled in those
        /// states.
        /// </summary>
        public static VisualGraphicsResource GridlineResource(VisualDrawingDatabase pDrawing)
        {
            if (mGridlineResource == null)
            {
                mGridlineResource = pDrawing.Factory.GetGraphicsResource();

                // One width is shared by the standard, select and hover pens. The construction pen
                // stays at 1 px.
                int lStrikeWidth = 2;
                VisualPen lStandardPen = new VisualPen(new Vect4(0.9, 0.6, 0.6, 0.5), lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(new Vect4(0.75 , 0, 0, 1 ), lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(0.9, 0.2, 0.2, 1), lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   "Arial",
                   1,
                   false,
                   false,
                   false);

                mGridlineResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mGridlineResource.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mGridlineResource.SetFont(lFont);

                pDrawing.AddResource(mGridlineResource);
            }

            return mGridlineResource;
        }

        /// <summary>
        /// Uses the same pale red as the grid line standard pen, but 5 px wide. Unlike the grid
        /// lines, its standard brush is filled with (1, 0.6, 0.5, 0.7). The select and hover pens
        /// are 1 px with fourth component 0.1, while the select and hover brushes are opaque reds.
        /// </summary>
        public static VisualGraphicsResource GridtextResource(VisualDrawingDatabase pDrawing)
        {
            if (mGridtextResource == null)
            {
                mGridtextResource = pDrawing.Factory.GetGraphicsResource();

                VisualPen lStandardPen = new VisualPen(new Vect4(0.9, 0.6, 0.6, 0.5), 5, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(new Vect4(0.75, 0, 0, 0.1), 1, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(0.9, 0.6, 0.6, 0.1), 1, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(new Vect4(1, 0.6, 0.5, 0.7), VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(new Vect4(0.75, 0, 0, 1), VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(new Vect4(0.9, 0.2, 0.2, 1), VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   "Arial",
                   1,
                   false,
                   false,
                   false);

                mGridtextResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mGridtextResource.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mGridtextResource.SetFont(lFont);

                pDrawing.AddResource(mGridtextResource);
            }

            return mGridtextResource;
        }

        /// <summary>
        /// Solid red standard pen, 2 px, with an all-zero standard brush. Every other pen and brush
        /// is black. MapLineResourceBlack differs only in the standard pen colour.
        /// </summary>
        public static VisualGraphicsResource MapLineResourceRed(VisualDrawingDatabase pDrawing)
        {
            if (mMapLineResourceRed == null)
            {
                mMapLineResourceRed = pDrawing.Factory.GetGraphicsResource();
                VisualPen lStandardPen = new VisualPen(new Vect4(1, 0, 0, 1), 2, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   "Arial",
                   1,
                   false,
                   false,
                   false);

                mMapLineResourceRed.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mMapLineResourceRed.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mMapLineResourceRed.SetFont(lFont);

                pDrawing.AddResource(mMapLineResourceRed);
            }

            return mMapLineResourceRed;
        }

        /// <summary>
        /// The black variant of the map line style has its own field, so the red and black styles
        /// can both be cached at once and each is built only once.
        /// </summary>
        public static VisualGraphicsResource MapLineResourceBlack(VisualDrawingDatabase pDrawing)
        {
            if (mMapLineResourceBlack == null)
            {
                mMapLineResourceBlack = pDrawing.Factory.GetGraphicsResource();
                VisualPen lStandardPen = new VisualPen(Vect4.Black, 2, VisualPen.LineStyles.Solid);
                VisualPen lSelectPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);

                VisualBrush lStandardBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   "Arial",
                   1,
                   false,
                   false,
                   false);

                mMapLineResourceBlack.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mMapLineResourceBlack.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mMapLineResourceBlack.SetFont(lFont);

                pDrawing.AddResource(mMapLineResourceBlack);
            }

            return mMapLineResourceBlack;
        }



        /// <summary>
        /// Matches the grid line style except for the standard pen, which is dotted rather than
        /// solid. The select and hover pens stay solid, so a selected or hovered overlap line looks
        /// like a selected grid line.
        /// </summary>
        public static VisualGraphicsResource OverlapLineResource(VisualDrawingDatabase pDrawing)
        {
            if (mOverlapLineResource == null)
            {
                mOverlapLineResource = pDrawing.Factory.GetGraphicsResource();

                int lStrikeWidth = 2;
                mOverlapLineResource = pDrawing.Factory.GetGraphicsResource();
                // Same pale red and 2 px width as the grid line standard pen. Only the line style
                // sets the two apart in their standard state.
                VisualPen lStandardPen = new VisualPen(new Vect4(0.9, 0.6, 0.6, 0.5), lStrikeWidth, VisualPen.LineStyles.Dotted);
                VisualPen lSelectPen = new VisualPen(new Vect4(0.75, 0, 0, 1), lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lHoverPen = new VisualPen(new Vect4(0.9, 0.2, 0.2, 1), lStrikeWidth, VisualPen.LineStyles.Solid);
                VisualPen lConstructionPen = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Solid);


                // Zero brushes in the first three states leave overlap lines unfilled. The
                // construction brush is black, as in every style that sets four brushes.
                VisualBrush lStandardBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lSelectBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lHoverBrush = new VisualBrush(new Vect4(0, 0, 0, 0), VisualBrush.FillStyles.Solid);
                VisualBrush lConstructionBrush = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Solid);

                VisualFont lFont = new VisualFont(
                   "Arial",
                   1,
                   false,
                   false,
                   false);

                mOverlapLineResource.SetPens(lStandardPen, lSelectPen, lHoverPen, lConstructionPen);
                mOverlapLineResource.SetBrushes(lStandardBrush, lSelectBrush, lHoverBrush, lConstructionBrush);
                mOverlapLineResource.SetFont(lFont);

                pDrawing.AddResource(mOverlapLineResource);
            }

            return mOverlapLineResource;
        }
    }
}
