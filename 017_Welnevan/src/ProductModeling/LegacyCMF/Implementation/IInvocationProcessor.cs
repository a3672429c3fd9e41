/*
 * Handles one intercepted Castle DynamicProxy invocation together with its managed interceptor.
 */
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
	public interface IInvocationProcessor
	{
		void Process(IInvocation invocation, IManagedObjectInterceptor interceptor);
	}
}
