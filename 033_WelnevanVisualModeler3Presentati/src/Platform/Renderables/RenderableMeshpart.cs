/*
 * Draws one part of a GPU mesh that belongs to a primitive node stub. It reads the stub's cull
 * mode and its world and normal transforms on each Render, so it uses the node's current values.
 * Render sets material, cull mode, transforms and mesh on the effect before issuing the draw. It
 * draws nothing for an empty part or for a mesh that lacks either buffer. When sorting, mesh parts
 * with higher material alpha come first; against other item kinds the comparison defers to the
 * base class.
 */
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation.Xna;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal class RenderableMeshpart : RenderableItem, System.IComparable<RenderableMeshpart>
    {
        private static readonly ILog Log = Welnevan.Utils.Log.ForClass<RenderableMeshpart>(true);
        private bool _logEnabled;
        private readonly PrimitiveNodeStub _nodeStub;
        private readonly GPUMeshPart _meshPart;

        public VisualMaterial Material { get; internal set; }

        public RenderableMeshpart(PrimitiveNodeStub nodeStub, GPUMeshPart meshPart, VisualMaterial material)
            : base(RenderableType.Mesh)
        {
            _nodeStub = nodeStub;
            Material = material;
            _meshPart = meshPart;
        }

        public override bool ShadowCastingDefined
        {
            get { return true; }
        }

        /// <summary>
        /// Calls are removed at compile time unless DEBUGLOG is defined; when they are compiled in,
        /// output also depends on _logEnabled.
        /// </summary>
        [Conditional("DEBUGLOG")]
        private void WriteLog(string format, params object[] args)
        {
            if (_logEnabled)
                Log.Debug(format, args);
        }

        internal override void Render(IEffect effect, IRenderData renderData)
        {
            // Refreshed on every Render, so a change to the verbose-logging setting takes effect
            // without rebuilding the item.
            _logEnabled = renderData.RenderingSettings.VerboseRenderingLog;
            var mesh = _meshPart.Mesh;
            // Empty parts, and meshes whose index or vertex buffer is missing, draw nothing.
            if (_meshPart.TriangleCount > 0 && mesh.IndexBuffer != null && mesh.VertexBuffer != null)
            {
                effect.SetMaterial(Material);
                var cullMode = _nodeStub._cullMode;
                // The stub's cull mode is used unchanged only for mirrored nodes; every other node
                // gets the toggled mode.
                if (!HasProperties(VisualNodeProperties.Mirrored))
                    cullMode = XnaConversions.Toggle(cullMode);

                effect.SetCullMode(cullMode);
                effect.SetWorldTransform(ref _nodeStub._worldTransform, ref _nodeStub._normalTransformation);
                effect.SetMesh(mesh);
                // The last argument tells the effect whether the node has the DiscardTexAlpha
                // property.
                effect.RenderMeshpart(_meshPart.StartIndex, _meshPart.TriangleCount, HasProperties(VisualNodeProperties.DiscardTexAlpha));
            }
        }

        public override int CompareTo(RenderableItem other)
        {
            var other2 = other as RenderableMeshpart;
            return other2 != null ? CompareTo(other2) : base.CompareTo(other);
        }

        /// <summary>
        /// Orders by descending material alpha. For example, alpha 1.0 against 0.5 gives -1, so the
        /// more opaque part sorts first; exactly equal alphas give 0.
        /// </summary>
        public int CompareTo(RenderableMeshpart other)
        {
            if (Material.Alpha == other.Material.Alpha)
                return 0;

            return Material.Alpha > other.Material.Alpha ? -1 : 1;
        }
    }
}
