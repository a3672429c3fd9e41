namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// The shape a static construction is built from. Lower-case and older names (onePane,
    /// CanopyPyramidalSimple, TwoInclinedPanes, SloppedFrontPlane...) name the same shapes; the
    /// shapes from Rectangle on have no model here and give no statics geometry.
    /// </summary>
    public enum ShapeType
    {
        Window = 0,
        CompositeConstruction = 1,
        OnePane = 2,
        onePane = OnePane,
        CanopyPyramidalSimple = OnePane,
        TwoPanes = 3,
        twoPanes = TwoPanes,
        CanopyPyramidalDouble = TwoPanes,
        TwoInclinedPanes = TwoPanes,
        Facade = 4,
        facade = Facade,
        SloppedFacade = 5,
        sloppedFacade = SloppedFacade,
        SloppedFrontPlane = SloppedFacade,
        Veranda = 6,
        veranda = Veranda,
        Beam = 7,
        Rectangle = 8,
        Pentagon = 9,
        Hexagon = 10,
        Sandwitch = 11,
        BUILDING = 12,
        BUILDING_COMPOSITE = 13,
        UNIT = 14,
        PILLAR = 15,
        WALL = 16
    }
}
