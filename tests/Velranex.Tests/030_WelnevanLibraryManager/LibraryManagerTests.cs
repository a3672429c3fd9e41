/*
 * Tests LibraryManagerUC against a library set written to a fresh temporary folder. Libraries.xml
 * declares two groups and three libraries whose elements are resolved through Elements.xml, which
 * gives display names and icon files, and a 16x16 PNG for each icon is saved under Icons. Each
 * test builds the control on Libraries.xml, calls Init (with or without localization), selects a
 * group and then inspects the nested TreeView, CustomListViewUC and ToolStrip found by a recursive
 * search. xUnit creates a new instance for each test, so every test gets its own folder, which
 * Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnevan.LibraryManager;
using Welnevan.UIControls;
using Xunit;

namespace Velranex.Tests.LibraryManagerTests
{
    public class LibraryManagerTests : IDisposable
    {
        /// <summary>
        /// The same header block is spliced into both XML files.
        /// </summary>
        private const string Header = @"<Header>
    <RenviRen_Version version=""1"" /><Application_Version version=""1"" /><Content_Version version=""1"" />
    <Product_Information manufacturer=""M"" Application=""A"" />
  </Header>";

        /// <summary>
        /// A GUID folder name per instance keeps tests from sharing files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LibraryManagerTests()
        {
            Directory.CreateDirectory(_dir);
            // The Windows group holds Casements then Sliding in file order, and Doors holds
            // Entrance; each library lists element IDs that Elements.xml resolves.
            File.WriteAllText(Path.Combine(_dir, "Libraries.xml"), @"<?xml version=""1.0"" encoding=""utf-8""?>
<Library_Definitions>
  " + Header + @"
  <Styles />
  <LibraryGroups>
    <Group ID=""Windows"" Icon=""windows.png"" />
    <Group ID=""Doors"" Icon=""doors.png"" />
  </LibraryGroups>
  <Libraries>
    <Library ID=""Casements"" DisplayName=""Casement windows"" Group=""Windows"" Resources=""Elements.xml""><Element ID=""W1"" /><Element ID=""W2"" /></Library>
    <Library ID=""Entrance"" DisplayName=""Entrance doors"" Group=""Doors"" Resources=""Elements.xml""><Element ID=""D1"" /></Library>
    <Library ID=""Sliding"" DisplayName=""Sliding windows"" Group=""Windows"" Resources=""Elements.xml""><Element ID=""W3"" /></Library>
  </Libraries>
</Library_Definitions>");
            // Maps each element ID to its display name and icon file name; the icon names match
            // the PNGs saved below.
            File.WriteAllText(Path.Combine(_dir, "Elements.xml"), @"<?xml version=""1.0"" encoding=""utf-8""?>
<Library_Definitions>
  " + Header + @"
  <Resources>
    <Elements>
      <Element ID=""W1"" DisplayName=""Single casement"" Icon=""w1.png"" />
      <Element ID=""W2"" DisplayName=""Double casement"" Icon=""w2.png"" />
      <Element ID=""W3"" DisplayName=""Lift and slide"" Icon=""w3.png"" />
      <Element ID=""D1"" DisplayName=""Front door"" Icon=""d1.png"" />
    </Elements>
  </Resources>
</Library_Definitions>");
            Directory.CreateDirectory(Path.Combine(_dir, "Icons"));
            // One blank PNG per element; the subfolder test later moves w3.png out of this folder.
            foreach (var icon in new[] { "w1", "w2", "w3", "d1" })
                using (var bitmap = new Bitmap(16, 16))
                    bitmap.Save(Path.Combine(_dir, "Icons", icon + ".png"), ImageFormat.Png);
        }

        /// <summary>
        /// The delete is recursive because the folder holds the XML files and the Icons subfolders.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Looks among the direct children first and only then recurses into each child in order,
        /// returning the first match or null; for example, a TreeView directly on the parent wins
        /// over one nested deeper.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control =>
            parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

        [Fact]
        public void TheActiveGroupsLibrariesAreListedAndTheFirstOnesElementsShown()
        {
            using (var manager = new LibraryManagerUC(Path.Combine(_dir, "Libraries.xml")))
            {
                manager.Init();
                // Selecting Windows lists Casements and Sliding and selects the first, so the
                // element list shows W1 and W2 and not W3.
                manager.SetActiveLibraryGroup("Windows");

                Assert.Null(manager.ErrorMessage);
                // Tree nodes show display names in file order; Entrance is left out because it
                // belongs to Doors.
                Assert.Equal(new[] { "Casement windows", "Sliding windows" }, Find<TreeView>(manager).Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Casements", manager.SelectedLibrary.ID);
                // Each list item carries its ILibraryElement in Tag, which is how the element IDs
                // are read back.
                Assert.Equal(new[] { "W1", "W2" }, Find<CustomListViewUC>(manager).Items.Cast<ListViewItem>().Select(i => ((ILibraryElement)i.Tag).ID));
            }
        }

        [Fact]
        public void TheManagerWithThePlaceButtonReadsTheLibraries()
        {
            // This control is built with the extra true argument and must load the same data as
            // the default one.
            using (var manager = new LibraryManagerUC(Path.Combine(_dir, "Libraries.xml"), true))
            {
                manager.Init();
                manager.SetActiveLibraryGroup("Doors");

                Assert.Null(manager.ErrorMessage);
                Assert.Equal("Entrance", manager.SelectedLibrary.ID);
                // Doors holds only Entrance, so D1 is the only element listed.
                Assert.Equal(new[] { "D1" }, Find<CustomListViewUC>(manager).Items.Cast<ListViewItem>().Select(i => ((ILibraryElement)i.Tag).ID));
            }
        }

        [Fact]
        public void ALibraryShownUnderItsTranslatedNameIsTheSelectedOne()
        {
            using (var manager = new LibraryManagerUC(Path.Combine(_dir, "Libraries.xml")))
            {
                // The localization table is keyed first by language, then by library ID.
                var localization = new Dictionary<string, Dictionary<string, string>>
                {
                    { "fr", new Dictionary<string, string> { { "Casements", "Fenêtres à battants" } } }
                };
                // With "fr" the Casements library gets its French name.
                manager.Init(localization, "fr");
                manager.SetActiveLibraryGroup("Windows");

                // The tree shows the translated text, while SelectedLibrary is still identified by
                // its ID.
                Assert.Equal("Fenêtres à battants", Find<TreeView>(manager).SelectedNode.Text);
                Assert.Equal("Casements", manager.SelectedLibrary.ID);
            }
        }

        [Fact]
        public void ALockedViewIsChosenAndShownWhenALibraryIsSelected()
        {
            using (var manager = new LibraryManagerUC(Path.Combine(_dir, "Libraries.xml")))
            {
                // LockedView is set before Init, and the test expects both the view combo and the
                // list to use it.
                manager.LockedView = View.Details;
                manager.Init();
                manager.SetActiveLibraryGroup("Windows");

                // The cbView combo is searched for among the ToolStrip items; its entries are
                // ComboBoxViewItem objects whose Tag holds a View value.
                var views = Find<ToolStrip>(manager).Items.OfType<ToolStripComboBox>().Single(c => c.Name == "cbView");
                Assert.Equal(View.Details, (View)((ComboBoxViewItem)views.SelectedItem)?.Tag);
                Assert.Equal(View.Details, Find<CustomListViewUC>(manager).View);
            }
        }

        [Fact]
        public void AnIconKeptInASubfolderOfTheIconsIsFound()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Icons", "Sliding"));
            // w3.png now exists only in Icons/Sliding, so the lookup must search subfolders to
            // find it.
            File.Move(Path.Combine(_dir, "Icons", "w3.png"), Path.Combine(_dir, "Icons", "Sliding", "w3.png"));
            using (var manager = new LibraryManagerUC(Path.Combine(_dir, "Libraries.xml")))
            {
                manager.Init();
                // The second argument selects Sliding instead of the group's first library.
                manager.SetActiveLibraryGroup("Windows", "Sliding");

                // A null ErrorMessage shows that the icon missing from the top Icons folder caused
                // no error.
                Assert.Null(manager.ErrorMessage);
                Assert.Equal("Sliding", manager.SelectedLibrary.ID);
                Assert.Equal(new[] { "W3" }, Find<CustomListViewUC>(manager).Items.Cast<ListViewItem>().Select(i => ((ILibraryElement)i.Tag).ID));
            }
        }
    }
}
