/*
 * A CheckBox shown as a flat button whose painting and its response to hover, focus and resizing
 * are handed to a GradientControl helper that is built with a reference to this control. The
 * constructor creates the helper first, then InitializeComponent subscribes the helper's handlers
 * to this control's MouseEnter, MouseLeave, GotFocus, LostFocus, Resize and Paint events. The
 * designer properties store nothing here: each getter and setter forwards to the helper, which
 * holds the appearance settings. The checked state is copied to the helper whenever CheckedChanged
 * fires.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    public class GradientCheckButton:CheckBox
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so every forwarding property and
        /// event subscription refers to the same helper instance for the control's lifetime.
        /// </summary>
        readonly GradientControl _gradientControl;
        /// <summary>
        /// Stays null unless something assigns it, which is why Dispose checks it before disposing.
        /// </summary>
        System.ComponentModel.Container components = null;

        public GradientCheckButton()
        {
            // Must run before InitializeComponent, which builds delegates from this field's
            // methods; with the field still null, those subscriptions would fail.
            _gradientControl=new GradientControl(this);

            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint makes the control draw everything through the
            // Paint event, which is wired to the helper. DoubleBuffer cuts flicker, and
            // ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            // Without this style, assigning Color.Transparent to BackColor throws an
            // ArgumentException, so it must be set before that assignment.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose call, not from a
        /// finalizer; base.Dispose runs last in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appearance.Button with a flat style and a zero border hides the standard check glyph and
        /// frame. GotFocus and LostFocus reuse the mouse enter and leave handlers, so keyboard
        /// focus gets the same handling as hovering.
        /// </summary>
        private void InitializeComponent()
        {
            #region InitialiseComponent
            Name = "GradientCheckButton";
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Size = new Size(100, 32);
            MouseEnter += _gradientControl.GradientControl_MouseEnter;
            MouseLeave += _gradientControl.GradientControl_MouseLeave;
            GotFocus += _gradientControl.GradientControl_MouseEnter;
            LostFocus += _gradientControl.GradientControl_MouseLeave;
            Resize += _gradientControl.GradientControl_Resize;

            Appearance = Appearance.Button;
            Paint += _gradientControl.GradientControl_Paint;

            Resize += _gradientControl.GradientControl_Resize;

            CheckedChanged += GradientCheckButton_CheckedChanged;
            
            #endregion
        }

        #region Design Time Properties


        /// <summary>
        /// The value is passed to the helper unchanged; this setter applies no limit against the
        /// control's height.
        /// </summary>
        [Category("Custom Appearance")]
        [DefaultValue(8)]
        [Description("The radius for the button corners. The greater this value is, the more 'smooth' the corners are. This property should not be greater than half of the controls height.")]
        public int CornerRadius
        {
            get { return _gradientControl.CornerRadius; }
            set { _gradientControl.CornerRadius = value; }
        }
        

        /// <summary>
        /// DefaultValue only tells the designer when to serialize a value or what Reset restores;
        /// it does not set the starting colour, which comes from whatever the helper holds.
        /// </summary>
        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "PowderBlue")]
        [Description("The base color of the button.")]
        public Color BackGradientBegin
        {
            get { return _gradientControl.BackGradientBegin; }
            set { _gradientControl.BackGradientBegin = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Description("The base color of the button.")]
        public Color BackGradientEnd
        {
            get { return _gradientControl.BackGradientEnd; }
            set { _gradientControl.BackGradientEnd = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Description("The colour of the highlight on the top of the button.")]
        public Color BackMouseOverGradientBegin
        {
            get { return _gradientControl.BackMouseOverGradientBegin; }
            set { _gradientControl.BackMouseOverGradientBegin = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "PowderBlue")]
        [Description("The colour of the highlight on the top of the button.")]
        public Color BackMouseOverGradientEnd
        {
            get { return _gradientControl.BackMouseOverGradientEnd; }
            set { _gradientControl.BackMouseOverGradientEnd = value; }
        }
        
        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "RoyalBlue")]
        [Description("The colour of the selection on the top of the button.")]
        public Color BackSelectedGradientBegin
        {
            get { return _gradientControl.BackSelectedGradientBegin; }
            set { _gradientControl.BackSelectedGradientBegin = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "RoyalBlue")]
        [Description("The colour of the selection on the top of the button.")]
        public Color BackSelectedGradientEnd
        {
            get { return _gradientControl.BackSelectedGradientEnd; }
            set { _gradientControl.BackSelectedGradientEnd = value; }
        }


        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "SystemColors.ControlDark")]
        [Description("The colour drawn when the button is disabled.")]
        public Color BackDisabledGradientBegin
        {
            get { return _gradientControl.BackDisabledGradientBegin; }
            set { _gradientControl.BackDisabledGradientBegin = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "SystemColors.ControlDark")]
        [Description("The colour drawn when the button is disabled.")]
        public Color BackDisabledGradientEnd
        {
            get { return _gradientControl.BackDisabledGradientEnd; }
            set { _gradientControl.BackDisabledGradientEnd = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "White")]
        [Description("The colour of the inner border.")]
        public Color BorderInnerColor
        {
            get { return _gradientControl.BorderInnerColor; }
            set { _gradientControl.BorderInnerColor = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("The colour of the outer border.")]
        public Color BorderOuterColor
        {
            get { return _gradientControl.BorderOuterColor; }
            set { _gradientControl.BorderOuterColor = value; }
        }

        /// <summary>
        /// Stored in the helper as a plain int; nothing here checks the range.
        /// </summary>
        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "30")]
        [Description("Timer interval for fade in.")]
        public int FadeIn
        {
            get { return _gradientControl.FadeIn; }
            set { _gradientControl.FadeIn = value; }
        }

        [Category("Custom Appearance")]
        [DefaultValue(typeof(Color), "30")]
        [Description("Timer interval for fade out.")]
        public int FadeOut
        {
            get { return _gradientControl.FadeOut; }
            set { _gradientControl.FadeOut = value; }
        }

        #region Text Properties
        /// <summary>
        /// Declared with new, so it hides Control.ForeColor only when accessed through this type;
        /// code holding a Control or CheckBox reference reads and writes the base property, not the
        /// helper's.
        /// </summary>
        [Category("Text")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "White")]
        [Description("The color with which the text is drawn.")]
        public new Color ForeColor
        {
            get { return _gradientControl.ForeColor; }
            set { _gradientControl.ForeColor = value; }
        }

        /// <summary>
        /// Like ForeColor, this hides the base TextAlign, so the base CheckBox value is left
        /// unchanged by this setter.
        /// </summary>
        [Category("Text")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Description("The alignment of the button text that is displayed on the control.")]
        public new ContentAlignment TextAlign
        {
            get { return _gradientControl.TextAlign; }
            set { _gradientControl.TextAlign = value; }
        }
        #endregion

        #region Image Properties

        /// <summary>
        /// Hides the base Image; the image is held by the helper, so the base ButtonBase.Image is
        /// left unchanged by this setter.
        /// </summary>
        [Category("Image")]
        [DefaultValue(null)]
        [Description("The image displayed on the button that is used to help the user identify it's function if the text is ambiguous.")]
        public new Image Image
        {
            get { return _gradientControl.Image; }
            set { _gradientControl.Image = value; }
        }

        [Category("Image")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Description("The alignment of the image in relation to the button.")]
        public new ContentAlignment ImageAlign
        {
            get { return _gradientControl.ImageAlign; }
            set { _gradientControl.ImageAlign = value; }
        }

        /// <summary>
        /// A new property with no base counterpart; the image size is read from the helper.
        /// </summary>
        [Category("Image")]
        [DefaultValue(typeof(Size), "24, 24")]
        [Description("The size of the image to be displayed on thebutton. This property defaults to 24x24.")]
        public Size ImageSize
        {
            get { return _gradientControl.ImageSize; }
            set { _gradientControl.ImageSize = value; }
        }
        #endregion

        #endregion

        /// <summary>
        /// Keeps the helper's Checked equal to the base CheckBox state after each toggle, whether
        /// it comes from a click or from code. Setting the helper directly would not change the
        /// base Checked value.
        /// </summary>
        private void GradientCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            _gradientControl.Checked = Checked;
        }
    }
}
