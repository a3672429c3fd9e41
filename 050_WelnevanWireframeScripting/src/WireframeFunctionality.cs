/*
 * Sets up wireframe state for each instance: a new model from the manager's factory, a group added
 * under that model's root, and a scene builder.
 */
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Utils;


namespace Welnevan.Wireframe.Scripting
{
    public class WireframeFunctionality : FunctionalityInstance, IWireframeFunctionality
    {
        public WireframeModel WireframeModel { get; private set; }
        public WireframeGroup WireframeGroup { get; private set; }
        public SceneBuilderBase WireframeBuilder { get; private set; }

        public WireframeFunctionality(WireframeFunctionalityDefinition definition, FunctionalityGroupInstance group)
            : base(definition, group)
        {
            // A manager that does not implement IDefinesDimensionFactory gives a null factory, as
            // does one whose DimensionFactory is null.
            var dfProvider = definition.Group.Manager as IDefinesDimensionFactory;
            var df = dfProvider != null ? dfProvider.DimensionFactory : null;
            
            // This is a direct cast: a manager that does not implement
            // IWireframeFunctionalityManager throws InvalidCastException here.
            var wfManager = ((IWireframeFunctionalityManager) Definition.Group.Manager);
            WireframeModel = wfManager.WireframeModelFactory.CreateWireframe();
            WireframeGroup = WireframeModel.CreateWireframeGroup();
            WireframeModel.RootGroup.AddGroup(WireframeGroup);
            WireframeBuilder = new SceneBuilderBase(df);
        }
    }
}
