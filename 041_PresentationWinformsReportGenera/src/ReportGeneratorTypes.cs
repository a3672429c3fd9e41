namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// How the report generator shows a report: as a template to edit, or generated.
    /// </summary>
    public enum eDisplayMode
    {
        Editor = 1,
        Viewer
    }

    /// <summary>
    /// What the translations dialog lists: the languages of the report (to pick one, to edit or to
    /// translate them), or the languages it does not have yet.
    /// </summary>
    public enum eTranslationDisplayMode
    {
        EDIT_EXISTING,
        VIEW_EXISTING,
        VIEW_NOT_EXISTING,
        Translate,
        Viewer
    }

    /// <summary>
    /// The file formats a generated report is exported to.
    /// </summary>
    public enum eExportType
    {
        PDF,
        RTF,
        TXTEXTCONTROL_INTERNAL,
        WORD,
        HtmlToPdf
    }

    public static class EventDelegates
    {
        /// <summary>
        /// An event about an object of the report: a parameter, a script name, a field.
        /// </summary>
        public delegate void ObjectEventHandler(object sender, object tag);
    }

    /// <summary>
    /// A row of the report's context menu (a mini toolbar): it updates to the place the menu
    /// opens at.
    /// </summary>
    public interface IMiniToolBarRow
    {
        bool IsVisible { get; set; }
        void UpdateMinitoolBar(TXTextControl.TextContextMenuEventArgs e, eDisplayMode currentView);
    }
}
