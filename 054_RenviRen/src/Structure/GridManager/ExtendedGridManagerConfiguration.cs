using Welnevan.GridManager;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.ViewManagement;
using VisualDrawing;
using VisualDrawing.Graphics;

namespace RenviRen.Structure.GridManager
{
  /// <summary> 
  /// GridManager configuration object that also contains resources such as resource prototypes and references
  /// to the current visual drawing and visual drawing device.
  /// </summary> 
  public class ExtendedGridManagerConfiguration
  {
    #region ** fields and properties
    
    /// <summary>
    /// All get-only values are set once in the constructor. The current drawing and device are
    /// settable and are read when CreateViewManager runs.
    /// </summary>
    public ViewConfiguration ViewConfiguration { get; }
    public ResourceWatcher ResourceWatcher { get; }
    public double GridPolygonDistance { get; }
    public ResourcePrototypeCollection ResourcePrototypes { get; }
    public VisualDrawingDatabase CurrentDrawing { get; set; }
    public VisualDrawingDevice CurrentDevice { get; set; }
    public bool ShowDebugNetNodeViews { get; set; }
    #endregion
    #region ** non-public methods

    /// <summary> 
    /// Creates an instance of ExtendedGridManagerConfiguration.
    /// </summary> 
    /// <param name="viewConfiguration">contains references to instances of configurator graphic managers that can be used so as to define how the
    /// configurator's grid env shall be visualized.</param> 
    /// <param name="resourceWatcher">points to the instance of ResourceWatcher that manages the availability of resource prototypes.</param> 
    /// <param name="coveringPlaneDistance">distance measured in mm between the reference plane (e.g. the particular element) and the visualized configurator planes.</param> 
    /// <param name="showDebugNetNodeViews">if set to true, NetNodes are visualized with small red dots.</param> 
    public ExtendedGridManagerConfiguration(ViewConfiguration viewConfiguration, ResourceWatcher resourceWatcher,
      double coveringPlaneDistance, bool showDebugNetNodeViews = false)
    {
      ViewConfiguration = viewConfiguration;
      ResourceWatcher = resourceWatcher;
      // Copies the prototype collection reference at construction; throws if resourceWatcher is
      // null.
      ResourcePrototypes = resourceWatcher.ResourcePrototypes;
      // The constructor parameter is called coveringPlaneDistance but is stored under this name.
      GridPolygonDistance = coveringPlaneDistance;

      ShowDebugNetNodeViews = showDebugNetNodeViews;
    }
    #endregion
    #region ** public methods

    /// <summary> 
    /// Creates a new ViewManager instance and registers the gridmanager's views.
    /// </summary> 
    /// <param name="gpGroup">GridPolygonGroup that is managed by the view manager.</param> 
    /// <returns>a fully instanciated view manager.</returns> 
    public ViewManager CreateViewManager(GridPolygonGroup gpGroup)
    {
      // Takes CurrentDrawing and CurrentDevice as they are at call time, so set them before
      // calling.
      var vm = new ViewManager(gpGroup, CurrentDrawing, CurrentDevice, ViewConfiguration);
      // Every registration must happen before EndViewRegistration; overrides of RegisterViews run
      // inside this window.
      RegisterViews(vm);
      vm.EndViewRegistration();
      return vm;
    }

    /// <summary> 
    /// Registers a set of views. Please override this method for creating your own views.
    /// </summary> 
    /// <param name="viewManager">View manager that manages the graphical charm.</param> 
    protected virtual void RegisterViews(ViewManager viewManager)
    {
      viewManager.RegisterViews(GMViewTypes.All);
    }

    #endregion
  }
}
