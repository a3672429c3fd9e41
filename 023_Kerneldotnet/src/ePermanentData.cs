namespace Kernel.dotnet
{
    /// <summary>
    /// Kind of permanent data (the database objects selected by id).
    /// </summary>
    public enum ePermanentData
    {
        Analysis,
        DbIdChoice,
        HMICONFIG,
        REPORTFORM,
        ePermanentData_FormatForDefaultAssignmentPiecesCategory
    }
}
