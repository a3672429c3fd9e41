using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting;

namespace Welnevan.Wireframe.Scripting
{
    /// <summary>
    /// Hack for making obj.dim2 available in dims.rb. 
    /// Used when script plugin is created without ProductTreeGeometrySystem, i.e.
    /// we don't have FunctionalityUpdateContext from the framework.
    /// </summary>
    public class ProxyWireframeFunctionality : IWireframeFunctionality
    {
        public WireframeModel WireframeModel { get; private set; }
        public WireframeGroup WireframeGroup { get; private set; }
        public SceneBuilderBase WireframeBuilder { get; private set; }
        public ProxyWireframeFunctionality(WireframeModel wireframeModel)
        {
            // The group is created from this model and attached under its root before any edge is
            // added, so edges drawn through the script interface land in this proxy's group.
            WireframeModel = wireframeModel;
            WireframeGroup = wireframeModel.CreateWireframeGroup();
            WireframeModel.RootGroup.AddGroup(WireframeGroup);
            // No dimension factory is passed, so dimensions are not produced through this builder.
            WireframeBuilder = new SceneBuilderBase(null);
        }
        public object[][] GetScriptInterfaceParameters()
        {
            // One parameter set: this functionality and a null update context, matching the
            // WireframeScriptInterface constructor.
            return new[] { new object[] { this, null } };
        }
    }


}
