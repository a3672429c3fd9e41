/*
 * Base for transform proxies. The explicit IH3DProxy.ToObject forwards to the typed abstract
 * ToObject, so subclasses return Transform3D while callers see IH3DSerializable.
 */
using System;
using Welnevan.MathF.Transformations;

namespace Welnevan.H3D
{
    [Serializable]
    public abstract class Transform3DProxy : IH3DProxy
    {
        protected abstract Transform3D ToObject(H3DDeserializationContextBase context);

        IH3DSerializable IH3DProxy.ToObject(H3DDeserializationContextBase context)
        {
            return ToObject(context);
        }
    }
}
