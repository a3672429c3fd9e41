/*
 * Contract for writing IL for a member through the given ILGenerator.
 */
namespace Castle.DynamicProxy.Generators.Emitters.SimpleAST
{
	using System.Reflection.Emit;

	public interface IILEmitter
	{
		void Emit(IMemberEmitter member, ILGenerator gen);
	}
}
