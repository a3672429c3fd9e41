/*
 * Abstract base for scene object parameters: subclasses supply their object manager and implement
 * duplication with a `DuplicationContext`.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.VisualModeler3
{
    public abstract class SceneObjectParameters : IDuplicatable
    {
        public abstract IObjectManager Manager { get; }
        public abstract object Duplicate(DuplicationContext context);
    }
}
