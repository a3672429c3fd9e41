/*
 * Connects the documentation phase to the application: each override hands the base panel
 * something the application owns. The template is Documentation.xslt under the content root. The
 * paper size is read from the current document data on every access. The first sub-page is a
 * drawing page built from the application's drawing and GDI control, the inherited dimension and
 * text tools, and the panel's context. Both switch methods cast the application's content to
 * Common.ContentContainer and throw InvalidCastException if it is another type.
 */
using System;
using System.IO;
using RenviRen.Common;
using RenviRen.Common.Documentation;
using RenviRen.Common.Documentation.PdfExport;
using RenviRen.Common.Panels;
using RenviRen.Common.ProjectViews;

namespace RenviRen.App
{
    /// <summary>
    /// The documentation phase: the technical drawing of the structure as the first page, one page
    /// per stored view, exported to PDF through Content/Documentation.xslt.
    /// </summary>
    public class DocumentationPanel : RenviRenDocumentationPanel
    {
        private readonly RenviRenApplication _application;
        private readonly StructureDocumentationContext _context;

        public DocumentationPanel(RenviRenApplication application)
            : base(application)
        {
            _application = application;
            // A single context is created with the panel and shared by Context and the first
            // sub-page, so both see the same state.
            _context = new StructureDocumentationContext(application);
        }

        protected override string TemplateFile
        {
            get { return Path.Combine(_application.ContentRootFolder, "Documentation.xslt"); }
        }

        protected override Localization Localization { get { return FrameworkLocalization.Instance; } }

        protected override DocumentData DocumentData { get { return _application.DocumentData; } }

        protected override PaperSize ActualPaperSize { get { return DocumentData.PaperSize; } }

        protected override ProjectViewCollection ProjectViewCollection { get { return _application.ProjectViews; } }

        protected override DocumentationContext Context { get { return _context; } }

        protected override DocumentSubPage CreateFirstDocumentSubPage()
        {
            return new DrawingSubPage(DocumentData.DrawingPageId, _dimensionTool, _textTool, _application.Drawing,
                _application.GdiControl, _application, DocumentData, Localization, _context);
        }

        protected override void SwitchToDrawing()
        {
            ((Common.ContentContainer)_application.Content).SwitchToContentPanel(_application.GdiControl);
        }

        protected override void SwitchToModel()
        {
            ((Common.ContentContainer)_application.Content).SwitchToModel();
        }
    }
}
