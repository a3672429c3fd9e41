/*
 * Adds an XmlLibrary extension method that registers ImportManager paired with
 * MergedFaceDefinition through the library's generic Register call.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.ImportExport.Import
{
    public static class ImportGroupsUtils
    {
        public static void RegisterVisualModelerImportManager(this XmlLibrary library)
        {
            library.Register<ImportManager, MergedFaceDefinition>();
        }
    }
}
