/*
 * Generic generator that yields a T from a class emitter, options and naming scope.
 */
namespace Castle.DynamicProxy.Generators
{
	using Castle.DynamicProxy.Generators.Emitters;

	public interface IGenerator<T>
	{
		T Generate(ClassEmitter @class, ProxyGenerationOptions options, INamingScope namingScope);
	}
}
