namespace Castle.DynamicProxy
{
	/// <summary>
	/// This interface supports the proxy infrastructure
	/// and is not intended to be used directly from your code.
	/// </summary>
	public interface IProxyTargetAccessor
	{
		/// <summary>
		/// Dynamics the proxy get target.
		/// </summary>
		/// <returns></returns>
		object DynProxyGetTarget();
		
		/// <summary>
		/// Gets the interceptors.
		/// </summary>
		/// <returns></returns>
		IInterceptor[] GetInterceptors();
	}
}
