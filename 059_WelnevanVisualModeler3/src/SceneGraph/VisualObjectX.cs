/*
 * A visual object whose selection state drives its global appearance modifiers. Selecting
 * registers SelectedMaterial as a modifier, Inherit defers to the parent's modifiers, and
 * Deselected leaves none. SelectedMaterial is duplicated along with the object.
 */
using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF;
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class VisualObjectX : VisualObject
    {
        private VisualObjectSelectionState _selected;

        public IAppearanceModifier SelectedMaterial { get; set; }

        public VisualObjectX(bool bigGroup = false)
            : base(bigGroup)
        {
        }

        public VisualObjectX(Transform3D transform, bool bigGroup = false)
            : base(transform, bigGroup)
        {
        }

        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get
            {
                return SceneFlags.Appearance | SceneFlags.Transformations;
            }
        }

        public VisualObjectSelectionState Selected
        {
            get { return _selected; }
            set
            {
                // Assigning the current state does nothing. Any change first clears all global
                // modifiers and turns off parent inheritance, so each state starts from a bare
                // appearance.
                if (value != _selected)
                {
                    Appearance.ClearGlobalModifiers();
                    Appearance.InheritParentGlobalModifiers = false;

                    switch (value)
                    {
                        case VisualObjectSelectionState.Selected:
                            // This throw comes after the clearing above, so the appearance is left
                            // without modifiers while Selected keeps its old value.
                            if (SelectedMaterial == null)
                            {
                                throw new Exception("No SelectedMaterial defined for this VisualObject!");
                            }
                            Appearance.InheritParentGlobalModifiers = false;
                            Appearance.RegisterGlobalModifier(SelectedMaterial);
                            break;
                        case VisualObjectSelectionState.Inherit:
                            Appearance.InheritParentGlobalModifiers = true;
                            break;
                        case VisualObjectSelectionState.Deselected:
                        default:
                            break;
                    }
                    _selected = value;
                }
            }
        }

        protected VisualObjectX(bool bigGroup, bool areYouSureThatYouAreCloning) :
            base(bigGroup, areYouSureThatYouAreCloning)
        { }

        protected override VisualNode CreateClone()
        {
            return new VisualObjectX(_bigGroup, true);
        }

        /// <summary>
        /// Only SelectedMaterial is added to the base copy. The _selected state is not copied, so
        /// the clone starts at the enum's default value.
        /// </summary>
        protected override void CopyDataIntoClone(Welnevan.ProductModeling.DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);

            ((VisualObjectX)clone).SelectedMaterial = context.Duplicate(SelectedMaterial);
        }
    }
}
