/*
 * Has no fields; on load it always builds a new IdentityTransform3D.
 */
using System;
using Welnevan.MathF.Transformations;

namespace Welnevan.H3D
{
    [Serializable]
    public class IdentityTransform3DProxy : Transform3DProxy
    {
        protected override Transform3D ToObject(H3DDeserializationContextBase context)
        {
            return new IdentityTransform3D();
        }
    }
}
