namespace Castle.DynamicProxy
{
	/// <summary>
	/// Minimal contract for interception
	/// </summary>
	public interface IInterceptor
	{
		/// <summary>
		/// Call Proceed on the invocation to pass the call onward; otherwise the call stops here.
		/// </summary>
		void Intercept(IInvocation invocation);
	}
}
