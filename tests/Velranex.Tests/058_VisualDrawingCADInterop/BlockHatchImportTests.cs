/*
 * Builds a DXF whose block holds a circle plus a hatch bounded by that same circle, inserts the
 * block twice, and writes the file to a temporary folder. It then reads the file back through
 * DxfSynchronizer. Each insert must become its own VisualSymbol whose only circle is filled, so
 * the hatch shows up as that circle's fill. Each test instance owns a uniquely named folder, which
 * Dispose removes together with its files.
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
    public class BlockHatchImportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public BlockHatchImportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A block holds a circle and a hatch bounded by it; each of two inserts gets its own
        /// filled circle.
        /// </summary>
        [Fact]
        public void EveryInsertOfABlockWithAHatchedCircleGetsItsOwnFilledCircle()
        {
            var model = new DxfModel();
            var block = new DxfBlock("DOT");
            var circle = new DxfCircle(new Point3D(0, 0, 0), 5);
            var path = new DxfHatch.BoundaryPath(BoundaryPathType.External);
            // The hatch boundary refers to the very circle entity that is also added to the block
            // below.
            path.BoundaryObjects.Add(circle);
            var hatch = new DxfHatch();
            hatch.BoundaryPaths.Add(path);
            block.Entities.Add(circle);
            block.Entities.Add(hatch);
            model.Blocks.Add(block);
            model.Entities.Add(new DxfInsert(block, new Point3D(0, 0, 0)));
            // The second insert at x = 100 makes two symbols, and each one is checked for its own
            // filled circle.
            model.Entities.Add(new DxfInsert(block, new Point3D(100, 0, 0)));
            string file = Path.Combine(_dir, "block.dxf");
            DxfWriter.Write(file, model);

            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            // The constructor performs the import into the drawing, so the synchronizer object
            // itself isn't kept.
            new DxfSynchronizer(drawing, DxfReader.Read(file), false);

            var symbols = drawing.OfType<VisualSymbol>().ToList();
            Assert.Equal(2, symbols.Count);
            foreach (VisualSymbol symbol in symbols)
            {
                Assert.True(Assert.Single(symbol.Collection.OfType<VisualCircle>()).Filled);
            }
        }
    }
}
