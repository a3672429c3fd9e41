/*
 * Shows three transformation buttons with move, rotate and mirror images in a group panel, and
 * attaches a controller to this control; resizing recentres the middle button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GdiDrawingControl.CadDrawing;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace RenviRen.Common.Controls
{
    public partial class DrawingTransformationToolsUC : UserControl
    {
        public DrawingTransformationToolsUC()
        {
            InitializeComponent();            
            LoadButtonImages();
            // Created after layout and images, so the controller gets buttons that already exist.
            _controller = new DrawingTransformationToolsUCController(this);
        }

        public DrawingTransformationToolsUC(System.ComponentModel.IContainer container)
        {
            ///
            /// Erforderlich für die Unterstützung des Windows.Forms-Klassenkompositions-Designers
            ///
            container.Add(this);
            InitializeComponent();
            LoadButtonImages();
            _controller = new DrawingTransformationToolsUCController(this);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Mirror is anchored to the right edge and move stays left, so only their gap changes;
            // with designer sizes (144 - 72 - 62) / 2 = 5 puts rotate at x = 77.
            double dDeltaSpace = (rbtnTranMirror.Location.X - rbtnTranMove.Bounds.Right);
            dDeltaSpace = (dDeltaSpace - rbtnTranRot.Width) / 2.0;

            rbtnTranRot.Location = new Point(rbtnTranMove.Bounds.Right + System.Convert.ToInt32(dDeltaSpace), rbtnTranRot.Location.Y);
        }
    }
}
