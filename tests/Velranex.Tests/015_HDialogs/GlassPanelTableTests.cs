/*
 * Tests the glass panel table dialog: each test binds a glass model, initial data and a controller
 * to the form. It then changes a control or calls the thickness calculation and checks the model's
 * panes, layers, thickness, weight, currency or price table. The constructor installs a
 * translation engine only when none is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using HDialogs.GlassPanelTable;
using HDialogsControllers;
using HDialogsDataModels;
using Xunit;

namespace Velranex.Tests.HDialogsPart
{
    public class GlassPanelTableTests
    {
        /// <summary>
        /// The same type value is passed to every material these tests build.
        /// </summary>
        private const int GlassType = 1;

        public GlassPanelTableTests()
        {
            // The dialogs translate their texts through the engine the program installs.
            if (Presentation.Winforms.Translation.Translation.syrotecTranslationInterface == null)
                Presentation.Winforms.Translation.Translation.syrotecTranslationInterface = new Presentation.Winforms.Translation.Translation();
        }

        /// <summary>
        /// One glass component 4 thick; the asserts below show it weighs 10 per pane.
        /// </summary>
        private static HN_GlassTableModel NewSingleGlass()
        {
            var glass = new HN_MaterialModel("FLOAT", "Float glass", 10, GlassType);
            return new HN_GlassTableModel(new HN_GlassTableModel_Component("Glass", 4, glass));
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants; Single throws if the name matches no control or several.
            return (T)root.Controls.Find(name, true).Single();
        }

        [Fact]
        public void AddingAPaneAddsItsLayersAndRecomputesThicknessAndWeight()
        {
            var model = NewSingleGlass();
            var initialData = new HN_GlassTableInitialData();
            initialData.Materials.Add(new HN_MaterialModel("FLOAT", "Float glass", 10, GlassType));
            var controller = new HN_GlassPanelTableController(model, initialData);
            using (var form = new Dlg_WF_GlassPanelTable())
            {
                form.BindModel(model, initialData, controller);
                // The form is shown before any control is changed.
                form.Show();

                // A second pane brings a gap (16 mm, weightless) and a pane like the first.
                Find<TextBox>(form, "ntbAmount").Text = "2";

                Assert.Equal(2, model.Compositions.AmountPanes);
                Assert.Equal(new[] { "Glass", "Gap", "Glass" }, model.Compositions.GetFlatComponentsList().Select(c => c.Name));
                // Traced: 4 + 16 (gap) + 4 = 24 thick, and 10 + 0 + 10 = 20 weight.
                Assert.Equal(24, model.Compositions.TotalThickness);
                Assert.Equal(20, model.Compositions.Weight);
                var tree = Find<AdvTree>(form, "tCompositions");
                // The children of the top-level nodes are counted, one per layer.
                Assert.Equal(3, tree.Nodes.Cast<Node>().Sum(n => n.Nodes.Count));

                // Back to one pane: the gap and the second pane go.
                Find<TextBox>(form, "ntbAmount").Text = "1";
                // Back to the single pane: 4 thick and weight 10.
                Assert.Equal(4, model.Compositions.TotalThickness);
                Assert.Equal(10, model.Compositions.Weight);
            }
        }

        [Fact]
        public void AnAutoLayerTakesWhatItsGroupTotalLeavesAndABadExpressionStopsTheCalculation()
        {
            var model = NewSingleGlass();
            // Two panes give three layers: glass, gap, glass.
            model.Compositions.AmountPanes = 2;
            model.Compositions.ThicknessAreExpressions = true;
            var layers = model.Compositions.GetFlatComponentsList();
            // The outer glass is OUTSIDE and the inner glass INSIDE, while the gap between them
            // has no extension type set.
            layers[0].SelectedExtensionType = COMPONENT_EXTENSION_TYPE.OUTSIDE;
            layers[1].ThicknessExpression = "@";
            layers[2].SelectedExtensionType = COMPONENT_EXTENSION_TYPE.INSIDE;
            layers[2].ThicknessExpression = "2*3";
            var initialData = new HN_GlassTableInitialData();
            using (var form = new Dlg_WF_GlassPanelTable())
            {
                form.BindModel(model, initialData, new HN_GlassPanelTableController(model, initialData));
                // The form's user control is cast to reach CallCalculateThicknessExpression.
                var table = (Dlg_WU_GlassPanelTable)form.GetUserControl();

                // The insulation group is 16 mm: its only layer, "@", gets it all.
                model.Compositions.TotalThicknessForExpressionInsulation = "16";
                Assert.True(table.CallCalculateThicknessExpression(true));
                // Traced: the first layer keeps 4, "@" takes the group's 16 and "2*3" gives 6, so
                // 4 + 16 + 6 = 26.
                Assert.Equal(new[] { 4.0, 16.0, 6.0 }, layers.Select(l => l.Thickness));
                Assert.Equal(26, model.Compositions.TotalThickness);

                layers[2].ThicknessExpression = "six";
                // "six" cannot be evaluated, so the call returns false and the total stays at the
                // 26 computed before.
                Assert.False(table.CallCalculateThicknessExpression(true));
                Assert.Equal(26, model.Compositions.TotalThickness);
            }
        }

        [Fact]
        public void ThePalettePriceTableTakesTheCurrencyOfTheGlass()
        {
            // A price model with one key "1" shown as "Pallet" and one price column "10".
            var prices = new HN_PalettePriceModel(new Dictionary<string, string> { { "1", "Pallet" } }, new[] { "10" });
            var commercial = new HN_GlassTableModel_CommercialPart(prices) { Currency = new HN_Currency(1, "EUR", 2) };
            var model = new HN_GlassTableModel(new HN_GlassTableModel_Component("Glass", 4, new HN_MaterialModel("FLOAT", "Float glass", 10, GlassType)), false, commercial);
            var initialData = new HN_GlassTableInitialData();
            using (var form = new Dlg_WF_GlassPanelTable())
            {
                form.BindModel(model, initialData, new HN_GlassPanelTableController(model, initialData));
                // Assert.Same: after binding, the price model holds the very currency object of
                // the commercial part.
                Assert.Same(commercial.Currency, prices.Currency);
            }
        }

        [Fact]
        public void APriceThatIsNoNumberIsRefusedAndNotTakenIntoThePriceTable()
        {
            var prices = new HN_PalettePriceModel(new Dictionary<string, string> { { "1", "Pallet" } }, new[] { "10" });
            // Puts "2.5" into the row's "10" column, which must still be there after the refused
            // edit.
            prices.PriceTableData.Tables["priceTable"].Rows.Add("1", "2.5");
            var commercial = new HN_GlassTableModel_CommercialPart(prices) { Currency = new HN_Currency(1, "EUR", 2) };
            var model = new HN_GlassTableModel(new HN_GlassTableModel_Component("Glass", 4, new HN_MaterialModel("FLOAT", "Float glass", 10, GlassType)), false, commercial);
            var initialData = new HN_GlassTableInitialData();
            using (var form = new Dlg_WF_GlassPanelTable())
            {
                form.BindModel(model, initialData, new HN_GlassPanelTableController(model, initialData));
                form.Show();
                var grid = Find<DataGridView>(form, "DGV_PalettePricesList");
                // Walks up the parents and selects every tab page that contains the grid, so the
                // grid's tab is open before editing.
                for (Control c = grid; c != null; c = c.Parent)
                    if (c is TabPage page)
                        ((TabControl)page.Parent).SelectedTab = page;
                grid.CurrentCell = grid.Rows[0].Cells["10"];
                grid.BeginEdit(true);
                // A value that is not a number is typed into the cell.
                grid.EditingControl.Text = "ten";

                // Answer runs EndEdit and returns the messages shown meanwhile; exactly one
                // refusal is expected.
                var messages = RenviRenApp.UserDialogs.Answer(() => grid.EndEdit());

                Assert.Single(messages);
                Assert.Equal("2.5", prices.PriceTableData.Tables["priceTable"].Rows[0]["10"]);
            }
        }

        [Fact]
        public void ChoosingASupplierWithNoPickerAttachedDoesNotFail()
        {
            var model = NewSingleGlass();
            var initialData = new HN_GlassTableInitialData();
            using (var form = new Dlg_WF_GlassPanelTable())
            {
                form.BindModel(model, initialData, new HN_GlassPanelTableController(model, initialData));
                form.Show();
                // The picker is found as a plain Control, and its tab pages are selected the same
                // way as for the grid.
                var picker = Find<Control>(form, "dbSupplierPicker");
                for (Control c = picker; c != null; c = c.Parent)
                    if (c is TabPage page)
                        ((TabControl)page.Parent).SelectedTab = page;
                // The test passes if this click throws nothing.
                Find<Button>(picker, "bChoose").PerformClick();
            }
        }
    }
}
