namespace Kernel.dotnet
{
    /// <summary>
    /// Ids of the error panel's texts in the ERR_PANEL translation context.
    /// </summary>
    public enum ERR_PANEL_ELEMENT
    {
        EP_CHECKBOX_ERR,
        EP_CHECKBOX_WAR,
        EP_CHECKBOX_MSG,
        EP_CBELEMENT_ALL
    }
}
