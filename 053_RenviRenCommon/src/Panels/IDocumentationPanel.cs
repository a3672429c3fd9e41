/*
 * Contract for a paged documentation panel: page index and count, page stepping, drawing tool
 * selection, header reload, export and selection events.
 */
using System;
using System.Windows.Forms;

namespace RenviRen.Common.Panels {
    public interface IDocumentationPanel {
        event Action<bool> SelectionChanged;
        int ActualPageIndex { get; }

        int PageCount { get; }

        void Delete();
        void Export(string filename);
        void LoadNextPage();
        void LoadPreviousPage();
        void ReloadHeader();
        void ReloadHeaderAndResetScale();
        void SetSelectionTool();
        void SetDimensionTool();
        void SetTextTool();
        void UpdateDrawingToolTextSize(double size);
    }
}
