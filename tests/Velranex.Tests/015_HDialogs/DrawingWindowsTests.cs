/*
 * Starts the main window and, from inside it, clicks the Drawings menu item and the ribbon's
 * drawing button. It records whether the drawing generator form and the drawing editor panel
 * appear, and which ribbon tabs exist.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HDialogs;
using HDialogs.Drawing;
using Velranex.Tests.VelranexPart;
using Xunit;

namespace Velranex.Tests.HDialogsPart
{
    public class DrawingWindowsTests
    {
        [Fact]
        public void TheDrawingsCommandOpensTheDrawingGeneratorAndTheDrawingCommandTheDrawingEditor()
        {
            GraphicsForm generator = null;
            bool generatorShown = false;
            Dlg_WU_DrawingEditor editor = null;
            bool editorShown = false;
            string[] tabs = null;
            // Results are stored in locals inside the callback and asserted only after
            // RunMainWindow returns.
            StartTests.RunMainWindow(window =>
            {
                StartTests.FindItem(window, "MI_Drawings").RaiseClick();
                // The generator is looked for as a control inside any open form; SingleOrDefault
                // gives null when none is open.
                generator = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<GraphicsForm>()).SingleOrDefault();
                generatorShown = generator != null && generator.Visible && generator.Controls.Find("propertyGrid", true).Single() is PropertyGrid;
                StartTests.FindItem(window, "_RB_Btn_PermanentData_Drawing").RaiseClick();
                editor = Dlg_WF_Main.Manager.PanelEditListContainer.Controls.OfType<Dlg_WU_DrawingEditor>().SingleOrDefault();
                editorShown = editor != null && editor.Visible;
                RibbonControl ribbon = (RibbonControl)window.Controls.Find("_RB_Control", true).Single();
                tabs = ribbon.Items.OfType<RibbonTabItem>().Select(t => t.Text).ToArray();
                // The form that hosts the generator is closed; without a generator the call is
                // skipped.
                generator?.FindForm().Close();
            });

            Assert.True(generatorShown);
            Assert.True(editorShown);
            Assert.Contains(editor.GetRibbonTabItem().Text, tabs);
        }
    }
}
