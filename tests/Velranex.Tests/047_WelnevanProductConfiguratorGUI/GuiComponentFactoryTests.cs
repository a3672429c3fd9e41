/*
 * Checks that the WinForms factory turns a product GUI tree into nested panels and controls, and
 * that duplicating a tree copies its input field. The tree holds a container, a page, a label,
 * buttons and a dialog button. NoProduct is passed where the factory needs an update manager; it
 * has no library and ignores updates and parameter changes.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Xunit;
using Button = Welnevan.ProductConfigurator.GUI.GuiComponents.Button;
using Label = Welnevan.ProductConfigurator.GUI.GuiComponents.Label;

namespace Velranex.Tests.ProductConfiguratorGuiTests
{
    public class GuiComponentFactoryTests
    {
        /// <summary>
        /// The product side of the GUI; these objects change no parameter.
        /// </summary>
        private class NoProduct : IProductUpdateManager
        {
            public ProductLibrary Library => null;
            public void UpdateProduct() { }
            public void ChangeParameter(NamedParameterIndex idx, object value) { }
        }

        [Fact]
        public void AProductGuiTreeBecomesTheControlsOfItsObjects()
        {
            var options = new Dialog("Options", 0, 0, 200, 100);
            options.AddChild(new Button("Close", 10, 10));
            var more = new DialogButton("More", 100, 60, 80, 25);
            // The dialog hangs under the More button rather than the page, so the page still shows
            // only three controls.
            more.AddChild(options);
            var page = new Page("Window");
            page.AddChild(new Label("Width", 10, 20));
            page.AddChild(new Button("Apply", 10, 60, 80, 25));
            page.AddChild(more);
            var root = new Container();
            root.AddChild(page);

            // The factory hands back the root as a panel that fills its parent, with one child
            // panel per page.
            var panel = (Panel)new WinformsGuiComponentFactory().CreateGuiComponent(root, new NoProduct());

            Assert.Equal(DockStyle.Fill, panel.Dock);
            var pagePanel = (Panel)panel.Controls.Cast<Control>().Single();
            Assert.Equal("Window", pagePanel.Text);
            var controls = pagePanel.Controls.Cast<Control>().ToArray();
            // Controls follow the order of AddChild; the label keeps the point it was given, and
            // the buttons keep their full rectangles.
            Assert.Equal(new[] { "Width", "Apply", "More" }, controls.Select(c => c.Text));
            Assert.IsType<System.Windows.Forms.Label>(controls[0]);
            Assert.Equal(new Point(10, 20), controls[0].Location);
            Assert.Equal(new Rectangle(10, 60, 80, 25), controls[1].Bounds);
            Assert.Equal(new Rectangle(100, 60, 80, 25), controls[2].Bounds);
        }

        /// <summary>A product's GUI tree is duplicated with the product (ProductGui.Duplicate).</summary>
        [Fact]
        public void ADuplicatedGuiTreeKeepsItsInputField()
        {
            var field = new InputField(new NamedParameterIndex("width"), 10, 20, 80, 25, 2) { ButtonStyle = "dots" };
            var root = new Container();
            root.AddChild(field);

            // DuplicateSingle copies the whole tree, so the child under the copied root is a new
            // input field that carries the button style and decimals set on the original.
            GuiObject copy = DuplicationContext.DuplicateSingle<GuiObject>(root);

            var copied = Assert.IsType<InputField>(copy.GetChildren().Single());
            Assert.NotSame(field, copied);
            Assert.Equal("dots", copied.ButtonStyle);
            Assert.Equal(2, copied.Decimal);
        }
    }
}
