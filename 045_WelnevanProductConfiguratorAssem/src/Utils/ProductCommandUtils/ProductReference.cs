/*
 * Locates a product by its owner and by the instance names leading from the root product down to
 * it, so the product is looked up again on every access instead of being held directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	public class ProductReference
	{
		private IProductAgent _agent;

		public object Owner { get; private set; }
		public bool IsRootProduct { get { return _path.Count == 0;} }

		public ProductReference(IProductAgent agent, ProductInstance product)
			: this(agent, product, agent.RootProduct2ProductOwner(product.RootProduct))
		{
		}

		private readonly List<String> _path = new List<string>();

		public ProductReference(IProductAgent agent, ProductInstance product, object productOwner)
		{
			_agent = agent;
			if (productOwner == null)
			{
				throw new ArgumentException("productOwner can't be null!");
			}
			Owner = productOwner;
			if (product != null)
			{
				// Walks up through parent groups collecting instance names, then reverses them
				// into root-to-leaf order; starting at B inside A inside the root yields [A, B]. A
				// null product leaves the path empty, which marks a root reference.
				while (product.ParentGroup != null)
				{
					_path.Add(product.InstanceName);
					product = product.ParentGroup.Product;
				}
			}
			_path.Reverse();
		}

		public ProductInstance RootProduct
		{
			get { return _agent.ProductOwner2RootProduct(Owner); }
		}

		public ProductInstance Product
		{
			get
			{
				// Returns null when the owner maps to no root product or when any name on the path
				// no longer resolves.
				ProductInstance product = RootProduct;
				if (product == null)
				{
					return null;
				}
				foreach (var name in _path)
				{
					product = product.FindChild(name);
					if (product == null)
					{
						return null;
					}
				}
				return product;
			}
		}

		public ParameterInstanceCollection Parameters
		{
			get
			{
				if (IsRootProduct)
				{
					var parameters = _agent.ProductOwner2RootParameters(Owner);
					if (parameters == null)
					{
						throw new Exception("ParameterInstanceCollection was not found!");
					}
					return parameters;
				}
				var product = Product;
				if (product == null)
				{
					throw new Exception("Product was not found!");
				}
				return product.Parameters;
			}
		}

		public override bool Equals(object obj)
		{
			var o = obj as ProductReference;
			// Owners are compared by reference, matching the identity hash used in GetHashCode.
			if (o == null || o._path.Count != _path.Count || Owner != o.Owner)
			{
				return false;
			}
			for (var i = 0; i < _path.Count; i++)
			{
				if (_path[i] != o._path[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			var hashCode = RuntimeHelpers.GetHashCode(Owner);
			if (_path.Count > 0)
			{
				// Only the last path name goes into the hash; references with equal paths still
				// produce equal hashes.
				hashCode = hashCode*31 + _path.Last().GetHashCode();
			}
			return hashCode;
		}
	}
}
