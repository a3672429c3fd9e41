using System.IO;
using Framework3D.Export;
using ICSharpCode.SharpZipLib.Zip;
using Welnevan.Serialization;

namespace RenviRen.App
{
    /// <summary>
    /// The Amadeus export of 003: the structure as data.xml, with the 3-D framework's type names,
    /// and the project as RenviRen saves it, in one zip.
    /// </summary>
    public class AmadeusExporter : BrataDexerBase
    {
        private readonly RenviRen.Structure.Structure _structure;

        public AmadeusExporter(RenviRen.Structure.Structure structure, Stream projectSave)
            : base(projectSave)
        {
            _structure = structure;
        }

        protected override RenviRen.Structure.Structure Structure { get { return _structure; } }

        protected override string FileExtension { get { return RenviRenApplication.FileExtension.Substring(1); } }

        public void Export(string path)
        {
            InitSerialization(new SerializationProfile());
            DoSerialize(path, new ExportSyrotec
            {
                SourceApplicationName = "RenviRen",
                SourceApplicationVersion = typeof(AmadeusExporter).Assembly.GetName().Version.ToString(),
                Structure = _structure,
            });
        }

        /// <summary>
        /// The same files unpacked: data.xml and the project in a folder of that name.
        /// </summary>
        public void ExportExploded(string folder)
        {
            string zip = Path.GetTempFileName();
            try
            {
                Export(zip);
                new FastZip().ExtractZip(zip, folder, null);
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
