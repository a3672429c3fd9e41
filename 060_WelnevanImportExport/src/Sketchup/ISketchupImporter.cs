/*
 * Importer contract whose ReadFromFile reports success as a boolean.
 */
namespace Welnevan.ImportExport.Sketchup
{
	public interface ISketchupImporter
	{
		bool ReadFromFile(string path);
	}
}
