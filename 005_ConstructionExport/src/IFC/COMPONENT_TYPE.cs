/*
 * Internal enum with two component kinds, implicitly numbered 0 and 1.
 */
namespace ConstructionExport.IFC
{
    internal enum COMPONENT_TYPE
    {
        COMPONENT_TYPE_PANEL,
        COMPONENT_TYPE_PANEL_SPACER,
    }
}
