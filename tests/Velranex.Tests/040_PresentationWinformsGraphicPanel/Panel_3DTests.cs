/*
 * Checks how Panel_3D hands keyboard and wheel input to its tool list. Each event goes to every
 * tool, starting with the one added last. The panel repaints once for an event if a tool reports a
 * change. The test records each call in a shared list and counts Invalidated events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Presentation.Winforms.GraphicPanel;
using Xunit;

namespace Velranex.Tests.GraphicPanel
{
    public class Panel_3DTests
    {
        /// <summary>
        /// A tool that logs its name and each event to the shared list, then returns the answer it
        /// was built with, so the test decides which tool reports a change.
        /// </summary>
        private class Recording : Tool
        {
            private readonly string _name;
            private readonly bool _changes;
            private readonly List<string> _seen;
            public Recording(string name, bool changes, List<string> seen) { _name = name; _changes = changes; _seen = seen; }
            public override bool OnKeyPress(object sender, Keys e) { _seen.Add(_name + " " + e); return _changes; }
            public override bool OnMouseWheel(object sender, MouseEventArgs e) { _seen.Add(_name + " wheel " + e.Delta); return _changes; }
        }

        /// <summary>Raises the panel's mouse wheel as Windows Forms does.</summary>
        private class WheelPanel : Panel_3D
        {
            /// <summary>
            /// Calls the protected OnMouseWheel with no button pressed, at point (10, 10), the way
            /// a wheel turn reaches the panel.
            /// </summary>
            public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta)); }
        }

        [Fact]
        public void ToolsGetEachEventLastAddedFirstAndAChangeRepaintsThePanel()
        {
            List<string> seen = new List<string>();
            WheelPanel panel = new WheelPanel();
            // Reading Handle creates the window; Windows Forms raises Invalidated only for a
            // control whose handle exists, so without this line repaints would stay 0.
            IntPtr handle = panel.Handle;
            int repaints = 0;
            panel.Invalidated += (s, e) => repaints++;
            panel.Tools.Add(new Recording("navigate", false, seen));
            panel.Tools.Add(new Recording("select", true, seen));

            panel.KeyHandle(Keys.Delete);
            panel.Wheel(120);
            // Both tools see each event even though select returns true, so a reported change does
            // not stop the event reaching the others.
            Assert.Equal(new[] { "select Delete", "navigate Delete", "select wheel 120", "navigate wheel 120" }, seen);
            Assert.Equal(2, repaints);

            // Index 1 is select, the only tool that reports a change, so Escape reaches navigate
            // alone, which returns false and leaves the count at 2.
            panel.Tools.RemoveAt(1);
            panel.KeyHandle(Keys.Escape);
            Assert.Equal(2, repaints);
        }
    }
}
