/*
 * Value mappers for copying, enum and primitive string conversion, and parsing comma-separated
 * vectors. ConversionHelper strips spaces and parentheses and splits on commas. The vector mappers
 * use it both to validate, by component count and an invariant-culture double parse, and to map,
 * handing each component back to the context's string-to-double mapper. Enum mappers rely on
 * EnumHelper, and primitive parsing relies on Convert.ChangeType.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Globalization;
using System.Linq;


namespace Welnevan.ModelMapping.Mappers
{
    static class ConversionHelper
    {
        /// <summary>
        /// Trims spaces and parentheses only at the ends, then splits on commas, so "(1, 2)"
        /// becomes ["1", " 2"]; inner spaces stay and are left for the number parser.
        /// </summary>
        public static string[] SplitVectorString(this string source)
        {
            return source.Trim(new[] { ' ', '(', ')' }).Split(new[] { ',' });
        }

        public static bool IsDoubleVectorConvertible(this string source, int dimension)
        {
            var comps = SplitVectorString(source);

            // The count must match exactly, so "1,2,3" fails for dimension 2. Each component must
            // parse as a Float-style double in the invariant culture, which tolerates the leading
            // space left by the split.
            if (comps.Length == dimension)
            {
                return comps.All(s =>
                {
                    double d;
                    return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                });
            }
            return false;
        }
    }

    public class CopyValueMapper<T,TContext>: ValueMapperBase<T,T, TContext> where TContext: IMappingContext<TContext>
    {
        public override T Map(T source, TContext ctx)
        {
            // Identity mapping; a reference-type source comes back as the same instance.
            return source;
        }

        public static void Register(DependencyInjection.IDependencyContainer services)
        {
            services.Register<IValueMapper<T, T, TContext>, CopyValueMapper<T, TContext>>();
        }
    }

    public class Enum2StringMapper<TEnum, TContext> : ValueMapperBase<TEnum, string, TContext>
        where TEnum : struct, IConvertible
        where TContext : IMappingContext<TContext>
    {
        public override string Map(TEnum source, TContext ctx)
        {
            return Utils.EnumHelper<TEnum>.ToString(source);
        }
    }

    public class String2EnumMapper<TEnum, TContext> : IValueMapper<String, TEnum, TContext>
       where TEnum : struct, IConvertible
       where TContext : IMappingContext<TContext>
    {
        public bool CanMapInstance(string source, TContext ctx)
        {
            TEnum value;
            return Utils.EnumHelper<TEnum>.TryParse(source, out value);
        }

        public TEnum Map(string source, TContext ctx)
        {
            return Utils.EnumHelper<TEnum>.Parse(source, false, true);
        }
    }

    public class String2ValueMapper<T, TContext>: BasicParsingValueMapper<T,TContext> where TContext: IMappingContext<TContext>
    {
        /// <summary>
        /// Computed once per closed generic type and reused by every Map call.
        /// </summary>
        private static readonly TypeCode TypeCode = Type.GetTypeCode(typeof(T));
        public override T Map(string source, TContext ctx)
        {
            return (T)Convert.ChangeType(source,TypeCode,CultureInfo.InvariantCulture);
        }
    }

    public class StringVect2Mapper<TContext> : IValueMapper<String, Vect2, TContext>
        where TContext : IMappingContext<TContext>
    {
        public bool CanMapInstance(string source, TContext ctx)
        {
            return source.IsDoubleVectorConvertible(2);
        }

        public Vect2 Map(string source, TContext ctx)
        {
            // No count check happens here; a string with too few components makes the indexing
            // throw, which CanMapInstance guards against.
            var comps = source.SplitVectorString();
            return new Vect2(ctx.Map<string, double>(comps[0]), ctx.Map<string, double>(comps[1]));
        }
    }

    public class StringVect3Mapper<TContext> : IValueMapper<String, Vect3, TContext>
        where TContext : IMappingContext<TContext>
    {
        public bool CanMapInstance(string source, TContext ctx)
        {
            return source.IsDoubleVectorConvertible(3);
        }

        public Vect3 Map(string source, TContext ctx)
        {
            var comps = source.SplitVectorString();
            return new Vect3(ctx.Map<string, double>(comps[0]), ctx.Map<string, double>(comps[1]), ctx.Map<string, double>(comps[2]));
        }
    }

}
