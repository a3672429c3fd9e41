/*
 * Repository initialised from a path, optionally preloading all content, and reloadable.
 */
namespace Welnevan.ModelMapping.Data
{
	public interface IFileSystemRepository
	{
		void Init(string path, bool preloadAllContent);

		void Reload();
	}
}
