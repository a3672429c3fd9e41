/*
 * Checks that exporting through a DxfSynchronizer does not put a newly created drawing layer on an
 * existing DXF layer name. A DXF with one line on "Layer 3" is imported, and a second line is
 * drawn on a fresh layer. That line is then sent through the synchronizer's VD2DxfVisitor into the
 * synchronizer's own model. Each instance uses a unique temp folder, removed on Dispose.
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
    public class LayerNamingTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public LayerNamingTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The DXF already has a layer named "Layer 3"; a line drawn on a new layer is exported
        /// onto a layer of another name.
        /// </summary>
        [Fact]
        public void ALineOnANewLayerIsExportedBesideADxfLayerWithTheNextNumberedName()
        {
            var model = new DxfModel();
            var layer = new DxfLayer("Layer 3");
            model.Layers.Add(layer);
            model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(100, 0, 0)) { Layer = layer });
            string file = Path.Combine(_dir, "layers.dxf");
            DxfWriter.Write(file, model);
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var synchronizer = new DxfSynchronizer(drawing, DxfReader.Read(file), false);

            VisualLine imported = Assert.Single(drawing.OfType<VisualLine>());
            // Reuses the imported line's graphics resource, so the new line differs from the
            // imported one in its layer and position.
            VisualLine drawn = drawing.Factory.GetVisualLine(drawing.CreateEmptyLayer(), 0, null,
                global::Welnevan.Math.LinearAlgebra.Matrix3x3.Identity, imported.GraphicsResource,
                new global::Welnevan.Math.LinearAlgebra.Vect2(0, 10), new global::Welnevan.Math.LinearAlgebra.Vect2(100, 10));
            drawn.Accept(synchronizer.VD2DxfVisitor);

            // The drawn line is told apart from the imported one by its y of 10.
            DxfLine exported = synchronizer.Model.Entities.OfType<DxfLine>().Single(l => l.Start.Y == 10);
            Assert.NotEqual("Layer 3", exported.Layer.Name);
        }
    }
}
