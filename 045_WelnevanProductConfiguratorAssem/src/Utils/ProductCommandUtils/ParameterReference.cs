/*
 * Identifies one parameter slot of one product and serves as the key that merges repeated changes
 * in ParameterChangeCollection.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	internal class ParameterReference
	{
		public ProductReference ProductReference { get; private set; }
		public NamedParameterIndex Index { get; private set; }

		public ParameterReference(ProductReference productReference, NamedParameterIndex index)
		{
			ProductReference = productReference;
			Index = index;
		}

		public override bool Equals(object obj)
		{
			var o = obj as ParameterReference;
			return o != null &&
				   o.ProductReference.Equals(ProductReference) && o.Index.Equals(Index);
		}

		public override int GetHashCode()
		{
			// Combines the product reference hash with the index hash, consistent with Equals
			// comparing both parts.
			return ProductReference.GetHashCode()*31 + Index.GetHashCode();
		}
	}
}
