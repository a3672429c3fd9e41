/*
 * Walks a scene graph as a visitor and hands each primitive, with its materials and accumulated
 * transform, to an Export3DS object that builds and writes the file. Visit and VisitPrimitive push
 * and pop nodes on a TraversalContext, so its transform stack holds the product of the transforms
 * above the current primitive. WriteToFile and WriteToStream run the traversal first and then let
 * Export3DS write what it collected.
 */
using System.Collections.Generic;
using System.IO;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.ImportExport
{
  public class _3DSExporter : SceneVisitor, IExporter
  {
    private VisualNode _node;
    private IEnumerable<VisualNode> _nodes;
    private Export3DS _exporter;
    private TraversalContext _updateContext;
    public TraversalContext UpdateContext
    {
      get { return _updateContext; }
      private set { _updateContext = value; }
    }

    public _3DSExporter(VisualNode node, TextureCache textureCache)
    {
      _node = node;
      this.UpdateContext = new TraversalContext();
      _exporter = new Export3DS(textureCache);
    }

    public _3DSExporter(IEnumerable<VisualNode> nodes, TextureCache textureCache)
    {
      _nodes = nodes;
      this.UpdateContext = new TraversalContext();
      _exporter = new Export3DS(textureCache);
    }

    /// <summary>
    /// Entering before visiting the children and leaving after them keeps the context's stack
    /// matched to the current depth.
    /// </summary>
    public override void Visit(VisualNode node)
    {
      UpdateContext.EnterNode(node);
      this.VisitChildren(node);
      UpdateContext.LeaveNode();
    }

    public override void VisitPrimitive(VisualPrimitive primitive)
    {
      UpdateContext.EnterNode(primitive);
      VisualMaterial[] material = primitive.Appearance.GetMaterialValues(UpdateContext);
      // Materials are read with the context as it stands inside this primitive, and the transform
      // is the stack's current product, cast to Matrix4F.
      _exporter.ProcessVisualPrimitive(primitive, material, (Matrix4F)UpdateContext.TransformStack3D.CurrentProduct);
      UpdateContext.LeaveNode();
    }

    /// <summary>
    /// A single root node takes precedence over the node list; with neither set, nothing is
    /// visited.
    /// </summary>
    private void Export()
    {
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

    public void WriteToFile(string fileName)
    {
      this.Export();
      _exporter.WriteToFile(fileName);
    }

    public MemoryStream WriteToStream()
    {
      this.Export();
      return _exporter.WriteToStream();
    }
  }

  /// <summary>
  /// Triangle record written by ChunkMeshFaces; its four ushorts make 8 bytes, the size used for
  /// the face chunk's length.
  /// </summary>
  struct Face3ds
  {
    public ushort p1;
    public ushort p2;
    public ushort p3;
    public ushort flag;

    /// <summary>
    /// Each index keeps only its low 16 bits, and flag is always set to 0x6.
    /// </summary>
    public Face3ds(uint pIndex1, uint pIndex2, uint pIndex3)
    {
      p1 = (ushort)pIndex1;
      p2 = (ushort)pIndex2;
      p3 = (ushort)pIndex3;
      flag = 0x6;
    }
  }
}
