using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.GridManager.Tools.Dialogs
{
    /// <summary>
    /// Defines a subclass of the numericupdown element that does not show any arrows, letting the 
    /// position to be determined through code only.
    /// </summary>
    public class NoArrowsNumericUpDown : NumericUpDown
    {
        Rectangle m_CopyOfRectangle;
        Graphics m_CopyOfGraphics;

        public NoArrowsNumericUpDown() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the component
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // NoArrowsNumericUpDown
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Size = new System.Drawing.Size(120, 20);

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        public void HideArrows()
        {
            // Controls[0] is taken to be the up/down arrow part; its width is what gets clipped
            // off and shifted, so this must run after the control has been created with its
            // children.
            int separatorWidth = Controls[0].Width;
            // Clipping the region to the text part hides the arrows; the extra pixel also drops
            // the inner border seam.
            Region = new System.Drawing.Region(new Rectangle(0, 0, Width - separatorWidth - 1, Height));
            Location = new Point(Location.X + separatorWidth - 1, Location.Y);

            // Outline rectangle in parent coordinates, two pixels outside the box, drawn on the
            // form rather than on this control.
            m_CopyOfRectangle = new Rectangle(Location.X - 2, Location.Y - 2, ClientRectangle.Width + 2 - separatorWidth, ClientRectangle.Height + 2);
            Controls[0].Hide();

            // Set up graphics context to paint in. NumericUpDown does NOT allow painting ON this component, only in PARENT.
            Control ctrl = Parent;
            // Walks up to the containing form; the control must already be placed on a form, or
            // this loop reaches a null parent.
            while (!(ctrl is Form))
                ctrl = ctrl.Parent;
            Form myParentForm = (Form)ctrl;
            m_CopyOfGraphics = myParentForm.CreateGraphics();
            Paint += new PaintEventHandler(NoArrowsNumericUpDown_Paint);
        }

        private void NoArrowsNumericUpDown_Paint(object sender, PaintEventArgs e)
        {
            m_CopyOfGraphics.DrawRectangle(Pens.CadetBlue, m_CopyOfRectangle);
        }
    }
}
