/*
 * Gives scripts boolean select and setactive switches over a wrapped ProductInstance, reading and
 * changing its Selectable and Activable flags in place.
 */
using Welnevan.ProductConfigurator.Configuration;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	// Class containing one product
	/****************************************/
	public class ScriptProduct  {
		private ProductInstance _product;
		/****************************************/
		public bool select
		{
			get { return CheckProductAttribute(ProductAttributes.Selectable); }
			set { SetProductAttribute(ProductAttributes.Selectable,value); }
		}
		public bool setactive
		{
			get { return CheckProductAttribute(ProductAttributes.Activable); }
			set { SetProductAttribute(ProductAttributes.Activable,value); }
		}

		public ScriptProduct(ProductInstance product) { this._product = product;}

		private bool CheckProductAttribute(ProductAttributes attribute)
		{
			// True only when every bit of the attribute is set on the product.
			return ((_product.Attributes & attribute) == attribute);
		}
		private void SetProductAttribute(ProductAttributes attribute, bool add)
		{
			if(add) _product.Attributes = (_product.Attributes | attribute);
			else {
				// Clearing uses XOR, so it runs only when the flag is present; turning off a flag
				// that is already clear leaves Attributes unchanged.
				if((_product.Attributes & attribute)!=0)
					_product.Attributes = _product.Attributes ^ attribute;
			}
		}
	}


}
