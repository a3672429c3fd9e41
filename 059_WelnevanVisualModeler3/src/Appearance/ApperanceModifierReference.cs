/*
 * Wraps another modifier, taking over its priority and forwarding ApplyToChild to it.
 */
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    public class ApperanceModifierReference : AppearanceModifier
    {
        private readonly IAppearanceModifier _modifier;

        public ApperanceModifierReference(IAppearanceModifier modifier) : base(modifier.Priority)
        {
            _modifier = modifier;
        }

        protected override void ApplyToChild(IAppearanceModifier child)
        {
            _modifier.ApplyToChild(child);
        }

        protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
        {
            // The wrapped modifier is duplicated through the context as well, so the copy points
            // at the duplicate.
            return new ApperanceModifierReference(context.Duplicate(_modifier));
        }
    }
}
