/*
 * Typed layer over PropertyDefinition for a property whose product is TProduct: it casts created
 * products to TProduct and adds a Set that can leave a Default value in place. Default value
 * implementations come from the property's meta, while the reference value option is always
 * refused. On a property change it either takes the new value's meta or swaps the matching item in
 * a list source.
 */
using System;

using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM
{
	public class PropertyDefinition<TProduct>: PropertyDefinition
	{
		public PropertyDefinition(ProductComponentDefinition owner, PropertyMeta meta): base(owner, meta) {}

		public void Set(TProduct value, bool overrideDefaults = true, IProductContext ctx = null)
		{
			// With overrideDefaults false, a property still on its Default option keeps it and
			// nothing is set.
			if (!overrideDefaults && CurrentValueOption == ValueOption.Default)
				return;

			this.Set(value, ctx);
		}

		public new TProduct CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
		{
			// The cast throws if the base returns an object that is not a TProduct.
			return (TProduct)base.CreateProduct(parentContext, parameters, level);
		}
		
		internal override ValueDefImplementation CreateValueDefImplementation_For_DefaultValueOption(object sourceObject)
		{
			return Meta.CreateDefaultValueDefImplementation(this, sourceObject);
		}
		
		internal override ValueDefImplementation CreateValueDefImplementation_For_ReferenceValueOption(object source)
		{
			// Always throws, so this property never takes the reference value option.
			throw new InvalidOperationException("PropertyDefinition<TProduct, TParameters>.CreateReferenceValueDefImplementation() is invalid, because property " + SafeDebugName + " is not complex!");
		}
		
		internal static void CheckMetaIsParameter(PropertyMeta meta)
		{
			if (!meta.IsParameter)
				throw new InvalidOperationException("meta.IsParameter must be true for ParamPropertyDefinition<TProduct, TParameters>!");
		}

		public override void OnPropertyChanged(ProductComponentDefinition oldValue, ProductComponentDefinition newValue)
		{
			// Without a list source only the actual value's class meta follows newValue.
			var listDef = this.TryGetSourceAs<ListDefinition>();

			if (listDef == null)
			{
				ActualValueClassMeta = newValue.Meta;
			}
			else
			{
				// The new item is added only once the old one was removed; a failed removal throws
				// instead.
				if(listDef.RemoveItemOf(oldValue))
				{
					listDef.AddItemFrom(newValue);
				}
				else
					throw new Exception(string.Format("The specified property [{0}] is not present in the list, whereas it should be!", oldValue));
			}
		}
	}
}
