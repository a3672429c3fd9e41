/*
 * Bundles several modifiers into one of lowest priority, which applies each contained modifier to
 * the child in list order.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
    public class AppearanceModifierCollection : AppearanceModifier
    {
		private List<IAppearanceModifier> _modifiers;

        public AppearanceModifierCollection(params IAppearanceModifier[] modifiers)
            : base(AppearanceModifierPriority.Lowest)
        {
            _modifiers = new List<IAppearanceModifier>(modifiers);
        }

        protected override void ApplyToChild(IAppearanceModifier child) 
        {
            foreach (IAppearanceModifier modifier in _modifiers)
            {
				modifier.ApplyToChild(child);
            }
        }

	    /// <summary>
	    /// Used only by duplication; a false argument throws, so the public params constructor
	    /// stays the normal way in.
	    /// </summary>
	    private AppearanceModifierCollection(bool areYouSoureYouCloning) : base(AppearanceModifierPriority.Lowest)
	    {
		    if(!areYouSoureYouCloning)
				throw new System.Exception("!?");
	    }

	    protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
	    {
		    // The copy gets its list through the duplication context rather than sharing this
		    // instance's list.
		    return new AppearanceModifierCollection(true)
		    {
				_modifiers = context.Duplicate(_modifiers)
		    };
	    }
    }
}
