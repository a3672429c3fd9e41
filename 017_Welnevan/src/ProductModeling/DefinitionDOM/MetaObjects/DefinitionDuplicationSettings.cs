/*
 * Holds two independently settable boolean options, both false until set.
 */
namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public class DefinitionDuplicationSettings
    {
        public bool DuplicateEntityQualifiedPathValues { get; set; }
        public bool AllowMissingOwnerProperties { get; set; }
    }
}
