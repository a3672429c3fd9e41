/*
 * Contract for a part of proxy type generation: one method collects elements to proxy into the
 * MetaType model under the hook, the other generates them into the class emitter with the options.
 */
namespace Castle.DynamicProxy.Contributors
{
	using System.Reflection.Emit;

	using Castle.DynamicProxy.Generators;
	using Castle.DynamicProxy.Generators.Emitters;
	using Castle.DynamicProxy.Generators.Emitters.SimpleAST;

	public interface ITypeContributor
	{
		void CollectElementsToProxy(IProxyGenerationHook hook, MetaType model);

		void Generate(ClassEmitter @class, ProxyGenerationOptions options);
	}
}
