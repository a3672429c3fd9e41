/*
 * Reads a DXF file with a line on a WALLS layer into a drawing through a DxfSynchronizer, abandons
 * the model and then adds an entity to synchronizer.Model. The check is that the drawing keeps
 * mirroring entities added to that model after AbandonModel.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop;
using VisualDrawing.Elements;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class SynchronizerAbandonTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public SynchronizerAbandonTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// After the model of a drawing with two layers is abandoned, a line added to the DXF
        /// model still shows up in the drawing.
        /// </summary>
        [Fact]
        public void AfterAbandoningAModelWithSeveralLayersDxfEntitiesAreStillMirrored()
        {
            var model = new DxfModel();
            // Together with the model's zero layer, this gives the drawing two layers.
            var layer = new DxfLayer("WALLS");
            model.Layers.Add(layer);
            model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(100, 0, 0)) { Layer = layer });
            string file = Path.Combine(_dir, "layers.dxf");
            DxfWriter.Write(file, model);
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var synchronizer = new DxfSynchronizer(drawing, DxfReader.Read(file), true);

            synchronizer.AbandonModel();
            // The new line takes the model's own zero layer and continuous line type, and runs
            // from (0, 0) to (0, 50).
            synchronizer.Model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(0, 50, 0)) { Layer = synchronizer.Model.ZeroLayer, LineType = synchronizer.Model.ContinuousLineType });

            // Single also shows that the WALLS line is gone from the drawing after abandoning;
            // only the new line, ending at y = 50, remains.
            Assert.Equal(50, Assert.Single(drawing.OfType<VisualLine>()).EndVertex.y, 6);
        }
    }
}
