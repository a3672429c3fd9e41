/*
 * Int-backed building types: None is 0, then Window 1 through CurtainWall 4.
 */
namespace ConstructionExport.IFC
{
    public enum TempBuildingTypeEnum : int
    {
        None = 0,
        Window,
        Door,
        Conservatory,
        CurtainWall
    };
}
