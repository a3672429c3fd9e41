/*
 * Export contract that writes a model to a directory, a file or a memory stream.
 */
using System.IO;

namespace Welnevan.ImportExport
{
	public interface IModelerExport
	{
		void WriteToDirectory(string pPath);

		void WriteToFile(string pPath);

		MemoryStream WriteToStream();
	}
}
