/*
 * Formats vectors as comma-separated components. A shared base class provides S, which converts
 * each component with invariant-culture formatting.
 */
namespace Welnevan.ModelMapping.Mappers {

    using Welnevan.Math.LinearAlgebra;
    using System;
    using System.Globalization;

    public abstract class ToStringMapperBase<TSource, TContext>
        : ValueMapperBase<TSource, string, TContext>
        where TContext : IMappingContext<TContext> {

        /// <summary>
        /// Invariant culture keeps '.' as the decimal mark. In a culture that uses ',' as the
        /// decimal mark, 1.5 would be written "1,5" and collide with the component separator.
        /// </summary>
        protected static string S<T>(T obj)
            => Convert.ToString(obj, CultureInfo.InvariantCulture);
    }

    public class Vect2StringMapper<TContext>
        : ToStringMapperBase<Vect2, TContext>

        where TContext : IMappingContext<TContext> {

        /// <summary>
        /// For example, a Vect2 with x 1.5 and y -2 becomes "1.5,-2".
        /// </summary>
        public override string Map(Vect2 source, TContext ctx)
            => S(source.x) + "," + S(source.y);
    }

    public class Vect3StringMapper<TContext>
        : ToStringMapperBase<Vect3, TContext>

        where TContext : IMappingContext<TContext> {

        public override string Map(Vect3 source, TContext ctx)
            => S(source.x) + "," + S(source.y) + "," + S(source.z);
    }

    public class Vect4StringMapper<TContext>
        : ToStringMapperBase<Vect4, TContext>

        where TContext : IMappingContext<TContext> {

        /// <summary>
        /// The components are written in x, y, z, w order with no spaces. For example, 1, 2, 3, 4
        /// gives "1,2,3,4".
        /// </summary>
        public override string Map(Vect4 source, TContext ctx)
            => S(source.x) + "," + S(source.y) + "," + S(source.z) + "," + S(source.w);
    }
}
