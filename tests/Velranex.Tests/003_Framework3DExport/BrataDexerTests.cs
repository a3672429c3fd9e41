/*
 * Checks the zip that BrataDexerBase writes. The nested Writer supplies the structure and the
 * project file's extension, and it calls DoSerialize. The test writes a structure holding one
 * edge, together with a three-byte project stream. It then opens the zip and checks four things:
 * that data.xml is there, that the project entry has the stream's size, and that the RenviRen
 * wireframe types appear under the 3-D framework's type names.
 */
using System.IO;
using System.Xml;
using Framework3D.Export;
using ICSharpCode.SharpZipLib.Zip;
using RenviRen.Structure;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Xunit;

namespace Velranex.Tests.Framework3DExportTests
{
    public class BrataDexerTests : ParametricBlocksTests.BlockModelTests
    {
        /// <summary>
        /// A writer as the host would derive it: its structure and the extension of its project file.
        /// </summary>
        private class Writer : BrataDexerBase
        {
            /// <summary>
            /// The structure is handed to the base class through the Structure override and is also
            /// used as the export's payload.
            /// </summary>
            private readonly Structure mStructure;

            public Writer(Stream projectSave, Structure structure) : base(projectSave)
            {
                mStructure = structure;
            }

            protected override Structure Structure => mStructure;

            /// <summary>
            /// The base names the project entry with this extension, which is why the test looks
            /// for "projSave.vlx".
            /// </summary>
            protected override string FileExtension => "vlx";

            public void Write(string path) => DoSerialize(path, new ExportSyrotec { Structure = mStructure, SourceApplicationName = "test" });
        }

        [Fact]
        public void TheExportZipHoldsTheStructureAsDataXmlAndTheProjectFile()
        {
            var wireframe = new RenviRenWireframeModel();
            wireframe.AddEdge(new Vect3(0, 0, 0), new Vect3(1000, 0, 0));
            var structure = new Structure(wireframe);
            string path = Path.GetTempFileName();
            try
            {
                // The serialization setup runs with a new profile before anything is written.
                BrataDexerBase.InitSerialization(new SerializationProfile());
                // The three bytes of the project stream must come back as an entry of Size 3.
                new Writer(new MemoryStream(new byte[] { 1, 2, 3 }), structure).Write(path);

                using (var zip = new ZipFile(path))
                {
                    ZipEntry data = zip.GetEntry("data.xml");
                    Assert.NotNull(data);
                    Assert.Equal(3, zip.GetEntry("projSave.vlx").Size);
                    var doc = new XmlDocument();
                    doc.Load(zip.GetInputStream(data));
                    // The wireframe sits at RootObject/Structure/_wireframe under the document
                    // element, and its s:type attribute carries the type name.
                    XmlNode wireframeNode = doc.DocumentElement.SelectSingleNode("RootObject/Structure/_wireframe");
                    // The RenviRen types are written under the names the 3-D framework reads.
                    Assert.Equal("Framework3D.Geometry.HydroWireframeModel", wireframeNode.Attributes["s:type"].Value);
                    Assert.Contains("Framework3D.Geometry.HydroWireframeEdge", doc.OuterXml);
                    Assert.DoesNotContain("RenviRen.Structure.RenviRenWireframe", doc.OuterXml);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
