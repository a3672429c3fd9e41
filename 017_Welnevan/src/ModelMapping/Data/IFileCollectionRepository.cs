/*
 * File system repository rooted at a directory that can enumerate its files.
 */
namespace Welnevan.ModelMapping.Data
{
	using System.Collections.Generic;

	public interface IFileCollectionRepository : IFileSystemRepository
	{
		string RootDirectory { get; }

		IEnumerable<string> EnumerateFiles();
	}
}
