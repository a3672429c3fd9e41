// Revit API stand-in (stubs/RevitAPI): the enumerations the add-ins name, with the members they use.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        /// <summary>
        /// Numbered from zero here, while Revit gives these members its own values, mostly
        /// negative.
        /// </summary>
        OST_Columns, OST_Doors, OST_GenericModel, OST_Mass, OST_MechanicalEquipment, OST_StructuralColumns,
        OST_StructuralFraming, OST_Windows,
    }

    public enum BuiltInParameter
    {
        COLUMN_BASE_OFFSET, COLUMN_TOP_LEVEL_PARAM, COLUMN_TOP_OFFSET, FAMILY_LEVEL_PARAM, FAMILY_ROOM_OFFSET_PARAM,
        FAMILY_ROTATION, MATERIAL_ID_PARAM, SCHEDULE_BASE_LEVEL_OFFSET_PARAM, SCHEDULE_BASE_LEVEL_PARAM,
    }

    public enum BuiltInParameterGroup { PG_ADSK_MODEL_PROPERTIES, PG_CONSTRUCTION, PG_MATERIALS }

    public enum ParameterType { Invalid, Integer, Length, Material, Number, Text, YesNo }

    public enum ViewType { Elevation, FloorPlan, ThreeD }

    public enum FamilyElementVisibilityType { Model }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Column, UnknownFraming }
}
