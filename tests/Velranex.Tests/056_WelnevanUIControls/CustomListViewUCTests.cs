/*
 * Checks that a list item whose icon cannot be loaded shows the placeholder, the image stored
 * under an empty key, and keeps it when the view is switched through the control's view combo box
 * and when the items are cleared and added again. The door's icon is a real file in the icon
 * folder, while the window has none.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class CustomListViewUCTests
    {
        /// <summary>
        /// A minimal library element; the window leaves Icon null.
        /// </summary>
        private class Element : global::Welnevan.UIControls.ILibraryElement
        {
            public string ID { get; set; }
            public string DisplayName { get; set; }
            public string Icon { get; set; }
        }

        [Fact]
        public void AnItemWithoutALoadableIconKeepsThePlaceholderAcrossViewsAndReloads()
        {
            // The folder name is fixed and the folder is not removed, so door.png is simply
            // overwritten on each run.
            var folder = Path.Combine(Path.GetTempPath(), "CustomListViewUCTests");
            Directory.CreateDirectory(folder);
            using (var icon = new Bitmap(8, 8))
                icon.Save(Path.Combine(folder, "door.png"), ImageFormat.Png);
            var elements = new global::Welnevan.UIControls.ILibraryElement[] {
                new Element { ID = "w", DisplayName = "Window" },
                new Element { ID = "d", DisplayName = "Door", Icon = "door.png" } };

            using (var form = new Form())
            using (var list = new global::Welnevan.UIControls.CustomListViewUC(folder, new Size(64, 64), 10, View.LargeIcon, true))
            {
                form.Controls.Add(list);
                form.Show();
                list.AddItems(elements.ToList());
                // The first combo box among the list's descendant controls is taken as the view
                // selector.
                var views = global::Velranex.Tests.VelranexPart.MainWindowCommands.Descendants(list).OfType<ComboBox>().First();
                // The window's icon cannot be loaded, so it shows the placeholder, the image without a key.
                string WindowImage() => list.ThumbnailImageList.Images.Keys[list.Items[0].ImageIndex];
                Assert.Equal("", WindowImage());

                foreach (var view in new[] { View.List, View.LargeIcon })
                {
                    // The view is chosen by the item whose Tag holds it, and the placeholder is
                    // checked again after each switch.
                    views.SelectedItem = views.Items.Cast<global::Welnevan.UIControls.ComboBoxViewItem>().Single(i => (View)i.Tag == view);
                    Assert.Equal("", WindowImage());
                }

                // Clearing and adding the same elements again checks that reloading keeps the
                // placeholder.
                list.ClearItems();
                list.AddItems(elements.ToList());
                Assert.Equal("", WindowImage());
            }
        }
    }
}
