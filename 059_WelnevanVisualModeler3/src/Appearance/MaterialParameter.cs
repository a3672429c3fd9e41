/*
 * Named material reference that serializes its name with the referenced material's proxy and
 * duplicates with the same name.
 */
using Welnevan.H3D;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    /// <summary>
    /// A VisualModeler specific parameter that references a material
    /// </summary>
    public class MaterialParameter : MaterialReference
    {
        public string Name { get; }

        public MaterialParameter(string name)
        {
            Name = name;
        }

        public override IH3DProxy ToProxy(H3DSerializationContextBase context)
        {
            // The referenced material is converted through the context, typed as IMaterialProxy.
            return new MaterialParameterProxy
            {
                Name = Name,
                ReferencedMaterial = context.ToProxy<IMaterialProxy>(ReferencedMaterial)
            };
        }

	    protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
	    {
		    // Only the name and CalculatedMaterial are carried into the copy; CalculatedMaterial
		    // is duplicated through the context.
		    return new MaterialParameter(Name)
            {
                CalculatedMaterial = context.Duplicate(CalculatedMaterial)
            };
	    }
    }
}
