/*
 * A RadioButton shown as a flat, borderless push button whose look is drawn by a GradientControl
 * helper built around this control. Mouse enter/leave and focus got/lost go to the helper's hover
 * handlers, and Paint and Resize go to its paint and resize handlers. Every appearance property
 * forwards to the helper, which holds the state. The constructor must create the helper before
 * InitializeComponent binds these handlers. Unlike the push button, there are no mouse down/up
 * handlers: the selected gradient follows the radio button's own Checked value through
 * CheckedChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevan.UIControls
{
    /// <summary>
    /// This custom radioButton consists of a gradient with two transitions (from begin colour to end colour on the top half and from the same end to the same begin colour on the bottom half).
    /// It bears an additional gradient which transposes on setting the Checked property to true (two from-to colors in this case), the gradient is based on 2D coordinates.
    /// To make the control look stylized, the corners are round and there are two borders that confine the button: a slim white line and a wider black border.
    /// This RadioButton supports an image. Image sizes are not checked. The image has an assigned ImageAlign.
    /// The text also has a TextAlign.
    /// </summary>
    public class GradientRadioButton : RadioButton
    {
        /// <summary>
        /// The helper holds all appearance state and does the painting. It must exist before any
        /// forwarded property is set or any handler is bound.
        /// </summary>
        private GradientControl _gradientControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The constructor
        /// </summary>
        public GradientRadioButton()
        {
            // Created first because InitializeComponent subscribes this instance's methods to
            // events; building those delegates on a null reference would throw.
            _gradientControl = new GradientControl(this);
            //This call is required by the Windows.Forms Control Designer.
            InitializeComponent();
            // AllPaintingInWmPaint together with DoubleBuffer erases and paints in one buffered
            // pass, which avoids flicker from the rounded gradient being redrawn.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // ResizeRedraw invalidates the whole surface on resize, so the gradient and corners
            // are rebuilt for the new size, not just for the exposed strip.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // WinForms rejects a transparent BackColor unless this style is set, so it must come
            // before the assignment below.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // UserPaint lets the Paint handler draw the control instead of the system button
            // renderer.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true, meaning an explicit
            // Dispose call and not finalization. The base class is always disposed last.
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
            this.Name = "GradientRadioButton";
            this.Appearance = Appearance.Button;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;

            this.Size = new System.Drawing.Size(100, 32);

            // Events
            this.MouseEnter += _gradientControl.GradientControl_MouseEnter;
            this.MouseLeave += _gradientControl.GradientControl_MouseLeave;
            this.GotFocus += _gradientControl.GradientControl_MouseEnter;
            this.LostFocus += _gradientControl.GradientControl_MouseLeave;
            this.CheckedChanged += GradientCheckButton_CheckedChanged;
            this.Paint += _gradientControl.GradientControl_Paint;
            this.Resize += _gradientControl.GradientControl_Resize;
        }
        #endregion

        #region Forwarded Properties

        /// <summary>
        /// The value is passed on unchecked. With the default 32-pixel height, the description's
        /// limit works out to 16.
        /// </summary>
        [Category("Custom Appearance"), DefaultValue(8), Description(@"The radius for the button corners. The greater this value is, the more 'smooth' the corners are. This property should not be greater than half of the controls height.")]
        public int CornerRadius
        {
            get { return _gradientControl.CornerRadius; }
            set { _gradientControl.CornerRadius = value; }
        }

        /// <summary>
        /// This begin/end pair is the gradient for the idle state.
        /// </summary>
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

        /// <summary>
        /// This pair is used once the helper's hover handler has run, from mouse enter or from
        /// gaining focus.
        /// </summary>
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

        /// <summary>
        /// This pair applies while the helper's Checked is true, which here mirrors this radio
        /// button's Checked.
        /// </summary>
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

        /// <summary>
        /// This pair is the gradient for the disabled state.
        /// </summary>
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

        [Category("Custom Appearance"), DefaultValue(typeof(Color), "30"), Description("Timer interval for fade in.")]
        public int FadeIn
        {
            get { return _gradientControl.FadeIn; }
            set { _gradientControl.FadeIn = value; }
        }
        [Category("Custom Appearance"), DefaultValue(typeof(Color), "30"), Description("Timer interval for fade out.")]
        public int FadeOut
        {
            get { return _gradientControl.FadeOut; }
            set { _gradientControl.FadeOut = value; }
        }
        #endregion
        #region Text Properties

        /// <summary>
        /// Declared with new, so it hides Control.ForeColor. Code that sets ForeColor through a
        /// Control or RadioButton reference reaches the base property and not the helper.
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
        /// This also hides the base Image with new. Setting Image through a ButtonBase reference
        /// bypasses the helper.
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

        /// <summary>
        /// The size is handed to the helper as is. Per the class summary, it is not checked against
        /// the image's real dimensions.
        /// </summary>
        [Category("Image"), DefaultValue(typeof(Size), "24, 24"), Description("The size of the image to be displayed on thebutton. This property defaults to 24x24.")]
        public Size ImageSize
        {
            get { return _gradientControl.ImageSize; }
            set { _gradientControl.ImageSize = value; }
        }

        #endregion

        /// <summary>
        /// CheckedChanged fires both when this button is chosen and when another button in its
        /// group clears it. Copying the value each time keeps the helper's selected gradient in
        /// sync in both directions.
        /// </summary>
        private void GradientCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            _gradientControl.Checked = this.Checked;
        }
    }
}
