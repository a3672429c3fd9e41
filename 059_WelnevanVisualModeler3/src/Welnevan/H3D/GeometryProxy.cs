/*
 * Rebuilds a `Geometry` from its serialized mesh by converting the mesh through the context. The
 * next three constructor arguments are null, and the manifold info is `Unknown`.
 */
using System;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.NativeUtils;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.H3D
{
    [Serializable]
    internal class GeometryProxy : IH3DProxy
    {
        public MeshProxy Mesh;

        public IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            return new Geometry(context.ToObject<VisualModeler3.GeometryModeling.Mesh>(Mesh), null, null, null, ManifoldInfo.Unknown);
        }
    }
}
