/*
 * Parses a text vector into a Vect4. CanMapInstance uses ConversionHelper to check whether the
 * string converts to four double components. Map splits the string and converts each piece through
 * the context's string-to-double mapping.
 */
namespace Welnevan.ModelMapping.Mappers {

    using Welnevan.Math.LinearAlgebra;

    public class StringVect4Mapper<TContext>
        : IValueMapper<string, Vect4, TContext>
        where TContext : IMappingContext<TContext> {

        public bool CanMapInstance(string source, TContext ctx)
            => ConversionHelper.IsDoubleVectorConvertible(source, 4);

        /// <summary>
        /// The code indexes components 0 to 3 directly, so it relies on CanMapInstance having
        /// accepted the source first.
        /// </summary>
        public Vect4 Map(string source, TContext ctx) {
            var components = source.SplitVectorString();

            return new Vect4(
                ctx.Map<string, double>(components[0]),
                ctx.Map<string, double>(components[1]),
                ctx.Map<string, double>(components[2]),
                ctx.Map<string, double>(components[3])
                );
        }
    }
}
