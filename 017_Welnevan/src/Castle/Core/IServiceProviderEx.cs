namespace Castle.Core
{
	using System;
	
	/// <summary>
	/// Represents an extended service provider.
	/// </summary>
	public interface IServiceProviderEx : IServiceProvider
	{
		/// <summary>
		/// Gets the service.
		/// </summary>
		/// <typeparam name="T">Type of service to get.</typeparam>
		/// <returns>The service.</returns>
		T GetService<T>() 
			where T:class;
	}
}
