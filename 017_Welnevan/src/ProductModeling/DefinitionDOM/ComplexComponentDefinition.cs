/*
 * Base for definitions built from sub-entries. Subclasses set Meta in Init and supply the
 * sub-entry list and the proxy activation. Library is read from Meta, so Init must run before
 * Library is used. CalculateARQPForEachSubentry walks the nested definitions and gives each
 * sub-entry a path joined by underscores.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    public abstract class ComplexComponentDefinition
    {
        internal abstract void Init(MetaObjectRegistry registry);

        public ComplexComponentMeta Meta { get; protected set; }
        public ILibrary Library { get { return Meta.Library; } }
        public PropertyDefinition OwnerProperty { get; private set; }
        public abstract IEnumerable<DefinitionSubEntry> SubEntries { get; }

        public void AssignToProperty(PropertyDefinition propertyDefinition) { OwnerProperty = propertyDefinition; }

        public object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit)
        {
            // Without a parent context, the library itself creates the product.
            var ctx = parentContext ?? Library;
            return ctx.CreateProduct(this, parameters, level);
        }

        public override string ToString()
        {
            return "Δ[" + Meta.InstanceClrType.GetFriendlyName() + "]";
        }

        protected abstract IProductComponentProxy ActivateNonScriptedProxyInstanceImpl(ComponentHandle handle);
        internal virtual IProductComponentProxy ActivateProductProxyInstance(ComponentHandle handle)
        {
			return ActivateNonScriptedProxyInstanceImpl(handle);
		}

        public bool ARQPCalculated { get; internal set; }
        internal virtual void CalculateARQPForEachSubentry(string basePath = "")
        {
            // Example: the root call gives entry A the path A, and recursing with A gives its
            // child B the path A_B.
            if (basePath != "") { basePath += "_"; }
            foreach (var subentry in SubEntries) {
                subentry.AggregateRootQualifiedPath = basePath + subentry.IdentifierInEntityQualifiedPath;
                var comp = subentry.TryGetSourceAs<ComplexComponentDefinition>();
                comp?.CalculateARQPForEachSubentry(subentry.AggregateRootQualifiedPath);
            }
            // The flag is set only after the whole nested walk has finished.
            ARQPCalculated = true;
        }

        public EntityStub ToStub() { return Meta.Definition2Stub(this); }
    }
}
