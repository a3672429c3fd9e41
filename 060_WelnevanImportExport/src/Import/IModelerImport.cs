/*
 * Import contract, plus the file types an import distinguishes, with unknown for anything else.
 */
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Import
{
	public enum FileType
	{
		_3ds = 0,
		dae = 1,
		kmz = 2,
		zip = 3,
		unknown = 4
	}

	public interface IModelerImport
	{
		void ReadFile();
		string ErrorMessage { get; }
	}
	
}
