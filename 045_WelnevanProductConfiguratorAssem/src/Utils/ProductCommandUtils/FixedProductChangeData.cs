/*
 * Groups the pending parameter changes of one product into snapshots keyed by parameter name, then
 * writes either the new values or the original values back to that product.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;

#region Fixed Product Change Data

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	internal class FixedProductChangeData
	{
		private Dictionary<string, ParameterSnapshot> _data = new Dictionary<string, ParameterSnapshot>();

		public void AddParameterChange(ParameterChange change)
		{
			// use Name of Index because some parameters may be indexed and the Index is hashable.
			ParameterSnapshot data;
			if (!_data.TryGetValue(change.Index.Name, out data))
			{
				data = new ParameterSnapshot(change.Parameter);
				_data[change.Index.Name] = data;
			}
			// Changes that differ only in Index.Index share one snapshot, and each sets its own
			// indexed slot in Updated.
			data.Updated.TrySetValue(change.Index.Index, change.NewValue, ValueChangeType.UserGUI);
		}

		public void UpdateValues(ProductInstance product, bool originalState)
		{
			IEnumerable<ParameterInstance> changedParameters = _data.Values.Select(pc => originalState ? pc.Original : pc.Updated);
			
			product.Parameters.UpdateValuesFrom(changedParameters);
		}
	}
}
#endregion
