/*
 * Base for mappers that parse strings into T: subclasses supply Map, while CanMapInstance asks the
 * framework TypeConverter for T whether the string is a valid value.
 */
using Welnevan.Utils;
using System;
using System.ComponentModel;

namespace Welnevan.ModelMapping
{
    public abstract class BasicParsingValueMapper<T, TMappingContext> : IValueMapper<string, T, TMappingContext> where TMappingContext : IMappingContext<TMappingContext>
    {
        protected TypeConverter Converter = TypeDescriptor.GetConverter(typeof(T));

        public abstract T Map(string source, TMappingContext ctx);

        public virtual bool CanMapInstance(string source, TMappingContext ctx)
        {
            return Converter.IsValid(source);
        }
    }
}
