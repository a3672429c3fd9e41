using System;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using RenviRen.App;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.AppFwExt.Workflow;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class Part053MendTests : BlockModelTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renviren-" + Guid.NewGuid().ToString("N"));

        public Part053MendTests() => Directory.CreateDirectory(_dir);

        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void TheDrawingPageOfThePdfShowsTheStructuresViews()
        {
            ShownRenviRen.WithLogoBesideRunner(ExportTheDrawingPage);
        }

        private void ExportTheDrawingPage()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.App.CommandStack.Execute(new SequentialTransitCommand(phases.Documentation, false));
                string pdf = Path.Combine(_dir, "facade.pdf");
                // The panel opens the written PDF with the desktop's viewer; there is none here, so
                // its message box is closed.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                        form.Close();
                };
                closer.Start();
                shown.App.DocumentationPanel.Export(pdf);
                closer.Stop();

                // The drawing page is one RGB image; the block's four views lie in its upper part,
                // above the header.
                var page = PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Pages[0];
                var xobjects = page.Resources.Elements.GetDictionary("/XObject");
                var image = (PdfDictionary)xobjects.Elements.GetReference(xobjects.Elements.Keys.Single()).Value;
                int width = image.Elements.GetInteger("/Width"), height = image.Elements.GetInteger("/Height");
                byte[] rgb = image.Stream.UnfilteredValue;
                int drawn = 0;
                for (int y = 10; y < height * 2 / 5; y++)
                    for (int x = 10; x < width - 10; x++)
                        if (rgb[(y * width + x) * 3] < 250)
                            drawn++;
                Assert.InRange(drawn, 100, int.MaxValue);
            }
        }
    }
}
