namespace Castle.Core
{
	/// <summary>
	/// Represents a service provider accessor
	/// </summary>
	/// <remarks>
	/// <see cref="IServiceProviderEx"/> is here to enable 
	/// <see cref="IKernel.AddFacility"/> and 
	/// <see cref="IKernel.AddFacility(string, IFacility)"/> 
	/// delegates to register facilities in the container if they 
	/// need so. This in combination with <see cref="IServiceEnabledComponent"/>
	/// allow facilities to rely on existing services to shape the wanted behavior.
	/// </remarks>
	public interface IServiceProviderExAccessor
	{
		/// <summary>
		/// Gets the service provider.
		/// </summary>
		/// <value>The service provider.</value>
		IServiceProviderEx ServiceProvider { get; }
	}
}
