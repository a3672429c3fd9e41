/*
 * Base for a documentation phase panel that shows one page at a time from an ordered list of
 * sub-pages and exports them all to PDF. Index 0 is the document page made by the subclass; after
 * it comes one page per project view marked for documentation. Entering the phase rebuilds that
 * list, attaches callbacks to the project view collection and loads page 0. Leaving it stores the
 * user elements of each page, unloads the current page, disposes PDF images and detaches the
 * callbacks. The selection, text and dimension tools send their commands to CommandStack, and
 * their text size changes are passed to the settings control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using RenviRen.Common.Controls;
using RenviRen.Common.DrawingTools;
using RenviRen.Common.Documentation;
using RenviRen.Common.Documentation.PdfExport;
using RenviRen.Common.PhotoMatch;
using RenviRen.Common.ProjectViews;
using VisualDrawing;
using VisualDrawing.Elements;
using GdiDrawingControl;
using SelectionTool = RenviRen.Common.DrawingTools.SelectionTool;

namespace RenviRen.Common.Panels
{
    public abstract class RenviRenDocumentationPanel : RenviRenPhasePanel, IDocumentationPanel
    {
        #region Fields
        /// <summary>
        /// Index 0 is the first document page; every later entry is a project view page found by
        /// Id. Only the page at CurrentPageIndex is normally loaded.
        /// </summary>
        protected List<DocumentSubPage> _subPages = new List<DocumentSubPage>();
        protected DocumentSettingsControl _settingsControl;

        protected SelectionTool _selectionTool;
        protected TextTool _textTool;
        protected DimensionTool _dimensionTool;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// This constructor creates no tools and no settings control, so members that use them need
        /// the other constructor.
        /// </summary>
        protected RenviRenDocumentationPanel()
        {

        }

        protected RenviRenDocumentationPanel(ContentApplication contentApp)
            : base(contentApp)
        {
            ShowVScrollBar = false;

            // The tools come before the settings control, but their text size lambdas only read
            // _settingsControl when they run, so this order is fine.
            CreateDrawingTools();
            CreateDocumentSettingsControl();

            // This must follow CreateDocumentSettingsControl, because the override calls
            // _settingsControl.LocalizeControls.
            LocalizeControls();
        }
        #endregion Constructors


        #region Assembly Bindings
        /// <summary>
        /// Index into _subPages of the page on screen. Page navigation keeps it between 0 and
        /// Count-1, and ProjectView_Deleted moves it down when an earlier page is removed.
        /// </summary>
        public int CurrentPageIndex { get; protected set; }

        protected abstract string TemplateFile { get; }

        protected abstract Localization Localization { get; }

        protected abstract DocumentData DocumentData { get; }

        protected abstract PaperSize ActualPaperSize { get; }

        protected abstract ProjectViewCollection ProjectViewCollection { get; }

        protected abstract DocumentationContext Context { get; }

        protected abstract DocumentSubPage CreateFirstDocumentSubPage();
        #endregion Assembly Bindings

        #region Event
        /// <summary>
        /// Raised with true when the selection tool reports an empty selection.
        /// </summary>
        public event Action<bool> SelectionChanged;
        #endregion Event

        #region Event Process
        private void CreateDrawingTools()
        {
            // Each tool gets Execute, so its commands end up on CommandStack. The dimension tool
            // has no text size handler.
            _selectionTool = new SelectionTool(Execute)
            {
                DeleteEnabled = true
            };
            _selectionTool.SelectionChanged += SelectionTool_OnSelectionChanged;
            _selectionTool.TextSizeChanged += e =>
            {
                _settingsControl.UpdateTextSize(e);
            };

            _textTool = new TextTool(Execute);
            _textTool.TextSizeChanged += e =>
            {
                _settingsControl.UpdateTextSize(e);
            };
            _dimensionTool = new DimensionTool(Execute);
        }

        private void CreateDocumentSettingsControl()
        {
            _settingsControl = DocumentSettingsControl.CreateWithoutSurfaceArea(this, Localization, _contentApp);
            bgPanel.Controls.Add(_settingsControl);
        }

        private void Execute(Command action)
        {
            CommandStack.Execute(action);
        }

        private void SelectionTool_OnSelectionChanged(bool isSelectionEmpty)
        {
            OnSelectionChanged(isSelectionEmpty);
        }

        protected virtual void OnSelectionChanged(bool isSelectionEmpty)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot cause a null call.
            var handler = SelectionChanged;
            if (handler != null)
            {
                handler(isSelectionEmpty);
            }
        }
        #endregion Event Process

        #region Controller-Functions
        protected override void LocalizeControls()
        {
            base.LocalizeControls();
            _settingsControl.LocalizeControls();
        }

        /// <summary>
        /// An index at or beyond Count is ignored. Loading limits the selection tool to the page's
        /// selectable layers. With notifyUI, the scale box is refreshed and the dimension button is
        /// enabled only for page 0.
        /// </summary>
        protected void LoadSubPage(int i, bool notifyUI = true)
        {
            if (_subPages.Count <= i)
            {
                return;
            }
            _subPages[i].Load(_contentApp.GraphicsControl, _settingsControl.IsSurfaceAreaVisible);
            _selectionTool.ActiveLayers = _subPages[i].SelectableLayers.ToList();
            if (!notifyUI)
            {
                return;
            }
            _settingsControl.SetScaleTbValue();
            _settingsControl.EnableDimensionButton(i == 0);
        }

        protected void UnloadSubPage(int i, bool notifyUI = true)
        {
            if (_subPages.Count <= i)
            {
                return;
            }
            // Settings buttons are reset only when page 0 is unloaded with notifyUI.
            _subPages[i].Unload();
            if (notifyUI && i == 0)
            {
                _settingsControl.ResetButtons();
            }
        }
        #endregion Controller-Functions

        #region Behavior
        protected override void OnPhaseEntered(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseEntered(pTransitionContext);
            // Entry switches to the drawing before pages are built. Leaving unloads pages before
            // switching back to the model, in the mirror order.
            SwitchToDrawing();
            OnPanelEntered();
        }

        protected override void OnPhaseLeft(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseLeft(pTransitionContext);
            OnPanelLeft();
            SwitchToModel();
        }

        protected virtual void SwitchToDrawing()
        {

        }

        protected virtual void SwitchToModel()
        {

        }

        protected virtual void OnPanelEntered()
        {
            // Pages are rebuilt on each entry, so nothing stays from an earlier visit except what
            // the pages stored in DocumentData.
            _subPages.Clear();
            _subPages.Insert(0, CreateFirstDocumentSubPage());
            CreateAndAddPhotoSubPages();
            AttachEventHandlerToProjectViews();
            LoadFirstDocumentPage();
            SetSelectionTool();
        }

        protected virtual void OnPanelLeft()
        {
            // User elements are stored for every page, but only the current page is unloaded,
            // since only that one is loaded.
            _subPages.ForEach(e => e.StorePdfUserElements());
            UnloadSubPage(CurrentPageIndex);
            DocumentData.ResetScale();
            foreach (DocumentSubPage d in _subPages)
            {
                d.ClearPdfImagesAndDispose();
            }
            DetachEventHandlerFromProjectViews();
        }

        private void AttachEventHandlerToProjectViews()
        {
            foreach (ProjectView projectView in ProjectViewCollection.BindingList)
            {
                // Assignment replaces any handler already on each view and on the collection;
                // DetachEventHandlerFromProjectViews removes them with -=.
                projectView.IncludeInDocumentationChanged = ProjectView_IncludeInDocumentationChanged;
            }
            ProjectViewCollection.ProjectViewAdded = ProjectView_Added;
            ProjectViewCollection.ProjectViewDeleted = ProjectView_Deleted;
        }

        private void DetachEventHandlerFromProjectViews()
        {
            foreach (ProjectView projectView in ProjectViewCollection.BindingList)
            {
                projectView.IncludeInDocumentationChanged -= ProjectView_IncludeInDocumentationChanged;
            }
            ProjectViewCollection.ProjectViewAdded -= ProjectView_Added;
            ProjectViewCollection.ProjectViewDeleted -= ProjectView_Deleted;
        }

        private void ProjectView_Added(ProjectView projectView)
        {
            CreateAndAddPhotoSubPages();
            // The new view gets the callback, so later changes to its inclusion flag reach this
            // panel.
            projectView.IncludeInDocumentationChanged = ProjectView_IncludeInDocumentationChanged;
            _settingsControl.Init(DocumentData);
        }

        private void ProjectView_Deleted(ProjectView projectView)
        {
            // For example, with pages [doc, A, B, C] and C shown at index 3, deleting A (index 1)
            // lowers the index to 2, which is still C after removal. If the deleted page is the
            // one shown, the previous page is loaded before removal.
            int index = _subPages.FindIndex(e => e.Id == projectView.Id);
            if (index == -1)
            {
                return;
            }
            if (CurrentPageIndex == index)
            {
                LoadPreviousPage();
            }
            else if (CurrentPageIndex > index)
            {
                --CurrentPageIndex;
            }
            _subPages.RemoveAt(index);
            _settingsControl.Init(DocumentData);
        }

        private void ProjectView_IncludeInDocumentationChanged(ProjectView projectView)
        {
            if (projectView.IncludeInDocumentation)
            {
                CreateAndAddPhotoSubPages();
                _settingsControl.Init(DocumentData);
            }
            else
            {
                // The page's user elements are stored before ProjectView_Deleted removes it,
                // because that method drops the page without storing them.
                int index = _subPages.FindIndex(e => e.Id == projectView.Id);
                if (index != -1)
                {
                    _subPages[index].StorePdfUserElements();
                }
                ProjectView_Deleted(projectView);
            }
        }

        /// <summary>
        /// Pages with index 1 through Count-1 are dropped; only the first page stays. Views
        /// that already have a page are then skipped by Id, and missing ones are appended at the
        /// end.
        /// </summary>
        private void CreateAndAddPhotoSubPages()
        {
            if (_subPages.Count > 1)
            {
                _subPages.RemoveRange(1, _subPages.Count - 1);
            }
            foreach (ProjectView projectView in ProjectViewCollection.Views.Where(e => e.IncludeInDocumentation))
            {
                if (_subPages.FirstOrDefault(e => e.Id == projectView.Id) == null)
                {
                    _subPages.Add(CreateProjectViewSubPage(projectView));
                }
            }
        }

        /// <summary>
        /// A PhotoView gets a PhotoViewSubPage and any other view gets a ProjectViewSubPage. Both
        /// use the same arguments, including the shared text tool.
        /// </summary>
        protected virtual DocumentSubPage CreateProjectViewSubPage(ProjectView projectView)
        {
            DocumentSubPage projectViewSubPage;
            PhotoView photoView = projectView as PhotoView;
            if (photoView != null)
            {
                projectViewSubPage = new PhotoViewSubPage(photoView.Id, photoView, _textTool, _contentApp.Drawing,
                    _contentApp.GdiControl, DocumentData, _contentApp, Localization, Context);
            }
            else
            {
                projectViewSubPage = new ProjectViewSubPage(projectView.Id, projectView, _textTool, _contentApp.Drawing,
                    _contentApp.GdiControl, DocumentData, _contentApp, Localization, Context);
            }
            return projectViewSubPage;
        }

        private void LoadFirstDocumentPage()
        {
            // The index is reset and the settings control is initialised before page 0 is loaded
            // with UI notification.
            CurrentPageIndex = 0;
            _settingsControl.Init(DocumentData);
            LoadSubPage(CurrentPageIndex);
        }
        #endregion Behavior

        protected GdiUserControl GdiControl { get { return _contentApp.GdiControl; } }

        /// <summary>
        /// The tools are checked in a fixed order, so if several report being attached, the
        /// selection tool wins. The result is null when none is attached. Export uses it to restore
        /// the tool.
        /// </summary>
        private VisualDrawingTool AttachedTool
        {
            get
            {
                if (_selectionTool.IsAttached)
                {
                    return _selectionTool; ;
                }
                else if (_textTool.IsAttached)
                {
                    return _textTool;
                }
                else if (_dimensionTool.IsAttached)
                {
                    return _dimensionTool;
                }
                return null;
            }
        }
        #region I Documentation Panel Implementation
        public int ActualPageIndex
        {
            get { return CurrentPageIndex; }
        }

        public int PageCount { get { return _subPages.Count; } }

        public void Delete()
        {
            // Delete works only while the selection tool is active.
            if (!_selectionTool.IsAttached)
            {
                return;
            }
            // Selected text elements are deselected for a moment, so the simulated Delete key
            // removes only the other selected elements, and then they are selected again. For
            // example, with a line and a text selected, the line is deleted and the text stays
            // selected.
            Guid[] selectedTextElements =
                _contentApp.Drawing.SelectedElementsList.Where(e => e is VisualText)
                    .Select(e => e.Id)
                    .ToArray();
            foreach (var guid in selectedTextElements)
            {
                _contentApp.Drawing.SelectElement(guid, false);
            }
            _selectionTool.OnKeyDown(new KeyEventArgs(Keys.Delete));
            foreach (var guid in selectedTextElements)
            {
                _contentApp.Drawing.SelectElement(guid, true);
            }
            GdiControl.Invalidate();
        }

        public void Export(string filename)
        {
            int actualPageIndex = CurrentPageIndex;
            var lastAttachedTool = AttachedTool;
            UnloadSubPage(actualPageIndex, false);


            // The header scale is worked out once from page 0 and used for every page. For
            // example, Scale 100 with a default scale of 50 gives 2, and with HeaderScale 1 the
            // header factor is 2 × 1 × 0.8 = 1.6.
            double defaultViewScale = DocumentData.Scale / (DocumentData.PaperSize.GetDefaultScale(_subPages[0].ContentBox.Width));
            double headerScaleFactor = defaultViewScale * DocumentData.PaperSize.HeaderScale * 0.8;
            // Each page is loaded without UI updates, rendered into the PDF page with its Id
            // inside its frame box and exportable layers, and unloaded again, so only one page is
            // loaded at a time.
            for (int i = 0; i < _subPages.Count; i++)
            {
                DocumentSubPage subPage = _subPages[i];
                subPage.RemoveHeaderPdfImages();
                LoadSubPage(i, false);
                AABB2 frameBB = _subPages[i].FrameBox;
                DocumentData.GetPdfPage(subPage.Id).RenderDrawing(_contentApp.Drawing, frameBB, GdiControl.Device, subPage.ExportableLayers, headerScaleFactor);

                UnloadSubPage(i, false);
            }
            // Any exception from writing the PDF or from opening it with its associated program
            // shows a localized error with the filename; nothing is rethrown.
            try
            {
                DocumentData.ExportPdf(filename, TemplateFile);
                System.Diagnostics.Process.Start(filename);
            }
            catch
            {
                MessageBox.Show(Localization["DocumentationAccessFile"] + filename, Localization["DocumentationError"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The header images of the last page are removed, the page shown before export is
            // loaded again without UI updates, and the earlier tool is restored if there was one.
            _subPages[_subPages.Count-1].RemoveHeaderPdfImages();
            LoadSubPage(actualPageIndex, false);
            if (lastAttachedTool!=null){
                GdiControl.SetOneTool(lastAttachedTool);
            }
            return;
        }

        public void LoadNextPage()
        {
            // On the last page this does nothing; otherwise the current page is unloaded before
            // the next one is loaded.
            if (CurrentPageIndex == _subPages.Count - 1)
            {
                return;
            }
            UnloadSubPage(CurrentPageIndex);
            LoadSubPage(++CurrentPageIndex);
            GdiControl.Invalidate();
        }

        public void LoadPreviousPage()
        {
            // On page 0 this does nothing.
            if (CurrentPageIndex == 0)
            {
                return;
            }
            UnloadSubPage(CurrentPageIndex);
            LoadSubPage(--CurrentPageIndex);
            GdiControl.Invalidate();
        }

        public void ReloadHeader()
        {
            ReloadHeader(false);
        }

        public void ReloadHeaderAndResetScale()
        {
            ReloadHeader(true);
        }

        private void ReloadHeader(bool resetScale)
        {

            // An empty page list leaves the header untouched.
            if (_subPages.Count == 0)
            {
                return;
            }
            DocumentSubPage currentSubPage = _subPages[CurrentPageIndex];
            DocumentSubPage firstSubPage = _subPages[0];
            // The new frame comes from the current page's content box, the Gdi control width and
            // the page's frame padding.
            AABB2 newFrameBb = ActualPaperSize.GetDefaultFrameBB(currentSubPage.ContentBox, GdiControl.Width,
                currentSubPage.FramePadding, 110d, DocumentData);
            ActualPaperSize.GetNearestScale(newFrameBb.Width);
            // With resetScale, DocumentData.Scale is recalculated from page 0's frame width and
            // snapped to the nearest paper scale, whatever page is shown.
            if (resetScale)
            {
                AABB2 newFrameBb2 = ActualPaperSize.GetDefaultFrameBB(firstSubPage.ContentBox, GdiControl.Width,
                firstSubPage.FramePadding, 110d, DocumentData);
                DocumentData.Scale = ActualPaperSize.GetNearestScale(newFrameBb2.Width);
            }
            // Only page 0 has its frame rescaled to the document scale; the other pages keep the
            // default frame.
            if (CurrentPageIndex == 0)
            {
                ActualPaperSize.RescaleFrameBB(ref newFrameBb, DocumentData.Scale);
            }
            currentSubPage.RecreateHeaderAndUserElements(newFrameBb, _settingsControl.IsSurfaceAreaVisible);
            GdiControl.FitInWindow();
            GdiControl.Invalidate();
        }

        public void SetSelectionTool()
        {
            GdiControl.SetOneTool(_selectionTool);
        }

        public void SetTextTool()
        {
            GdiControl.SetOneTool(_textTool);
        }

        public void SetDimensionTool()
        {
            // The dimension tool is only available on page 0, to match EnableDimensionButton(i ==
            // 0) in LoadSubPage.
            if (CurrentPageIndex == 0)
            {
                GdiControl.SetOneTool(_dimensionTool);
            }
        }

        public void UpdateDrawingToolTextSize(double textSize)
        {
            // The new size goes to the selected elements only while the selection tool is active.
            // The text and dimension tools always take it for the next elements they create.
            if (_selectionTool.IsAttached)
            {
                _selectionTool.UpdateTextSizeForSelectedElements(textSize);
            }
            _textTool.TextSize = textSize;
            _dimensionTool.TextSize = textSize;
        }

        #endregion I Documentation Panel Implementation
    }
}
