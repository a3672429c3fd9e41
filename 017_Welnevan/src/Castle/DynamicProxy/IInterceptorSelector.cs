namespace Castle.DynamicProxy
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Allows implementers to select which interceptors will
	/// get invoked for each method on the proxy 
	/// (other than the magic <see cref="IProxyTargetAccessor" />)
	/// </summary>
	public interface IInterceptorSelector
	{
		/// <summary>
		/// Selects the interceptors.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="method">The method.</param>
		/// <param name="interceptors">The interceptors.</param>
		/// <returns></returns>
		IInterceptor[] SelectInterceptors(Type type, MethodInfo method,
		                                  IInterceptor[] interceptors);
	}
}
