/*
 * Delegate that turns generic argument names into an array of generic type parameter builders.
 */
namespace Castle.DynamicProxy.Generators.Emitters
{
	using System.Reflection.Emit;

	internal delegate GenericTypeParameterBuilder[] ApplyGenArgs(string[] argumentNames);
}
