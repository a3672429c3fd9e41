/*
 * Base for value mappers that accept every source instance; subclasses implement only Map and may
 * override CanMapInstance to reject values.
 */
namespace Welnevan.ModelMapping
{
    public abstract class ValueMapperBase<TSource, TDestination, TMappingContext> : IValueMapper<TSource, TDestination, TMappingContext> where TMappingContext : IMappingContext<TMappingContext>
    {
        public abstract TDestination Map(TSource source, TMappingContext ctx);

        public virtual bool CanMapInstance(TSource source, TMappingContext ctx)
        {
            return true;
        }
    }
}
