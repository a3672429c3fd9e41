/*
 * Creates an instance from a context; T is covariant and TContext is contravariant.
 */
namespace Welnevan.ProductModeling
{
    public interface IObjectActivator<out T, in TContext>
    {
        T CreateInstance(TContext context);
    }
}
