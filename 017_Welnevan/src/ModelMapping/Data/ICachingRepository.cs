/*
 * Repository switches for entity caching and read-only mode, plus a cache reset.
 */
namespace Welnevan.ModelMapping.Data
{
	public interface ICachingRepository
	{
		bool EnableEntityCaching { get; set; }

		bool IsReadonly { get; set; }

		void ResetCache();
	}
}
