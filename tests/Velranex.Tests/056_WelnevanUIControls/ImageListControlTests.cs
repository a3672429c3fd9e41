/*
 * Tests the layout of ImageListControl. The tiles sit inside a single inner Panel and are placed
 * in rows that fit the control's width. A vertical scroll bar appears and is given enough range
 * when the last row ends below the control.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class ImageListControlTests
    {
        private class Element : global::Welnevan.UIControls.ILibraryElement
        {
            public string ID { get; set; }
            public string DisplayName { get; set; }
            public string Icon { get; set; }
        }

        /// <summary>
        /// Returns the tiles of the control's only Panel; Single throws if there is no Panel or
        /// more than one.
        /// </summary>
        private static Control[] Tiles(Control list)
        {
            return list.Controls.OfType<Panel>().Single().Controls.Cast<Control>().ToArray();
        }

        [Fact]
        public void TilesAreLaidOutInRowsThatFitTheControl()
        {
            // Two 50-wide tiles with a gap of 10 need 110, so a 100-wide control holds one a row.
            using (var list = new global::Welnevan.UIControls.ImageListControl(null, new Size(50, 50), 0, 5, 10) { Size = new Size(100, 200) })
            {
                list.AddItems(new[] { new Element { ID = "a" }, new Element { ID = "b" } });
                // The second tile does not fit beside the first, so it starts a new row at y 50,
                // the tile height.
                Assert.Equal(new[] { new Point(0, 0), new Point(0, 50) }, Tiles(list).Select(t => t.Location));
            }

            // A list whose item size was left unset still takes its items.
            using (var list = new global::Welnevan.UIControls.ImageListControl())
            {
                list.AddItems(new[] { new Element { ID = "a" }, new Element { ID = "b" } });
                Assert.Equal(2, Tiles(list).Length);
            }
        }

        [Fact]
        public void TheScrollBarShowsAndReachesALastRowThatEndsBelowTheControl()
        {
            using (var form = new Form())
            using (var list = new global::Welnevan.UIControls.ImageListControl(null, new Size(50, 50), 0) { Size = new Size(60, 120), ShowScrollBar = -1 })
            {
                form.Controls.Add(list);
                // The form is shown before items are added because a WinForms control reports
                // Visible as false while its parent is not shown.
                form.Show();
                // The third row starts at 100, inside the control, and ends at 150, below it.
                list.AddItems(new[] { new Element { ID = "a" }, new Element { ID = "b" }, new Element { ID = "c" } });

                var bar = list.Controls.OfType<VScrollBar>().Single();
                Assert.True(bar.Visible);
                // A Maximum of at least 150 lets the scroll range reach the third row's bottom
                // edge.
                Assert.True(bar.Maximum >= 150);
            }
        }
    }
}
