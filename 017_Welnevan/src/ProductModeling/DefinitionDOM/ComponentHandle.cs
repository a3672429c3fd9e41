/*
 * Carries a component definition into proxy activation; Meta reads through Definition, so reading
 * Meta throws while Definition is null.
 */
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    public class ComponentHandle
    {
        public ComponentHandle(ComplexComponentDefinition definition)
        {
            Definition = definition;
        }

        public ComplexComponentDefinition Definition { get; internal set; }
        public ComplexComponentMeta Meta { get { return Definition.Meta; } }
        internal ProductCreationContext CreatorContext { get; set; }
    }
}
