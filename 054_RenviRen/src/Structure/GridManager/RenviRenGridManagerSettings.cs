using Welnevan.GridManager;

namespace RenviRen.Structure.GridManager
{

  /// <summary> 
  /// Parameter collection that are to be used by RenviRenGridManager
  /// </summary> 
  public class RenviRenGridManagerSettings
  {
    public static RenviRenGridManagerSettings DefaultSettings
    {
      // Each read gives a new instance, so changing it does not affect other callers.
      get { return new RenviRenGridManagerSettings(); }
    }

    public static RenviRenGridManagerSettings BalustradingSettings
    {
      get
      {
        // A new instance on each read: wider handle spacing and no extension entities.
        return new RenviRenGridManagerSettings()
        {
            NCHandleDistance = 500,
            EnabledExtensionEntities = GMEntities.None
        };
      }
    }

    /// <summary> 
    /// If set to 'true', lines that cause contour edge flipping evoke split operations in
    /// GridPolygons that contain the very same line. The obsolete GridPolygon is discarded.
    /// </summary> 
    public static bool TrackContourEdgeFlipping = true;

    public GMEntities EnabledExtensionEntities = GMEntities.RenviRenExtensions;


    /// <summary> 
    /// Absolute tolerance with which double values are compared.
    /// </summary> 
    public double GridTolerance = 1e-3;

    /// <summary> 
    /// Default distance between 2 NetComponentHandles.
    /// </summary> 
    public double NCHandleDistance = 180;

    /// <summary> 
    /// Arcs that exceed 
    /// <see cref="CoveringPlaneArcSubdiDivisionLength"/> 
    /// are divided into pieces of lengths inferior and close to 
    /// <see cref="CoveringPlaneArcSubdiDivisionLength"/> 
    /// when transformed onto a child CoveringPlane.  
    /// </summary> 
    public double CoveringPlaneArcSubdiDivisionLength = 250;

    /// <summary> 
    /// Arcsegment-length of flying bar arcs.
    /// </summary> 
    public double SashArcSubdivisionLength = 100;

  }

}
