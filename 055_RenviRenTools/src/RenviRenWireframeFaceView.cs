/*
 * Provides the scene object for a wireframe face and keeps it out of edge detection. The normal
 * marker is shown only while a debugger is attached. The nested Factory casts its element to
 * WireframeFace, which throws for any other element type.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.CustomGeometry;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
  public class RenviRenWireframeFaceView : RenviRenWireframeModelView
  {
    private WireframeFace _face => (WireframeFace)ProjectElement;

    public RenviRenWireframeFaceView(WireframeFace pFace) : base(pFace)
    { }

    protected override VisualObjectX<MatrixTransform3D> CreateObject()
    {
      FaceObject vo = new FaceObject(_face, System.Diagnostics.Debugger.IsAttached);
      vo.ParticipatesInEdgeDetection = false;
      return vo;
    }

    public class Factory : IViewFactory
    {
      public ProjectElementView CreateView(ProjectElement element)
      {
        return new RenviRenWireframeFaceView((WireframeFace)element);
      }
    }

  }

}
