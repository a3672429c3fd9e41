using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager.GridObjects;

namespace RenviRen.Structure.GridManager
{
  /// <summary> 
  /// GridPolygonGroup for lineal, curved balustrading system.
  /// </summary> 
  public class RenviRenCurvedGpGroup : RenviRenGridPolygonGroup
  {
    #region ** fields and properties
    /// <summary> 
    /// Actual Angle-Changeable NetComponents are held by AngleChangeableNetComponentHandles. They are not registered at global
    /// WelnevanGridManager objects (VerticalNetNodes/HorizontalNetNodes).
    /// </summary> 
    private Orientation? mAngleChangeableNetComponentHandles;

    /// <summary>
    /// Null means no orientation has angle-changeable handles; CurvingData then treats it as
    /// Vertical.
    /// </summary>
    public Orientation? AngleChangeableNetComponentHandles
    {
      get{return mAngleChangeableNetComponentHandles;}
      internal set { mAngleChangeableNetComponentHandles = value; }
    }
    #endregion

    #region ** non-public methods

    private HashSet<AnglePicker> mAnglePickers = new HashSet<AnglePicker>();

    public RenviRenCurvedGpGroup(RenviRenCurvedGridObjectFactory gridObjectFactory)
      : base(gridObjectFactory)
    {
    }

    public RenviRenCurvedGpGroup(RenviRenViewFactory viewFactory)
      : this(new RenviRenCurvedGridObjectFactory(viewFactory))
    {
    }

    internal void AddAnglePicker(AnglePicker anglePicker)
    {
      mAnglePickers.Add(anglePicker);
    }

    internal void RemoveAnglePicker(AnglePicker anglePicker)
    {
      mAnglePickers.Remove(anglePicker);
    }

    #endregion

    private HashSet<NCHMenu> mNCHMenus = new HashSet<NCHMenu>();

    /// <summary>
    /// Every handle must be a RenviRenCurvedNetComponentHandle, or the cast in the foreach throws.
    /// True for an empty set.
    /// </summary>
    public bool AllAngles180For(Orientation pOrientation)
    {
      var ncHandles = pOrientation == Orientation.Horizontal ? HoriziontalNCHandles : VerticalNCHandles;
      foreach (RenviRenCurvedNetComponentHandle ncHandle in ncHandles)
      {
        if (!ApproximateComparer.Default.Equals(ncHandle.Angle, System.Math.PI))
          return false;
      }
      return true;
    }

    protected override IEnumerable<GridObject> GetUserObjects(bool activeGridPolygonsOnly)
    {
      // The user objects are the angle pickers of all handles, and the activeGridPolygonsOnly flag
      // is ignored.
      return AllNCHandles.Select(nch => ((RenviRenCurvedNetComponentHandle)nch).AnglePicker);
    }
  }
}
