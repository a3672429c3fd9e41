// Native-kernel stand-in (stubs/NativeKernel/014_ScenePlugins, not the project's code): the native enums that
// 014's C++ glue (src/Module1*.cs) switches on, with the members it names. They start at 1, so the zero that
// the stand-in's functions answer matches none of them.

/// <summary>The kind of a CAD object of the scene.</summary>
internal enum CAD_OBJECT_TYPE
{
    HGMT_LINE = 1,
    HGMT_LINEDIM,
    HGMT_HATCH,
    HGMT_GROUP,
    HGMT_GROUPDATA,
    HGMT_LEADER_GROUP
}

/// <summary>The kind of a group of the scene.</summary>
internal enum OBJECT_GROUP_TYPE
{
    DRAWING = 1
}

/// <summary>How a drawing of a group was made.</summary>
internal enum DRAWING_TYPES_INFORMATION
{
    DERIVED = 1,
    POLYLINE
}
