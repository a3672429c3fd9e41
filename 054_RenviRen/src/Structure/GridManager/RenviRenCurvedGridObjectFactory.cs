/*
 * Builds the curved variant's grid objects: RenviRenCurvedNetComponentHandle instances for a
 * group, and angle pickers bound to one such handle.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager.GridObjects;

namespace RenviRen.Structure.GridManager
{
  public class RenviRenCurvedGridObjectFactory : RenviRenGridObjectFactory
  {
    #region ** non-public methods

    public RenviRenCurvedGridObjectFactory(RenviRenViewFactory viewFactory = null)
      : base(viewFactory, false, false)
    {
    }

    public AnglePicker CreateAnglePicker(RenviRenCurvedNetComponentHandle pOwnerHandle)
    {
      // The as-cast gives null instead of throwing if PostConstruct returns something other than
      // an AnglePicker.
      return new AnglePicker(pOwnerHandle).PostConstruct() as AnglePicker;
    }

    protected override NetComponentHandle ImpCreateNetComponentHandle(GridPolygonGroup pGpGroup, Orientation pOrientation, double pPosition)
    {
      // Without a view configurator, the handle gets null graphic parameters.
      return new RenviRenCurvedNetComponentHandle(pGpGroup, pOrientation, pPosition, ViewConfigurator != null ? ViewConfigurator.GraphicNCHandleParameters : null);
    }
    #endregion
  }
}
