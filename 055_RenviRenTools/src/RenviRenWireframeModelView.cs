/*
 * Common base for the RenviRen wireframe views. It reports RenviRenViewTypes.Wireframe through the
 * obsolete TypeULImpl and null through Type.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.CustomGeometry;

namespace RenviRen.Tools
{
  public abstract class RenviRenWireframeModelView : ManagedWireframeModelView
  {
    [System.Obsolete("Use ViewType64 instead!")]
    public override System.Enum Type { get { return null; } }

    [System.Obsolete("Use ViewType64 instead!")]
    protected override ulong TypeULImpl { get { return RenviRenViewTypes.Wireframe; } }

    protected RenviRenWireframeModelView(ProjectElement pElement) : base(pElement) { }
  }
}
