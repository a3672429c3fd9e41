using System.ComponentModel;
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
	//
	// This interface can be implemented by a class if it is to be used as a static proxy for a given type
	//
	public interface IStaticProxy : IProxyTargetAccessor, INotifyPropertyChanged, IRegistratable
	{
        /// <summary>
        /// Binds the proxy to its target and interceptor.
        /// </summary>
        void Init(
			object target, 
			IManagedObjectInterceptor interceptor
		);

		/// <summary>
		/// Raises PropertyChanged for propName.
		/// </summary>
		void InvokePropertyChanged(string propName);
	}
}
