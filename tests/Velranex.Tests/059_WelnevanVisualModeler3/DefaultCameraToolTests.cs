/*
 * Checks that a right-button press on a shown graphics control turns edge detection off, and that
 * assigning a new camera tool while that press is still held turns edge detection back on.
 */
using System.Reflection;
using System.Windows.Forms;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Tools;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class DefaultCameraToolTests
    {
        [Fact]
        public void SwitchingTheCameraToolDuringARotateDragTurnsEdgesBackOn()
        {
            using (var shown = new ShownScene(new Library()))
            {
                var settings = shown.Control.Renderer.RenderingSettings;
                settings.EdgeDetectionEnabled = true;
                var surface = shown.Control.ImplementingControl.AsControl();
                // OnMouseDown is protected on Control, so it is found and invoked by reflection.
                // No mouse-up follows, which leaves the drag open when the tool is swapped.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(surface, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 200, 150, 0) });
                Assert.False(settings.EdgeDetectionEnabled);

                shown.Control.CameraTool = new DefaultCameraTool();

                Assert.True(settings.EdgeDetectionEnabled);
            }
        }
    }
}
