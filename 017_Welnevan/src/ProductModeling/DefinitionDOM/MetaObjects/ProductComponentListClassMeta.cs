/*
 * Meta for a list of product components that converts between product lists (IList<TItemProduct>)
 * and ListDefinition<TItemProduct> definitions. CreateStaticValueDefImplementation wraps an
 * existing list definition, or builds a new one from a null source or a product list.
 * Definition2Product creates one product per definition entry, and DuplicateProductInto copies
 * items through the duplication context. InitDefinitionDefaults passes each item definition on to
 * its own meta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public sealed class ProductComponentListClassMeta<TItemDefinition, TItemProduct, TItemParameters> : ListClassMeta
    where TItemDefinition : ProductComponentDefinition
{
   /// <summary>
   /// Casts the base item meta; an item meta of a different type throws InvalidCastException.
   /// </summary>
   public new ProductComponentClassMeta<TItemDefinition, TItemProduct, TItemParameters> ItemMeta => (ProductComponentClassMeta<TItemDefinition, TItemProduct, TItemParameters>)base.ItemMeta;

   public ProductComponentListClassMeta(ClassMeta itemMeta) : base(itemMeta)
   {
   }

   public override ValueDefImplementation CreateStaticValueDefImplementation(DefinitionSubEntry ownerProperty, object source, IProductContext ctx)
   {
      // A source that is already a list definition is wrapped unchanged.
      var entryValue = source as ListDefinition<TItemProduct>;
      if (entryValue == null)
      {
         switch (source)
         {
            // A null source gets an empty definition created with the CreateDefinition activity
            // only.
            case null:
               entryValue = this.Library.CreateDefinition<ListDefinition<TItemProduct>>(ownerProperty, CreationActivities.CreateDefinition);
               break;
            case IList<TItemProduct> listValue:
               {
                  entryValue = this.Library.CreateDefinition<ListDefinition<TItemProduct>>(ownerProperty, CreationActivities.CreateDefinition);
                  var previousListDef = ownerProperty.TryGetSourceAs<ListDefinition<TItemProduct>>();
                  // Previous entries are only reused when the owner is a PropertyDefinition whose
                  // list property holds its items by Reference.
                  var keepRefToPrev = (ownerProperty as PropertyDefinition)?.Meta is IListPropertyMeta listPropertyMeta
                                      && listPropertyMeta.ItemValueOption == ValueOption.Reference;
                  // All four conditions are required; otherwise the new definition is filled from
                  // the product list alone.
                  if (keepRefToPrev && ctx != null && ctx.CreationSettings.AllowDanglingReferencesInDefinitions && previousListDef != null)
                  {
                     FillReferenceListDefFromProductListKeepExistingWhenMissing(entryValue, listValue, previousListDef);
                  }
                  else
                  {
                     FillListDefFromProductList(entryValue, listValue);   
                  }
                  break;
               }
            // Any other source leaves entryValue null, and the wrapper is created with null.
            default:
               break;
         }
      }      
      return new ComplexValueDefImplementation<ListDefinition<TItemProduct>>(ownerProperty, entryValue);
   }

   private static void FillListDefFromProductList(
      ListDefinition listDef, IEnumerable<TItemProduct> productList)
   {
      foreach (TItemProduct item in productList)
      {
         listDef.AddItemFrom(item);
      }
   }
   /// <summary>
   /// Aligns the two lists by index: a null product item takes the EntityId source of the previous
   /// entry at the same index. Example: products [a, null, null] with two previous entries give a,
   /// the id of previous entry 1, then null, because index 2 has no previous entry.
   /// </summary>
   private static void FillReferenceListDefFromProductListKeepExistingWhenMissing(
      ListDefinition listDef,IList<TItemProduct> productList,IList<ListDefinitionItem> prevListDef)
   {
      for (int i = 0; i < productList.Count; i++)
      {
         object item = productList[i];
         if (item == null && i < prevListDef.Count)
         {
            // lass uns davon ausgehen, dass von Hand die ID durch ersetzt wurde (also dass man keine neuen Definition braucht)           
            var refId = prevListDef[i].TryGetSourceAs<Welnevan.ProductModeling.Data.EntityId>();
            item = refId;
         } 
         listDef.AddItemFrom(item);
      }

   }

   public override bool IsConvertibleToDefinitionObject(object source)
   {
      return source is IList<TItemProduct> || source is ListDefinition<TItemProduct>;
   }

   /// <summary>
   /// Appends to the given definition without clearing it first.
   /// </summary>
   protected internal override void Product2DefinitionImpl(ComplexComponentDefinition definition, object product, bool overrideDefaults = true, IProductContext ctx = null)
   {
      var productList = (IList<TItemProduct>)product;
      FillListDefFromProductList((ListDefinition<TItemProduct>)definition, productList);
   }

   public override object Convert2DefinitionObject(object source, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null)
   {
      // Null maps to null here, unlike CreateStaticValueDefImplementation, which creates an empty
      // definition.
      if (source == null) return null;

      return Product2Definition(source, ownerEntry,ctx);
   }

   public override object CreateDefaultDefinitionObject(DefinitionSubEntry ownerEntry = null, bool uninitialized = false)
   {
      // uninitialized limits creation to the CreateDefinition activity; otherwise all activities
      // run.
      return this.Library.CreateDefinition<ListDefinition<TItemProduct>>(ownerEntry, uninitialized ? CreationActivities.CreateDefinition : CreationActivities.All);
   }

   protected internal override void DuplicateProductInto(object source, object clone, DuplicationContext ctx)
   {
      // Each source item is passed through ctx.Duplicate and appended to the clone in the same
      // order.
      var sourceList = (ProductComponentList<TItemProduct>)source;      
      ((ProductComponentList<TItemProduct>)clone).AddRange(sourceList.Select(ctx.Duplicate));
   }

   internal override void Definition2Product(ComplexComponentDefinition definition, object product, ProductCreationContext ctx)
   {
      var productList = (IList<TItemProduct>)product;
      foreach (var prodDef in (ListDefinition<TItemProduct>)definition)
      {
         // Items are built at ConstructAndInit level with the shared context and added in
         // definition order.
         var productItem = (TItemProduct)prodDef.CreateProduct(ctx, null, CreationLevel.ConstructAndInit);
         productList.Add(productItem);
      }
   }

   internal override ProductCreationContext CreateProductContext(CreationActivities activitiesToPerform,  IProductContext parentContext = null, object parameters = null)
   {
      // A null parameters value passes through; any other type that is not IdentityParameters
      // throws InvalidCastException.
      return new ProductCreationContext<ListDefinition<TItemProduct>, IList<TItemProduct>, IdentityParameters>(this, activitiesToPerform, parentContext, (IdentityParameters)parameters);

   }

   internal override void InitDefinitionDefaults(ComplexComponentDefinition definition)
   {
      var def = (ListDefinition)definition;
      for (var index = 0; index < def.Count; index++)
      {
         var itemEntry = def[index];
         // Entries whose source is not a complex component definition are skipped.
         var itemDef = itemEntry.TryGetSourceAs<ComplexComponentDefinition>();
         itemDef?.Meta.InitDefinitionDefaults(itemDef);
      }
   }
}
}
