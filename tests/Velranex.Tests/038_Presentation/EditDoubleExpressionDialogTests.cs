/*
 * Shows an EditDoubleExpressionDialog and checks the layout: the DoubleVariableDistance editor's
 * top meets the header's bottom, and its bottom meets the footer's top. The translation engine is
 * installed when none is set, and the one found before is put back afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using Presentation.Winforms.Forms;
using Presentation.Winforms.UserControls;
using Xunit;
using Translation = Presentation.Winforms.Translation.Translation;

namespace Velranex.Tests.Presentation038
{
    public class EditDoubleExpressionDialogTests
    {
        /// <summary>
        /// A new expression's editor is stacked between the header with the type combo box and
        /// the footer, and covers neither.
        /// </summary>
        [Fact]
        public void ANewExpressionsEditorSitsBetweenTheTypeHeaderAndTheFooter()
        {
            Translation translation = Translation.syrotecTranslationInterface;
            if (translation == null)
                Translation.syrotecTranslationInterface = new Translation();
            using (var dialog = new EditDoubleExpressionDialog())
            {
                dialog.Show();
                var header = dialog.Controls["pnHeader"];
                var footer = dialog.Controls["pnFooter"];
                // Only direct children are searched, and Single fails unless there is exactly one
                // such editor.
                var editor = dialog.Controls.OfType<DoubleVariableDistance>().Single();

                // Exact equality on both edges means no gap and no overlap in pixels.
                Assert.Equal(header.Bottom, editor.Top);
                Assert.Equal(editor.Bottom, footer.Top);
            }
            Translation.syrotecTranslationInterface = translation;
        }
    }
}
