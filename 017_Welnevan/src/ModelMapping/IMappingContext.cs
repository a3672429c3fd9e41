/*
 * Generic mapping context that maps a source into an existing destination object or into a new
 * value, and reports whether value types, object types or a given instance can be mapped; the
 * non-generic base exposes the service locator.
 */
namespace Welnevan.ModelMapping
{
	using Welnevan.DependencyInjection;

	/// <summary>
	/// TDerived is the implementing context itself, held by the recursive constraint.
	/// </summary>
	public interface IMappingContext<in TDerived> : __IMappingContext
		where TDerived : IMappingContext<TDerived>
	{
		void Map<TSource, TDestination>(TSource source, TDestination destination)
			where TDestination : class;

		TDestination Map<TSource, TDestination>(TSource source);

		bool CanMapValueType<TSource, TDestination>();

		bool CanMapObjectType<TSource, TDestination>()
			where TDestination : class;

		bool CanMapValueInstance<TSource, TDestination>(TSource source);
	}

	public interface __IMappingContext
	{
		IServiceLocator Services { get; }
	}
}
