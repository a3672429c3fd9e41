/*
 * Maps a source into an existing destination object, which must be a class, using a mapping
 * context.
 */
namespace Welnevan.ModelMapping
{
	public interface IObjectMapper<in TSource, in TDestination, in TMappingContext>
		where TDestination : class
		where TMappingContext : IMappingContext<TMappingContext>
	{
		void Map(TSource source, TDestination destination, TMappingContext ctx);
	}
}
