/*
 * Provides the scene object for a wireframe vertex and keeps it out of edge detection. The nested
 * Factory builds the view by casting its element to WireframeVertex, which throws for any other
 * element type.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.CustomGeometry;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
  public class RenviRenWireframeVertexView : RenviRenWireframeModelView
  {
    private WireframeVertex _vertex => (WireframeVertex)ProjectElement;

    public RenviRenWireframeVertexView(WireframeVertex pVertex) : base(pVertex){}

    protected override VisualObjectX<MatrixTransform3D> CreateObject()
    {
      VertexObject vo = new VertexObject(_vertex);
      vo.ParticipatesInEdgeDetection = false;
      return vo;
    }

    public class Factory : IViewFactory
    {
      public ProjectElementView CreateView(ProjectElement element)
      {
        return new RenviRenWireframeVertexView((WireframeVertex)element);
      }
    }
  }

}
