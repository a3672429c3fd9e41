using System;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.NativeUtils;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.H3D
{
    [Serializable]
    class MeshProxy : IH3DProxy
    {
        public byte[] Vertices;

        public int[] Indices;

        public Vect3F BoundingBoxMin;

        public Vect3F BoundingBoxMax;

        /// <summary>
        /// Flattened pairs of ints, two per mesh part.
        /// </summary>
        public int[] MeshPartData;

        public IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            // Each part is built from two consecutive ints. For example, [0, 12, 12, 6] gives two
            // `TriangleList`s, built from (0, 12) and (12, 6). Integer division means an odd
            // trailing value is ignored.
            TriangleList[] meshParts = new TriangleList[MeshPartData.Length / 2];
            for (int i = 0; i < meshParts.Length; i++)
            {
                int offset = i * 2;
                meshParts[i] = new TriangleList(MeshPartData[offset], MeshPartData[offset + 1]);
            }
            // The raw vertex bytes are turned into a `VertexPNT` array, and the stored minimum and
            // maximum corners become the mesh's `AABB3F`.
            return new Mesh(Vertices.ToGenericArray<VertexPNT>(), Indices, meshParts, new AABB3F(BoundingBoxMin, BoundingBoxMax));
        }
    }

    /// <summary>
    /// The texture format as an int, plus the texture data. `H3DSerializationContext` creates these
    /// and `H3DDeserializationContext` reads them back by attachment id.
    /// </summary>
    [Serializable]
    class TextureAttachment
    {
        public int Format;

        public byte[] Data;
    }

    /// <summary>
    /// A node proxy is both a proxy and serializable, and its `ToProxy` returns itself, so node
    /// proxies are written out as they are.
    /// </summary>
    [Serializable]
    public abstract class VisualNodeProxy : IH3DProxy, IH3DSerializable
    {
        public abstract IH3DSerializable ToObject(H3DDeserializationContextBase context);

        public virtual IH3DProxy ToProxy(H3DSerializationContextBase context)
        {
            return this;
        }
    }

    [Serializable]
    class VisualPrimitiveProxy : VisualNodeProxy
    {
        public GeometryProxy Geometry;
        public Transform3DProxy Transform;
        public LeafNodeAppearanceProxy Appearance;

        /// <summary>
        /// A new subobject id is taken for each primitive, so ids follow the order in which
        /// primitives are deserialized. The context is cast to `H3DDeserializationContext` to read
        /// the root parameters.
        /// </summary>
        public override IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            int subObjectId = context.GenerateNextSubobjectId();
            return new VisualModeler3.Primitives.ParametricObjectElement(
                context.ToObject<VisualModeler3.GeometryModeling.Geometry>(Geometry),
                context.ToObject<MathF.Transformations.Transform3D>(Transform),
                ((H3DDeserializationContext) context).RootObjectParameters,
                          subObjectId,
                context.ToObject<VisualModeler3.Appearance.LeafNodeAppearance>(Appearance));
        }
    }

    [Serializable]
    class TransformNode3DProxy : VisualNodeProxy
    {
        public VisualNodeProxy Child;

        public override IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            return new VisualModeler3.SceneGraph.TransformNode3D(
                context.ToObject<VisualModeler3.SceneGraph.VisualNode>(Child));
        }
    }

    [Serializable]
    class VisualGroupProxy : VisualNodeProxy
    {
        public VisualNodeProxy[] Children;
        public bool BigGroup;

        public override IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            // `BigGroup` is passed to the group constructor, and the children are then added.
            VisualModeler3.SceneGraph.VisualGroup result = new VisualModeler3.SceneGraph.VisualGroup(BigGroup);
            AddChildren(context, result);
            return result;
        }

        /// <summary>
        /// Children are converted and added in array order.
        /// </summary>
        protected void AddChildren(H3DDeserializationContextBase context, VisualModeler3.SceneGraph.VisualGroup result)
        {
            foreach (VisualNodeProxy childProxy in Children)
            {
                VisualModeler3.SceneGraph.VisualNode child = context.ToObject<VisualModeler3.SceneGraph.VisualNode>(childProxy);
                result.Add(child);
            }
        }
    }

    [Serializable]
    class VisualObjectProxy : VisualGroupProxy
    {
        public AppearanceProxy Appearance;
        public Transform3DProxy Transform;

        public override IH3DSerializable ToObject(H3DDeserializationContextBase context)
        {
            // In the root case the result is a `VisualObjectData` built from the root parameters,
            // and `BigGroup` is not passed.
            if (context.DeserializingRoot)
            {
                // root flag is switched off because the direct child of the root shall be translated into an ordinary group
                VisualModeler3.SceneGraph.Utils.VisualObjectData result = new VisualModeler3.SceneGraph.Utils.VisualObjectData(((H3DDeserializationContext)context).RootObjectParameters)
                {
                    Transform = context.ToObject<MathF.Transformations.Transform3D>(Transform),
                    Appearance = context.ToObject<VisualModeler3.Appearance.InternalNodeAppearance>(Appearance)
                };

                // Turning the flag off while the children are converted makes a nested
                // `VisualObjectProxy` take the ordinary branch. The flag is turned back on before
                // returning.
                context.DeserializingRoot = false;
                foreach (VisualNodeProxy childProxy in Children)
                {
                    VisualModeler3.SceneGraph.VisualNode child = context.ToObject<VisualModeler3.SceneGraph.VisualNode>(childProxy);
                    result.Add(child);
                }
                context.DeserializingRoot = true;
                return result;                
            }
            else
            {
                // A non-root object becomes a `VisualObject` built from its converted transform,
                // its appearance and `BigGroup`, and its children are then added in order.
                MathF.Transformations.Transform3D transform = context.ToObject<MathF.Transformations.Transform3D>(Transform);
                VisualModeler3.Appearance.InternalNodeAppearance fromProxy = context.ToObject<VisualModeler3.Appearance.InternalNodeAppearance>(Appearance);
                VisualModeler3.SceneGraph.VisualObject result = new VisualModeler3.SceneGraph.VisualObject(transform, fromProxy, BigGroup);

                AddChildren(context, result);
                return result;
            }
        }
    }
}
