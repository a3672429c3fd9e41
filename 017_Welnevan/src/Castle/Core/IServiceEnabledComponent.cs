namespace Castle.Core
{
	using System;

	/// <summary>
	/// Represent a service that can accept an external service provider
	/// to access to another services.
	/// </summary>
	/// <remarks>
	/// It's similar to the way .NET support the <see cref="IServiceProvider"/> interface.
	/// </remarks>
	public interface IServiceEnabledComponent
	{
		/// <summary>
		/// Accepts a service provider to discover other services.
		/// </summary>
		/// <param name="provider"></param>
		void Service(IServiceProvider provider);
	}
}
