/*
 * A Castle DynamicProxy interceptor for managed objects. It knows its container and manager, reads
 * and writes id values per property, and raises property change notifications by name.
 */
using Castle.DynamicProxy;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
	public interface IManagedObjectInterceptor : IInterceptor
	{
		IObjectContainer CurrentContainer { get; }

		IObjectManager Manager { get; }

		string GetId(PropertyData property);
		void SetId(PropertyData property, string id);

	    PropertyData GetManagedProperyData(string propertyName);

        void NotifyPropertyChanged(string propertyName);
    }
}
