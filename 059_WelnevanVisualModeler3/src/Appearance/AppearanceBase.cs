/*
 * Base for appearance objects attached to a scene node. Changes to the inheritance flag, or a
 * Changed event from any registered modifier, become an appearance invalidation on the owning
 * node. Subclasses call RegisterModifier and UnregisterModifier in pairs to subscribe and
 * unsubscribe, and they supply the serialization proxy.
 */
using Welnevan.H3D;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Appearance
{
    public abstract class AppearanceBase : IH3DSerializable
    {
        /// <summary>
        /// Shared zero-length array returned when parent modifiers are not inherited, so no new
        /// array is allocated per call.
        /// </summary>
        protected static readonly AppearanceModifier[] EmptyModifiersArray = new AppearanceModifier[0];

        public VisualNode Owner { get; protected internal set; }

        protected bool _inheritParentGlobalModifiers;
        public bool InheritParentGlobalModifiers
        {
            get
            {
                return _inheritParentGlobalModifiers;
            }
            set
            {
                // Only a real change invalidates the owner, so setting the same value twice costs
                // nothing.
                if (_inheritParentGlobalModifiers != value)
                {
                    _inheritParentGlobalModifiers = value;
                    Invalidate();
                }
            }
        }

        public AppearanceBase(VisualNode owner)
        {
            Owner = owner;
        }

        protected void Invalidate()
        {
            // Owner must be set; the constructor takes it as given.
            Owner.Invalidate(SceneFlags.Appearance);
        }

        protected void RegisterModifier(AppearanceModifier modifier)
        {
            modifier.Changed += Modifier_Changed;
        }

        protected void UnregisterModifier(AppearanceModifier modifier)
        {
            modifier.Changed -= Modifier_Changed;
        }

        private void Modifier_Changed(AppearanceModifier obj)
        {
            Invalidate();
        }

        internal virtual AppearanceModifier[] AggregateGlobalModifiers(AppearanceModifier[] parentModifiers)
        {
            // The parent's array itself is passed on, not a merged copy.
            return InheritParentGlobalModifiers ? parentModifiers : EmptyModifiersArray;
        }

        IH3DProxy IH3DSerializable.ToProxy(H3DSerializationContextBase context) => ToProxy(context);
        protected abstract AppearanceProxy ToProxy(H3DSerializationContextBase context);
    }
}
