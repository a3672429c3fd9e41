/*
 * Value mapper that turns an object mapper into a value mapper: it creates a new TDestination
 * through the context, lets the context's object mapper fill it, and returns it. It accepts every
 * source.
 */
using System.Linq.Expressions;

namespace Welnevan.ModelMapping
{
    public class ProxyValueObjectMapper<TSource, TDestination, TMappingContext> : IValueMapper<TSource, TDestination, TMappingContext>
                where TDestination : class
        where TMappingContext : IMappingContext<TMappingContext>
    {
        public bool CanMapInstance(TSource source, TMappingContext ctx)
        {
            return true;
        }

        public TDestination Map(TSource source, TMappingContext ctx)
        {
            var dest = ctx.CreateInstance<TDestination>();
            ctx.Map(source, dest);
            return dest;
        }
    }
}
