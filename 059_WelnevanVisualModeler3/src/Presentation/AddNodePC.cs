/*
 * Records what a scene-graph traversal knows when it reaches a node, so that a renderer can add
 * that node later. The base command stores the node's id, the context's current properties and its
 * layer flags. The 2D and 3D subclasses also store the world transform accumulated on the matching
 * transform stack. Each class overrides Execute to call acceptor.Accept(this), so the Accept
 * overload is bound by that class's own static type.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.Utils;


namespace Welnevan.VisualModeler3.Presentation
{
  [Serializable]
  public class AddNodePC : PresentationCommand
  {
    public Flags64 NodeLayers { get; }
    public int NodeId { get; }
    public VisualNodeProperties NodeProperties { get; }

    public AddNodePC(TraversalContext context, VisualNode node)
    {
      NodeId = node.Id;
      NodeProperties = context.CurrentProperties;
      NodeLayers = context.CurrentLayer;
    }

    public override void Execute(IPresentationCommandAcceptor acceptor)
    {
      acceptor.Accept(this);
    }
  }

  [Serializable]
  public class Add2DNodePC : AddNodePC
  {
    public Matrix3F WorldTransform;
    public Vect3F? SpatialPosition { get; }

    public Add2DNodePC(TraversalContext context, VisualNode node, Vect3F? spatialPosition) : base(context, node)
    {
      // CurrentProduct is the product of the transforms on the 2D stack at this point in the
      // traversal. It is cast to the 3x3 matrix type.
      WorldTransform = (Matrix3F)context.TransformStack2D.CurrentProduct;
      SpatialPosition = spatialPosition;
    }

    public override void Execute(IPresentationCommandAcceptor acceptor)
    {
      // The body is the same as the base body, but here `this` has the static type Add2DNodePC.
      // Any Accept overload for that type is therefore picked instead of the AddNodePC one.
      acceptor.Accept(this);
    }
  }

  [Serializable]
  public class Add3DNodePC : AddNodePC
  {
    public Matrix4F WorldTransform;

    public Add3DNodePC(TraversalContext context, VisualNode node) : base(context, node)
    {
      WorldTransform = (Matrix4F)context.TransformStack3D.CurrentProduct;
    }

    public override void Execute(IPresentationCommandAcceptor acceptor)
    {
      acceptor.Accept(this);
    }
  }
}
