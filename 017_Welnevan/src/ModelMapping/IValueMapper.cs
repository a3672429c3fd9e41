/*
 * Maps a source to a destination value within a context, and can report whether a given instance
 * can be mapped.
 */
namespace Welnevan.ModelMapping
{
	public interface IValueMapper<in TSource, out TDestination, in TMappingContext>
		where TMappingContext : IMappingContext<TMappingContext>
	{
		bool CanMapInstance(TSource source, TMappingContext ctx);

		TDestination Map(TSource source, TMappingContext ctx);
	}
}
