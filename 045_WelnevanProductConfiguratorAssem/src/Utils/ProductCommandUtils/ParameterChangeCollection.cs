/*
 * Collects pending parameter values for one or more products, keyed by product and parameter
 * index, before a ProductCommand applies them. Every add overload ends in AddParameterChangeImpl,
 * which builds a ProductReference through the agent. A change can therefore be addressed by
 * product instance, by product owner, or by a default owner fixed at construction.
 * GetFixedProductChanges then regroups the entries per product for execution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	public class ParameterChangeCollection : IEnumerable<ParameterChange>
	{
		private IProductAgent _agent;
		private object _defaultProductOwner;

		/// <summary>
		/// ParameterReference equality compares both the product reference and the index, so adding
		/// the same parameter of the same product twice reuses one entry.
		/// </summary>
		private Dictionary<ParameterReference, ParameterChange> _data = new Dictionary<ParameterReference, ParameterChange>();

		public ParameterChangeCollection(IProductAgent agent, object defaultProductOwner = null)
		{
			_agent = agent;
			_defaultProductOwner = defaultProductOwner;
		}

		public int Count
		{
			get { return _data.Count; }
		}

		public IEnumerable<ProductInstance> ChangedProducts
		{
			// Products are found through each reference's path at read time, and a product that
			// appears more than once is reported once.
			get { return _data.Keys.Select(pr => pr.ProductReference.Product).Distinct(); }
		}

		#region Implementation
		/// <summary>
		/// Returns false and records nothing when the target collection does not define index.Name.
		/// Otherwise the last value added for a key wins: adding 5 and then 8 for the same
		/// parameter leaves NewValue at 8.
		/// </summary>
		private bool AddParameterChangeImpl(ParameterInstanceCollection parameters, ProductInstance product, object productOwner, NamedParameterIndex index, object value)
		{
			if (!parameters.ParameterDefinitions.ContainsParameterDefinition(index.Name))
			{
				// we only can add Parameter that are defined, a RootProduct may not contain a specific parameter because it is not relevant.
				return false;
			}
			var productReference = new ProductReference(_agent, product, productOwner);
			var parameterReference = new ParameterReference(productReference, index);
			ParameterChange change;
			if (!_data.TryGetValue(parameterReference, out change))
			{
				change = new ParameterChange(parameterReference);
				_data[parameterReference] = change;
			}
			change.NewValue = value;
			return true;
		}

		#endregion

		#region Public Methods
		public bool AddParameterChange(ProductInstance product, NamedParameterIndex index, object value)
		{
			// The owner is derived from the product's root, so changes to child products and
			// changes to their root share one owner.
			var productOwner = _agent.RootProduct2ProductOwner(product.RootProduct);
			return AddParameterChangeImpl(product.Parameters, product, productOwner, index, value);
		}

		public bool AddParameterChange(object productOwner, NamedParameterIndex index, object value)
		{
			// Changes go to the root product and to the parameter collection that the agent maps
			// the owner to.
			var rootProduct = _agent.ProductOwner2RootProduct(productOwner);
			var rootParameters = _agent.ProductOwner2RootParameters(productOwner);
			return AddParameterChangeImpl(rootParameters, rootProduct, productOwner, index, value);
		}

		public bool AddParameterChange(object productOwner, String name, object value)
		{
			return AddParameterChange(productOwner, new NamedParameterIndex(name), value);
		}

		public bool AddParameterChange(ProductInstance product, String name, object value)
		{
			return AddParameterChange(product, new NamedParameterIndex(name), value);
		}

		public void AddParameterChanges(ProductInstance product, IDictionary<String, object> values)
		{
			// The per-entry results are discarded, so undefined parameter names are skipped
			// without notice.
			foreach (var pair in values)
			{
				AddParameterChange(product, pair.Key, pair.Value);
			}
		}
		#endregion

		#region Default-Product-Owner Methods
		public void AddParameterChange(NamedParameterIndex index, object value)
		{
			CheckDefaultOwner();
			AddParameterChange(_defaultProductOwner, index, value);
		}

		public void AddParameterChange(String name, object value)
		{
			CheckDefaultOwner();
			AddParameterChange(_defaultProductOwner, name, value);
		}

		private void CheckDefaultOwner()
		{
			// Throws when the collection was built with a null default owner, as ProductCommand
			// does when it is constructed without an owner.
			if (_defaultProductOwner == null)
			{
				throw new Exception("defaultProductOwner is not set!");
			}
		}
		#endregion

		#region IEnumerable<ParameterChange> Members

		public IEnumerator<ParameterChange> GetEnumerator()
		{
			return _data.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _data.Values.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Builds a new map from each ProductReference to one FixedProductChangeData holding all of
		/// that product's changes; later adds do not change a map already returned.
		/// </summary>
		internal Dictionary<ProductReference, FixedProductChangeData> GetFixedProductChanges()
		{
			var result = new Dictionary<ProductReference, FixedProductChangeData>();
			foreach (var change in _data.Values)
			{
				FixedProductChangeData changeData;
				if (!result.TryGetValue(change.ProductReference, out changeData))
				{
					changeData = new FixedProductChangeData();
					result[change.ProductReference] = changeData;
				}
				changeData.AddParameterChange(change);
			}
			return result;
		}
	}
}
