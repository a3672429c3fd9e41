/*
 * Paints a rounded, gradient-filled button look onto a host Control passed to the constructor and
 * tracks whether it is idle, hovered or checked. The class subscribes to none of the control's
 * events itself, so the host has to route its Paint, Resize, MouseEnter and MouseLeave events to
 * the public handlers here. The paint handler layers a background, then a checked selection or
 * hover highlight, then the image, the text and two border strokes, each helper reading the shared
 * state and the control's size, text, font and enabled flag. Mouse handlers switch the state and
 * start one of two timers that step a glow alpha toward 255 or 0, repainting on each tick. Most
 * appearance setters and the Checked setter call Invalidate on the host, and Checked raises
 * CheckedChanged only when the value really changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// Draws for a control it does not own: every size, text, font and enabled value comes from
    /// mControl at paint time, so nothing here is cached between paints.
    /// </summary>
    class GradientControl
    {
        /// <summary>
        /// Raised only by the Checked setter, with the host control as sender and null as the event
        /// args, so handlers must not dereference the args.
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// The states are exclusive; Checked takes priority, and the mouse handlers leave the state
        /// alone while it is Checked.
        /// </summary>
        private enum State
        {
            None,
            Hover,
            Checked
        }

        /// <summary>
        /// In Flat style the background and both strokes are skipped while the state is None, and
        /// the glow alpha is forced to 0 on mouse leave and on each timer tick.
        /// </summary>
        public enum Style
        {
            Default,
            Flat
        }

        /// <summary>
        /// Starts as None, the enum's default value.
        /// </summary>
        private State mButtonState;
        /// <summary>
        /// Each timer ticks on the UI thread, and only one of the two runs at a time because each
        /// mouse handler stops the other before starting its own.
        /// </summary>
        private Timer mFadeIn = new Timer();
        private Timer mFadeOut = new Timer();
        /// <summary>
        /// Glow level in the range 0 to 255, raised or lowered by 30 per timer tick and set to 255
        /// when the button becomes checked.
        /// </summary>
        private int mGlowAlpha;
        /// <summary>
        /// The host control, used for invalidation, geometry, text, font and enabled state, and
        /// passed as the sender of CheckedChanged.
        /// </summary>
        private Control mControl;

        private Color mForeColor = Color.White;
        private ContentAlignment mTextAlign = ContentAlignment.MiddleCenter;

        private Image mImage;
        private ContentAlignment mImageAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// The image is scaled into a rectangle of this size whatever its own pixel size is.
        /// </summary>
        private Size mImageSize = new Size(24, 24);
        private Style mButtonStyle;

        private int mCornerRadius = 4;
        private Color mBackGradientBegin = Color.FromArgb(215, 232, 250);
        private Color mBackGradientEnd = Color.FromArgb(137, 187, 243);
        private Color mBackMouseOverGradientBegin = Color.FromArgb(137, 187, 243);
        private Color mBackMouseOverGradientEnd = Color.FromArgb(215, 232, 250);
        private Color mBackSelectedGradientBegin = Color.RoyalBlue;
        private Color mBackSelectedGradientEnd = Color.FromArgb(137, 187, 243);
        private Color mBackDisabledGradientBegin = Color.WhiteSmoke;
        private Color mBackDisabledGradientEnd = Color.LightGray;
        private Color mBorderInnerColor = Color.White;
        private Color mBorderOuterColor = SystemColors.ControlDark;

        /// <summary>
        /// Only wires the timers; the host's events must be connected to the public handlers
        /// separately.
        /// </summary>
        public GradientControl(Control control)
        {
            mControl = control;

            mFadeIn.Interval = 30;
            mFadeOut.Interval = 30;
            mFadeIn.Tick += mFadeIn_Tick;
            mFadeOut.Tick += mFadeOut_Tick;
        }

        #region Design Time Properties

        /// <summary>
        /// Setters that call Invalidate make the host repaint straight away with the new value.
        /// </summary>
        [
            Category("Text"),
            Browsable(true),
            DefaultValue(typeof(Color), "White"),
            Description("The color with which the text is drawn.")
        ]
        public Color ForeColor
        {
            get { return mForeColor; }
            set
            {
                mForeColor = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Text"),
            DefaultValue(typeof(ContentAlignment), "MiddleCenter"),
            Description("The alignment of the button text that is displayed on the control.")
        ]
        public ContentAlignment TextAlign
        {
            get { return mTextAlign; }
            set
            {
                mTextAlign = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Image"),
            DefaultValue(null),
            Description("The image displayed on the button that is used to help the user identifyit's function if the text is ambiguous.")
        ]
        public Image Image
        {
            get { return mImage; }
            set
            {
                mImage = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Image"),
            DefaultValue(typeof(ContentAlignment), "MiddleCenter"),
            Description("The alignment of the image in relation to the button.")
        ]
        public ContentAlignment ImageAlign
        {
            get { return mImageAlign; }
            set
            {
                mImageAlign = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Image"),
            DefaultValue(typeof(Size), "24, 24"),
            Description("The size of the image to be displayed on thebutton. This property defaults to 24x24.")
        ]
        public Size ImageSize
        {
            get { return mImageSize; }
            set
            {
                mImageSize = value;
                mControl.Invalidate();
            }
        }

        /// <summary>
        /// Used for every rounded path and for the clipping region; the control's Region is rebuilt
        /// only in GradientControl_Resize, so a new radius reshapes the window only after the next
        /// resize.
        /// </summary>
        [
            Category("Custom Appearance"),
            DefaultValue(4),
            Description("The radius for the button corners. The greater this value is, the more 'smooth' the corners are. This property should not be greater than half of the controls height.")
        ]
        public int CornerRadius
        {
            get { return mCornerRadius; }
            set
            {
                mCornerRadius = value;
                mControl.Invalidate();
            }
        }

        /// <summary>
        /// This setter and several below only store the colour, which shows up on the next repaint
        /// of the host.
        /// </summary>
        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "PowderBlue"),
            Description("The base color of the button.")
        ]
        public Color BackGradientBegin
        {
            get { return mBackGradientBegin; }
            set { mBackGradientBegin = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "CornflowerBlue"),
            Description("The base color of the button.")
        ]
        public Color BackGradientEnd
        {
            get { return mBackGradientEnd; }
            set { mBackGradientEnd = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "CornflowerBlue"),
            Description("The colour of the highlight on the top of the button.")
        ]
        public Color BackMouseOverGradientBegin
        {
            get { return mBackMouseOverGradientBegin; }
            set
            {
                mBackMouseOverGradientBegin = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "PowderBlue"),
            Description("The colour of the highlight on the top of the button.")
        ]
        public Color BackMouseOverGradientEnd
        {
            get { return mBackMouseOverGradientEnd; }
            set
            {
                mBackMouseOverGradientEnd = value;
                mControl.Invalidate();
            }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "RoyalBlue"),
            Description("The colour of the selection on the top of the button.")
        ]
        public Color BackSelectedGradientBegin
        {
            get { return mBackSelectedGradientBegin; }
            set { mBackSelectedGradientBegin = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "RoyalBlue"),
            Description("The colour of the selection on the top of the button.")
        ]
        public Color BackSelectedGradientEnd
        {
            get { return mBackSelectedGradientEnd; }
            set { mBackSelectedGradientEnd = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "WhiteSmoke"),
            Description("The colour drawn when the button is disabled.")
        ]
        public Color BackDisabledGradientBegin
        {
            get { return mBackDisabledGradientBegin; }
            set { mBackDisabledGradientBegin = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "LightGray"),
            Description("The colour drawn when the button is disabled.")
        ]
        public Color BackDisabledGradientEnd
        {
            get { return mBackDisabledGradientEnd; }
            set { mBackDisabledGradientEnd = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "White"),
            Description("The colour of the inner border.")
        ]
        public Color BorderInnerColor
        {
            get { return mBorderInnerColor; }
            set { mBorderInnerColor = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "SystemColors.ControlDark"),
            Description("The colour of the outer border.")
        ]
        public Color BorderOuterColor
        {
            get { return mBorderOuterColor; }
            set { mBorderOuterColor = value; }
        }

        /// <summary>
        /// Interval of the fade-in timer in milliseconds; a WinForms Timer rejects values below 1.
        /// </summary>
        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "30"),
            Description("Timer interval for fade in.")
        ]
        public int FadeIn
        {
            get { return mFadeIn.Interval; }
            set { mFadeIn.Interval = value; }
        }

        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Color), "30"),
            Description("Timer interval for fade out.")
        ]
        public int FadeOut
        {
            get { return mFadeOut.Interval; }
            set { mFadeOut.Interval = value; }
        }

        /// <summary>
        /// Reads true only in the Checked state, so a hovered button reports false.
        /// </summary>
        [
            Category("Custom Appearance"),
            DefaultValue(typeof(Boolean), "False"),
            Description("Indicates whether the component is in the checked state")
        ]
        public Boolean Checked
        {
            get { return (mButtonState == State.Checked); }
            set
            {
                // Unchecking always returns to None, even if the pointer is still over the
                // control; the next MouseEnter restores Hover.
                if (mButtonState == State.Checked && value == false)
                {
                    mButtonState = State.None;
                    mFadeIn.Stop();
                    mFadeOut.Stop();
                    mControl.Invalidate();

                    // The event is raised after the repaint has been requested, so handlers
                    // already see the new Checked value.
                    if (CheckedChanged != null)
                        CheckedChanged(mControl, null);
                }
                else if (mButtonState != State.Checked)
                {
                    // Setting true while already checked, or false while not checked, changes
                    // nothing and raises no event.
                    if (value == true)
                    {
                        mButtonState = State.Checked;
                        if (mButtonStyle != Style.Flat)
                        {
                            mGlowAlpha = 255;
                        }
                         
                        // Both fades stop so that a running timer cannot keep changing the glow
                        // after the button is checked.
                        mFadeIn.Stop();
                        mFadeOut.Stop();
                        mControl.Invalidate();
                         
                        if (CheckedChanged != null)
                            CheckedChanged(mControl, null);
                    }
                }
            }
        }

        #endregion

        #region Drawing Controls

        /// <summary>
        /// Builds a rectangle path with its own radius per corner: r1 top-left, r2 top-right, r3
        /// bottom-right, r4 bottom-left. A radius of 0 collapses that corner's curve to a point,
        /// which gives a square corner.
        /// </summary>
        private GraphicsPath RoundRect(RectangleF r, Single r1, Single r2, Single r3, Single r4)
        {
            var left = r.X;
            var top = r.Y;
            var width = r.Width;
            var height = r.Height;

            var gp = new GraphicsPath();

            // Each corner is a Bezier whose first control point is the rectangle's corner itself,
            // so the curve bends toward the corner between the two points that are one radius away
            // from it.
            gp.AddBezier(left, top + r1, left, top, left + r1, top, left + r1, top);
            gp.AddLine(left + r1, top, left + width - r2, top);
            gp.AddBezier(left + width - r2, top, left + width, top, left + width, top + r2, left + width, top + r2);
            gp.AddLine(left + width, top + r2, left + width, top + height - r3);
            gp.AddBezier(left + width, top + height - r3, left + width, top + height, left + width - r3, top + height, left + width - r3, top + height);
            gp.AddLine(left + width - r3, top + height, left + r4, top + height);
            gp.AddBezier(left + r4, top + height, left, top + height, left, top + height - r4, left, top + height - r4);
            // The last edge ends where the first curve starts, so the outline is continuous even
            // though the figure is never explicitly closed.
            gp.AddLine(left, top + height - r4, left, top + r1);

            return gp;
        }

        /// <summary>
        /// Splits a ContentAlignment into a vertical LineAlignment and a horizontal Alignment;
        /// BottomRight gives Far and Far, MiddleLeft gives Center and Near. Any other value keeps
        /// StringFormat's Near defaults.
        /// </summary>
        private StringFormat StringFormatAlignment(ContentAlignment textalign)
        {
            var sf = new StringFormat();

            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    sf.LineAlignment = StringAlignment.Near;
                    break;

                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    sf.LineAlignment = StringAlignment.Center;
                    break;

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    sf.LineAlignment = StringAlignment.Far;
                    break;
            }

            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    sf.Alignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    sf.Alignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    sf.Alignment = StringAlignment.Far;
                    break;
            }

            return sf;
        }

        /// <summary>
        /// Draws a one-pixel border along the outer edge, using the disabled begin colour when the
        /// control is disabled.
        /// </summary>
        private void DrawOuterStroke(Graphics g)
        {
            if (mButtonStyle == Style.Flat && mButtonState == State.None)
                return;
            
            var rect = mControl.ClientRectangle;
            // Shrinking by 1 keeps the right and bottom lines inside the client area; for a width
            // of 100 the stroke spans x = 0 to 99.
            rect.Width -= 1;
            rect.Height -= 1;

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                using (Pen p = new Pen((mControl.Enabled == true) ? BorderOuterColor : BackDisabledGradientBegin))
                {
                    g.DrawPath(p, path);
                }
            }
        }

        /// <summary>
        /// Draws a second border one pixel inside the outer one, using the disabled end colour when
        /// the control is disabled.
        /// </summary>
        private void DrawInnerStroke(Graphics g)
        {
            if (mButtonStyle == Style.Flat && mButtonState == State.None)
                return;
            
            var rect = mControl.ClientRectangle;
            rect.X++;
            rect.Y++;
            // Width minus 3 with X plus 1 puts the right edge at x = 98 for a width of 100, one
            // pixel inside the outer stroke at 99.
            rect.Width -= 3;
            rect.Height -= 3;

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                using (Pen p = new Pen((mControl.Enabled == true) ? BorderInnerColor : BackDisabledGradientEnd))
                {
                    g.DrawPath(p, path);
                }
            }
        }

        /// <summary>
        /// Fills the rounded shape with a top-to-bottom gradient, choosing the normal or the
        /// disabled colour pair.
        /// </summary>
        private void DrawBackground(Graphics g)
        {
            if (mButtonStyle == Style.Flat && mButtonState == State.None)
                return;
            
            var rect = mControl.ClientRectangle;
            rect.Width--;
            rect.Height--;

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                if (mControl.Enabled == true)
                {
                    using (LinearGradientBrush b = new LinearGradientBrush(path.GetBounds(), BackGradientBegin, BackGradientEnd, LinearGradientMode.Vertical))
                    {
                         g.FillPath(b, path);
                    }
                }
                else
                {
                     using (LinearGradientBrush b = new LinearGradientBrush(path.GetBounds(), BackDisabledGradientBegin, BackDisabledGradientEnd, LinearGradientMode.Vertical))
                    {
                        g.FillPath(b, path);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the checked gradient only when the button is checked and enabled.
        /// </summary>
        private void DrawSelection(Graphics g)
        {
            if (mButtonState != State.Checked)
                return;

            if (mControl.Enabled == false)
                return;

            // Clipping to the inner-stroke shape keeps the fill within the border, so the
            // full-size path below can use square bottom corners.
            SetClip(g);

            var rect = new Rectangle(0, 0, mControl.Width, mControl.Height);

            // Only the top corners are rounded; the clip region supplies the rounded bottom.
            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, 0, 0))
            {
                using (LinearGradientBrush selbrush = new LinearGradientBrush(path.GetBounds(),
                                                                              mBackSelectedGradientBegin,
                                                                              mBackSelectedGradientEnd, LinearGradientMode.Vertical))
                {
                    g.FillPath(selbrush, path);
                }
            }

            // The clip is reset so that the image, text and strokes drawn afterwards are not cut
            // to this shape.
            g.ResetClip();
        }

        /// <summary>
        /// Paints the hover gradient the same way as DrawSelection, but only in the Hover state and
        /// also when disabled.
        /// </summary>
        private void DrawHighlight(Graphics g)
        {
            if (mButtonState == State.Checked)
                return;

            if (mButtonState != State.Hover)
                return;

            SetClip(g);

            var rect = new Rectangle(0, 0, mControl.Width, mControl.Height);

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, 0, 0))
            {
                using (LinearGradientBrush hlbrush = new LinearGradientBrush(path.GetBounds(), mBackMouseOverGradientBegin,
                                                                             mBackMouseOverGradientEnd, LinearGradientMode.Vertical))
                {
                    g.FillPath(hlbrush, path);
                }
            }

            g.ResetClip();
        }

        /// <summary>
        /// Draws the host's Text in its Font and ForeColor, aligned by TextAlign within the whole
        /// control.
        /// </summary>
        private void DrawText(Graphics g)
        {
            var sf = StringFormatAlignment(TextAlign);

            // Leaving out the bottom 3 pixels lifts centred text by 1.5 pixels and keeps
            // bottom-aligned text off the border.
            var rect = new Rectangle(0, 0, mControl.Width, mControl.Height - 3);

            g.DrawString(mControl.Text, mControl.Font, new SolidBrush(ForeColor), rect, sf);
        }

        /// <summary>
        /// Places the image 8 pixels in from the edges named by ImageAlign; the starting rectangle
        /// is the TopLeft position and is also kept for any value not listed.
        /// </summary>
        private void DrawImage(Graphics g)
        {
            if (Image == null)
                return;

            var rect = new Rectangle(8, 8, ImageSize.Width, ImageSize.Height);

            switch (ImageAlign)
            {
                case ContentAlignment.TopCenter:
                    rect = new Rectangle(mControl.Width/2 - ImageSize.Width/2, 8, ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.TopRight:
                    // For a 100 by 40 control and a 24 by 24 image, TopRight gives x = 100 - 8 -
                    // 24 = 68 and y = 8; centred cases use integer halves, so MiddleCenter gives x
                    // = 50 - 12 = 38 and y = 20 - 12 = 8.
                    rect = new Rectangle(mControl.Width - 8 - ImageSize.Width, 8, ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.MiddleLeft:
                    rect = new Rectangle(8, mControl.Height/2 - ImageSize.Height/2, ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.MiddleCenter:
                    rect = new Rectangle(mControl.Width/2 - ImageSize.Width/2, mControl.Height/2 - ImageSize.Height/2,
                                         ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.MiddleRight:
                    rect = new Rectangle(mControl.Width - 8 - ImageSize.Width, mControl.Height/2 - ImageSize.Height/2,
                                         ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.BottomLeft:
                    rect = new Rectangle(8, mControl.Height - 8 - ImageSize.Height, ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.BottomCenter:
                    rect = new Rectangle(mControl.Width/2 - ImageSize.Width/2, mControl.Height - 8 - ImageSize.Height,
                                         ImageSize.Width, ImageSize.Height);
                    break;

                case ContentAlignment.BottomRight:
                    rect = new Rectangle(mControl.Width - 8 - ImageSize.Width, mControl.Height - 8 - ImageSize.Height,
                                         ImageSize.Width, ImageSize.Height);
                    break;
            }

            // When disabled, a faded grey copy is built on every paint and disposed right after
            // drawing.
            if (mControl.Enabled == true)
                g.DrawImage(Image, rect);
            else
                using (Bitmap gray = MakeGrayscale(Image))
                    g.DrawImage(gray, rect);
        }

        /// <summary>
        /// Clips to the same inset shape as the inner stroke; callers must call ResetClip
        /// afterwards.
        /// </summary>
        private void SetClip(Graphics g)
        {
            var rect = mControl.ClientRectangle;
            rect.X++;
            rect.Y++;
            rect.Width -= 3;
            rect.Height -= 3;

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                g.SetClip(path);
            }
        }

        /// <summary>
        /// Order matters: fills first, the image and text above them, and the strokes last so the
        /// borders stay visible over the selection and highlight.
        /// </summary>
        public void GradientControl_Paint(Object sender, PaintEventArgs e)
        {
            // Anti-aliasing smooths the curved corners, and bicubic interpolation is used when the
            // image is scaled to ImageSize.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            DrawBackground(e.Graphics);
            DrawSelection(e.Graphics);
            DrawHighlight(e.Graphics);
            DrawImage(e.Graphics);
            DrawText(e.Graphics);
            DrawOuterStroke(e.Graphics);
            DrawInnerStroke(e.Graphics);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Gives the window a rounded Region so that the corners outside the curve are neither
        /// painted nor hit-tested.
        /// </summary>
        public void GradientControl_Resize(Object sender, EventArgs e)
        {
            var rect = mControl.ClientRectangle;
            // Growing the rectangle by one pixel on every side keeps the outer stroke's edge
            // pixels inside the region.
            rect.X -= 1;
            rect.Y -= 1;
            rect.Width += 2;
            rect.Height += 2;

            using (GraphicsPath path = RoundRect(rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                mControl.Region = new Region(path);
            }
        }

        /// <summary>
        /// Ignored while checked; otherwise switches to Hover and reverses any fade-out into a
        /// fade-in.
        /// </summary>
        public void GradientControl_MouseEnter(Object sender, EventArgs e)
        {
            if (mButtonState == State.Checked)
                return;

            mButtonState = State.Hover;
            mFadeOut.Stop();
            mFadeIn.Start();
        }

        /// <summary>
        /// Ignored while checked; otherwise returns to None and starts the fade-out.
        /// </summary>
        public void GradientControl_MouseLeave(Object sender, EventArgs e)
        {
            if (mButtonState == State.Checked)
                return;

            if (mButtonStyle == Style.Flat) mGlowAlpha = 0;
            mButtonState = State.None;

            mFadeIn.Stop();
            mFadeOut.Start();
        }

        /// <summary>
        /// Raises the glow by 30 per tick and repaints. In Default style, starting from 0, eight
        /// ticks reach 240 and the ninth clamps to 255 and stops the timer, about 270 ms at the
        /// default interval.
        /// </summary>
        private void mFadeIn_Tick(Object sender, EventArgs e)
        {
            if (mButtonStyle == Style.Flat) mGlowAlpha = 0;
            
            // Comparing before adding keeps the value from passing 255.
            if (mGlowAlpha + 30 >= 255)
            {
                mGlowAlpha = 255;
                mFadeIn.Stop();
            }
            else
            {
                mGlowAlpha += 30;
            }

            mControl.Invalidate();
        }

        /// <summary>
        /// Lowers the glow by 30 per tick and repaints; from 255, eight ticks reach 15 and the
        /// ninth clamps to 0 and stops the timer.
        /// </summary>
        private void mFadeOut_Tick(object sender, EventArgs e)
        {
            if (mButtonStyle == Style.Flat) mGlowAlpha = 0;
            
            if (mGlowAlpha - 30 <= 0)
            {
                mGlowAlpha = 0;
                mFadeOut.Stop();
            }
            else
            {
                mGlowAlpha -= 30;
            }

            mControl.Invalidate();
        }

        #endregion

        /// <summary>
        /// Returns a new bitmap with a grey, semi-transparent copy of the image; the caller owns it
        /// and must dispose it, as DrawImage does.
        /// </summary>
        public static System.Drawing.Bitmap MakeGrayscale(System.Drawing.Image original)
        {
            System.Drawing.Bitmap newBitmap = new System.Drawing.Bitmap(original.Width, original.Height);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newBitmap);

            // Each output colour channel becomes .3R + .59G + .2B of the source, and alpha is
            // scaled to 45%. A pixel (100, 200, 50) becomes about 158 in every channel, and full
            // alpha 255 drops to about 115.
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(
                new float[][] 
                    {
                        new float[] {.3f, .3f, .3f, 0, 0},
                        new float[] {.59f, .59f, .59f, 0, 0},
                        new float[] {.2f, .2f, .2f, 0, 0},
                        new float[] {0, 0, 0, 0.45f, 0},
                        new float[] {0, 0, 0, 0, 1}
                    });

            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

            attributes.SetColorMatrix(colorMatrix);
            // Drawing through the attributes applies the matrix to every pixel at the original
            // size.
            g.DrawImage(original, new System.Drawing.Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
            g.Dispose();
            return newBitmap;
        }
    }
}
