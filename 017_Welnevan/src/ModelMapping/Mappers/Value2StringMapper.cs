/*
 * Turns a value into text with invariant-culture formatting. For example, 1.5 becomes "1.5"
 * whatever the current culture is.
 */
namespace Welnevan.ModelMapping.Mappers
{
    using System;
    using System.Globalization;

    public class Value2StringMapper<T, TContext>
        : ValueMapperBase<T, string, TContext>

        where TContext : IMappingContext<TContext> {

        public override string Map(T source, TContext ctx)
            => Convert.ToString(source, CultureInfo.InvariantCulture);
    }
}
