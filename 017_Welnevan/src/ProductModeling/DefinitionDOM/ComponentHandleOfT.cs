namespace Welnevan.ProductModeling.DefinitionDOM
{
    /// <summary>
    /// A component handle typed by its definition.
    /// </summary>
    public class ComponentHandle<TDefinition> : ComponentHandle where TDefinition : ComplexComponentDefinition
    {
        public ComponentHandle(TDefinition definition)
            : base(definition)
        {
        }

        public new TDefinition Definition => (TDefinition)base.Definition;
    }
}
