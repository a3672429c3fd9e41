/*
 * Exports either one node's subtree or a sequence of nodes to a Collada file or stream by walking
 * them as a scene visitor. The traversal context tracks the path from the root, so each primitive
 * reaches the ExportCollada writer with its resolved material values and accumulated 3D transform.
 * The writer builds the document, and a traversal must run before it writes. Both output methods
 * start that traversal themselves.
 */
using System.IO;
using System.Collections;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;

using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Appearance;
using M = Welnevan.VisualModeler3.Appearance.VisualMaterial;
using M4 = Welnevan.MathF.LinearAlgebra.Matrix4F;

using ICSharpCode.SharpZipLib.Zip;



namespace Welnevan.ImportExport
{
    /// <summary>
    /// Writes a collada file
    /// <seealso cref="http://www.khronos.org/collada/wiki/Using_Collada"/>
    /// </summary>
    public class ColladaExporter : SceneVisitor, IExporter
    {
        /// <summary>
        /// Base VisualNode in the Scene
        /// </summary>
        private VisualNode _node;
        /// <summary>
        /// Used only when no single root node was given.
        /// </summary>
        private IEnumerable<VisualNode> _nodes;
        /// <summary>
        /// Traversal state
        /// </summary>
        public TraversalContext UpdateContext { get; private set; }


        private ExportCollada _exporter;


        public ColladaExporter(VisualNode node, TextureCache textureCache)
        {
            _node = node;
            UpdateContext = new TraversalContext();
            _exporter = new ExportCollada(textureCache);
        }

        public ColladaExporter(IEnumerable<VisualNode> nodes, TextureCache textureCache)
        {
            _nodes = nodes;
            UpdateContext = new TraversalContext();
            _exporter = new ExportCollada(textureCache);
        }

        public override void Visit(VisualNode node)
        {
            // Each EnterNode is paired with a LeaveNode, so the context's stacks stay in step with
            // tree depth and ancestor transforms reach the primitives below.
            UpdateContext.EnterNode(node);
            VisitChildren(node);
            UpdateContext.LeaveNode();
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            UpdateContext.EnterNode(primitive);

            VisualMaterial[] materialValues = primitive.Appearance.GetMaterialValues(UpdateContext);

            // The current product of the transform stack places the primitive in the space of the
            // traversal root.
            _exporter.ProcessVisualPrimitive(primitive, materialValues, (M4)UpdateContext.TransformStack3D.CurrentProduct);

            UpdateContext.LeaveNode();
        }

        private void Export()
        {
            // A single root wins over the node list. If neither is set, nothing is visited.
            if (_node != null)
            {
                _node.Accept(this);
            }
            else if (_nodes != null)
            {
                foreach (var node in _nodes)
                {
                    node.Accept(this);
                }
            }
        }

        #region IExporter members

        public void WriteToFile(string fileName)
        {
            // The traversal fills the writer before it saves.
            Export();
            _exporter.WriteToFile(fileName);
        }

        public MemoryStream WriteToStream()
        {
            Export();
            return _exporter.WriteToStream();
        }

        #endregion
    }
}
