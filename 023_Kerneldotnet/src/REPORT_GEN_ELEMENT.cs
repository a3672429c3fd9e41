namespace Kernel.dotnet
{
    /// <summary>
    /// Ids of the texts of the report generator's dialogs in the REPORT_GEN translation context.
    /// </summary>
    public enum REPORT_GEN_ELEMENT
    {
        SELECT_ID_FORM_OK_BUTTON = 111,
        SELECT_ID_FORM_CANCEL_BUTTON = 112,
        SELECT_ID_FORM_TITLE = 113,
        ERRORS_FORM_TITLE = 114
    }
}
