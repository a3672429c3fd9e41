using System;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.H3D
{
    /// <summary>
    /// Base for proxies that rebuild an appearance; the explicit interface method forwards to the
    /// typed overload so subclasses return AppearanceBase.
    /// </summary>
    [Serializable]
    public abstract class AppearanceProxy : IH3DProxy
    {
        IH3DSerializable IH3DProxy.ToObject(H3DDeserializationContextBase context)
        {
            return ToObject(context);
        }

        protected abstract AppearanceBase ToObject(H3DDeserializationContextBase context);
    }

    /// <summary>
    /// Appearance of a leaf node, holding material references.
    /// </summary>
    [Serializable]
    class LeafNodeAppearanceProxy : AppearanceProxy
    {
        public MaterialReferenceProxy[] MaterialReferences;

        protected override AppearanceBase ToObject(H3DDeserializationContextBase context)
        {
            return LeafNodeAppearance.FromProxy(this, context);
        }
    }

    /// <summary>
    /// Appearance of an internal node, holding named material parameters.
    /// </summary>
    [Serializable]
    class InternalNodeAppearanceProxy : AppearanceProxy
    {
        public MaterialParameterProxy[] MaterialParameters;

        protected override AppearanceBase ToObject(H3DDeserializationContextBase context)
        {
            return InternalNodeAppearance.FromProxy(this, context);
        }
    }
}
