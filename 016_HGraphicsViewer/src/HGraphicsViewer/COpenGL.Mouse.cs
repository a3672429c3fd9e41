using System;
using System.Drawing;

namespace HGraphicsViewer
{
    public partial class COpenGL
    {
        /// <summary>The scene point under a point of the control.</summary>
        public PointF ConvertToScenePoint(Point mouseOnControl)
        {
            return _privateImplementation.ConvertToScenePoint(mouseOnControl);
        }

        /// <summary>The mouse rested on the viewer: with focus-by-mouse-move on, it takes the focus.</summary>
        private void MouseDelay_Tick(object sender, EventArgs e)
        {
            _mouseDelay.Enabled = false;
            if (_focusByMouseMove && !_parentControl.Focused)
            {
                _parentControl.Focus();
            }
        }
    }
}
