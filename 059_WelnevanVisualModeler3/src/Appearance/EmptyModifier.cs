/*
 * Modifier with priority 0 whose application does nothing; duplicating it yields a fresh instance.
 */
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    public class EmptyModifier : AppearanceModifier
    {
        public EmptyModifier() : base(0){}

        protected override void ApplyToChild(IAppearanceModifier child)
        {
        }

        protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
        {
            return new EmptyModifier();
        }
    }
}
