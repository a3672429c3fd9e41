/*
 * Concrete mapping context that binds the shared base to itself, resolving mappers from services.
 */
using Welnevan.DependencyInjection;

namespace Welnevan.ModelMapping
{
    public class BasicMappingContext : MappingContextBase<BasicMappingContext>
    {
        public BasicMappingContext(IServiceLocator services)
            : base(services)
        {
        }
    }
}
