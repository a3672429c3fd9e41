namespace Welnevan.CodeGen.Abstractions.AOP
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;

	/// <summary>
	/// Method aspect used inside the CompleteFuncBody
	/// </summary>
	public interface IMethodAspect : IMemberAspect
	{
		/// <summary>
		/// gets the where constraint block for a given method
		/// (accumulated constaints from current method definition
		/// and base-overriden method constraint blocks)
		/// </summary>
		/// <returns>The generic method constraints.</returns>
		/// <param name="method">Method.</param>
		string GetGenericMethodConstraints(TsdMethod method);

		/// <summary>
		/// provided in the CompleteFuncBody
		/// at the very top, but inside the function.
		/// </summary>
		/// <returns>The method body code.</returns>
		/// <param name="method">Method.</param>
		string GetMethodBodyCode(TsdMethod method);
	}
}
