using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// This custom push button consists of a gradient with two transitions (from begin colour to end colour on the top half and from the same end to the same begin colour on the bottom half).
    /// It bears an additional gradient which transposes on setting the Checked property to true (two from-to colors in this case), the gradient is based on 2D coordinates.
    /// To make the control look stylized, the corners are round and there are two borders that confine the button: a slim white line and a wider black border.
    /// This button supports an image. Image sizes are not checked. The image has an assigned ImageAlign.
    /// The text also has a TextAlign.
    /// </summary>
    public class GradientPushButton : Button
    {
        /// <summary>
        /// All drawing, hover tracking, fade timing and image layout are delegated to this helper,
        /// which receives the button itself so it can paint onto it and invalidate it.
        /// </summary>
        private GradientControl _gradientControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// True while Return is held, so auto-repeat does not raise Click again.
        /// </summary>
        private bool _returnDown;

        /// <summary>
        /// The constructor
        /// </summary>
        public GradientPushButton()
        {
            // The helper must exist before InitializeComponent runs, because that method
            // subscribes its handlers to this button's events and would otherwise dereference
            // null.
            _gradientControl = new GradientControl(this);
            //This call is required by the Windows.Forms Control Designer.
            InitializeComponent();
            // These styles together make the control paint itself entirely in its own Paint
            // handler, double-buffered, and repaint on every resize so the rounded corners never
            // stretch.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // SupportsTransparentBackColor must be set before BackColor is made transparent,
            // otherwise Windows Forms rejects the transparent colour.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // A transparent back colour lets the parent show through outside the rounded corners.
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released on an explicit dispose; the finalizer path
            // skips them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "GradientPushButton";
            this.Size = new System.Drawing.Size(100, 32);
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;

            // Events
            this.MouseEnter += _gradientControl.GradientControl_MouseEnter;
            this.MouseLeave += _gradientControl.GradientControl_MouseLeave;
            this.GotFocus += _gradientControl.GradientControl_MouseEnter;
            this.LostFocus += _gradientControl.GradientControl_MouseLeave;
            this.KeyDown += GradientPushButton_KeyDown;
            this.KeyUp += GradientPushButton_KeyUp;
            this.LostFocus += (s, e) => _returnDown = false;
            this.Paint += _gradientControl.GradientControl_Paint;
            this.Resize += _gradientControl.GradientControl_Resize;

            // Mouse
            this.MouseDown += GradientPushButton_MouseDown;
            this.MouseUp += GradientPushButton_MouseUp;
        }

        #endregion
        #region Forwarded Properties

        /// <summary>
        /// The setter forwards without clamping, so values above half the height are passed to the
        /// helper unchanged.
        /// </summary>
        [Category("Custom Appearance"), DefaultValue(8), Description(@"The radius for the button corners. The greater this value is, the more 'smooth' the corners are. This property should not be greater than half of the controls height.")]
        public int CornerRadius
        {
            get { return _gradientControl.CornerRadius; }
            set { _gradientControl.CornerRadius = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "PowderBlue"), Description("The base color of the button.")]
        public Color BackGradientBegin
        {
            get { return _gradientControl.BackGradientBegin; }
            set { _gradientControl.BackGradientBegin = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "CornflowerBlue"), Description("The base color of the button.")]
        public Color BackGradientEnd
        {
            get { return _gradientControl.BackGradientEnd; }
            set { _gradientControl.BackGradientEnd = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "CornflowerBlue"), Description("The colour of the highlight on the top of the button.")]
        public Color BackMouseOverGradientBegin
        {
            get { return _gradientControl.BackMouseOverGradientBegin; }
            set { _gradientControl.BackMouseOverGradientBegin = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "PowderBlue"), Description("The colour of the highlight on the top of the button.")]
        public Color BackMouseOverGradientEnd
        {
            get { return _gradientControl.BackMouseOverGradientEnd; }
            set { _gradientControl.BackMouseOverGradientEnd = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "RoyalBlue"), Description("The colour of the selection on the top of the button.")]
        public Color BackSelectedGradientBegin
        {
            get { return _gradientControl.BackSelectedGradientBegin; }
            set { _gradientControl.BackSelectedGradientBegin = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "RoyalBlue"), Description("The colour of the selection on the top of the button.")]
        public Color BackSelectedGradientEnd
        {
            get { return _gradientControl.BackSelectedGradientEnd; }
            set { _gradientControl.BackSelectedGradientEnd = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "SystemColors.ControlDark"), Description("The colour drawn when the button is disabled.")]
        public Color BackDisabledGradientBegin
        {
            get { return _gradientControl.BackDisabledGradientBegin; }
            set { _gradientControl.BackDisabledGradientBegin = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "SystemColors.ControlDark"), Description("The colour drawn when the button is disabled.")]
        public Color BackDisabledGradientEnd
        {
            get { return _gradientControl.BackDisabledGradientEnd; }
            set { _gradientControl.BackDisabledGradientEnd = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "White"), Description("The colour of the inner border.")]
        public Color BorderInnerColor
        {
            get { return _gradientControl.BorderInnerColor; }
            set { _gradientControl.BorderInnerColor = value; }
        }

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "Black"), Description("The colour of the outer border.")]
        public Color BorderOuterColor
        {
            get { return _gradientControl.BorderOuterColor; }
            set { _gradientControl.BorderOuterColor = value; }
        }

        /// <summary>
        /// Although declared with a Color default type, this is an integer interval; the designer
        /// compares defaults by value, so the attribute does not mark the default as 30.
        /// </summary>
        [Category("Custom Appearance"), DefaultValue(typeof(Color), "30"), Description("Timer interval for fade in.")]
        public int FadeIn
        {
            get { return _gradientControl.FadeIn; }
            set { _gradientControl.FadeIn = value; }
        }
        /// <summary>
        /// Same integer interval as FadeIn, used for the fade back to the normal colours when the
        /// pointer or focus leaves.
        /// </summary>
        [Category("Custom Appearance"), DefaultValue(typeof(Color), "30"), Description("Timer interval for fade out.")]
        public int FadeOut
        {
            get { return _gradientControl.FadeOut; }
            set { _gradientControl.FadeOut = value; }
        }
        #endregion
        #region Text Properties

        /// <summary>
        /// Hides Control.ForeColor so the text colour is stored in the helper that does the custom
        /// painting, not in the base control.
        /// </summary>
        [Category("Text"), Browsable(true), DefaultValue(typeof(Color), "White"), Description("The color with which the text is drawn.")]
        public new Color ForeColor
        {
            get { return _gradientControl.ForeColor; }
            set { _gradientControl.ForeColor = value; }
        }

        [Category("Text"), DefaultValue(typeof(ContentAlignment), "MiddleCenter"), Description("The alignment of the button text that is displayed on the control.")]
        public ContentAlignment TextAlign
        {
            get { return _gradientControl.TextAlign; }
            set { _gradientControl.TextAlign = value; }
        }
        #endregion
        #region Image Properties

        /// <summary>
        /// Hides Button.Image so the base class never draws the picture itself; the helper draws it
        /// using ImageAlign and ImageSize.
        /// </summary>
        [Category("Image"), DefaultValue(null), Description("The image displayed on the button that is used to help the user identify it's function if the text is ambiguous.")]
        public new Image Image
        {
            get { return _gradientControl.Image; }
            set { _gradientControl.Image = value; }
        }
        
        [Category("Image"), DefaultValue(typeof(ContentAlignment), "MiddleCenter"), Description("The alignment of the image in relation to the button.")]
        public ContentAlignment ImageAlign
        {
            get { return _gradientControl.ImageAlign; }
            set { _gradientControl.ImageAlign = value; }
        }

        [Category("Image"), DefaultValue(typeof(Size), "24, 24"), Description("The size of the image to be displayed on thebutton. This property defaults to 24x24.")]
        public Size ImageSize
        {
            get { return _gradientControl.ImageSize; }
            set { _gradientControl.ImageSize = value; }
        }

        #endregion

        /// <summary>
        /// Pressing the mouse shows the selected gradient for as long as the button is held.
        /// </summary>
        private void GradientPushButton_MouseDown(object sender, MouseEventArgs e)
        {
            _gradientControl.Checked = true;
        }

        /// <summary>
        /// Releasing the mouse, wherever the pointer is, restores the hover or normal gradient.
        /// </summary>
        private void GradientPushButton_MouseUp(object sender, MouseEventArgs e)
        {
            _gradientControl.Checked = false;
        }

        /// <summary>
        /// Return raises Click here once per press (the base button already handles Space), so
        /// keyboard activation works alongside the custom painting; no pressed gradient is shown for keys.
        /// </summary>
        private void GradientPushButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !_returnDown)
            {
                _returnDown = true;
                PerformClick();
            }
        }

        /// <summary>
        /// Releasing Return allows the next press to raise Click.
        /// </summary>
        private void GradientPushButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                _returnDown = false;
        }

    }
}
