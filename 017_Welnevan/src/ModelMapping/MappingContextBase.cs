/*
 * Base mapping context that resolves value and object mappers from a service locator by (source,
 * destination, context) type triple. TDerived is the concrete context type, and each call passes
 * this cast to TDerived to the mapper, so a subclass must name itself as TDerived or mappers
 * receive null. Value mapping creates a result, while object mapping fills an existing
 * destination.
 */
using Welnevan.DependencyInjection;
using System;

namespace Welnevan.ModelMapping
{
    public class MappingException : Exception
    {
        public MappingException(string message = "MappingException!")
            : base(message)
        {
        }

    }

    public class MappingContextBase<TDerived> : IMappingContext<TDerived>, __IMappingContext
        where TDerived : class, IMappingContext<TDerived>
    {
        public MappingContextBase(IServiceLocator services)
        {
            Services = services;
        }

        public IServiceLocator Services
        {
            get;
            private set;
        }

        /// <summary>
        /// Virtual so a derived context can change how mappers are looked up; Map and
        /// CanMapValueInstance go through these getters, while CanMapValueType and CanMapObjectType
        /// query the locator directly.
        /// </summary>
        protected virtual IObjectMapper<TSource, TDestination, TDerived> GetObjectMapper<TSource, TDestination>()
          where TDestination : class

        {
            return this.Services.GetInstance<IObjectMapper<TSource, TDestination, TDerived>>();
        }

        protected virtual IValueMapper<TSource, TDestination, TDerived> GetValueMapper<TSource, TDestination>()
        {
            return this.Services.GetInstance<IValueMapper<TSource, TDestination, TDerived>>();
        }

        public void Map<TSource, TDestination>(TSource source, TDestination destination)
            where TDestination : class
        {
            var mapper = this.GetObjectMapper<TSource, TDestination>();
            mapper.Map(source, destination, this as TDerived);
        }

        public TDestination Map<TSource, TDestination>(TSource source)
        {
            var mapper = this.GetValueMapper<TSource, TDestination>();
            return mapper.Map(source, this as TDerived);
        }

        /// <summary>
        /// Checks only that a mapper is registered for the type pair; CanMapValueInstance instead
        /// resolves the mapper and asks it about the concrete value, for example whether a string
        /// parses.
        /// </summary>
        public bool CanMapValueType<TSource, TDestination>()
        {
            return this.Services.HasRegistration(typeof(IValueMapper<TSource, TDestination, TDerived>));
        }

        public bool CanMapObjectType<TSource, TDestination>()
            where TDestination : class
        {
            return this.Services.HasRegistration(typeof(IObjectMapper<TSource, TDestination, TDerived>));
        }

        public bool CanMapValueInstance<TSource, TDestination>(TSource source)
        {
            return this.GetValueMapper<TSource, TDestination>().CanMapInstance(source, this as TDerived);
        }
    }
}
