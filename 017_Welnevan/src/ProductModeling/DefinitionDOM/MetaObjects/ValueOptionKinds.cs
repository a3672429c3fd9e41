/*
 * Implements the three value options by passing each compatibility check and each value-definition
 * creation to the property entry or to its declared value class meta. Default accepts sources that
 * trigger default initialization, Reference accepts sources convertible to entity references, and
 * Static accepts sources convertible to definition objects.
 */
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
   public class DefaultValueOption : ValueOption
   {
      public override ValueOptionKind Kind => ValueOptionKind.Default;

      internal override bool IsCompatible(object source, DefinitionSubEntry propertyDef)
      {
         return propertyDef.DeclaredValueClassMeta.ObjectTriggersDefaultInitialization(source);
      }

      internal override ValueDefImplementation CreateValueDefImplementation(object source, DefinitionSubEntry propertyDef, IProductContext ctx)
      {
         return propertyDef.CreateValueDefImplementation_For_DefaultValueOption(source);
      }
   }

   public class ReferenceValueOption : ValueOption
   {
      public override ValueOptionKind Kind => ValueOptionKind.Reference;

      internal override bool IsCompatible(object source, DefinitionSubEntry propertyDef)
      {
         return propertyDef.DeclaredValueClassMeta.IsConvertibleToEntityReference(source); 
      }

      internal override ValueDefImplementation CreateValueDefImplementation(object source, DefinitionSubEntry propertyDef, IProductContext ctx)
      {
         return propertyDef.CreateValueDefImplementation_For_ReferenceValueOption(source);
      }
   }

   public class StaticValueOption : ValueOption
   {
      public override ValueOptionKind Kind => ValueOptionKind.Static;

      internal override bool IsCompatible(object source, DefinitionSubEntry propertyDef)
      {
         return propertyDef.DeclaredValueClassMeta.IsConvertibleToDefinitionObject(source);
      }

      internal override ValueDefImplementation CreateValueDefImplementation(object source, DefinitionSubEntry propertyDef, IProductContext ctx)
      {
         // Static is the only option that asks the value class meta to build the implementation,
         // for example the list meta's CreateStaticValueDefImplementation.
         return propertyDef.DeclaredValueClassMeta.CreateStaticValueDefImplementation(propertyDef, source, ctx);
      }

      /// <summary>
      /// This is the only option that overrides the completion hook, forwarding it to the declared
      /// value class meta.
      /// </summary>
      internal override void HandleValueSettingDone(object source, DefinitionSubEntry entry)
      {
         entry.DeclaredValueClassMeta.HandleStaticValueSettingDone(source,entry);
      }
   }
}
