/*
 * Keeps the list of pages in display order and mirrors changes into the view. New pages, pasted
 * pages, and zoom, snap and render mode calls go to the view, while deleting, activating and
 * reordering change only the list and the presenter's state. Page copy and paste go through
 * HN_ClipboardDrawingInformation, which carries the page names and one data entry per name. The
 * snap and coordinate flags are held here and returned by the getters. The two picker controllers
 * are created with the presenter and live as long as it does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HClipboard;
using HDialogsDataModels;
using Kernel.dotnet;

namespace HDrawingGeneratorContainer
{
    /// <summary>
    /// Presenter of the drawing generator: keeps its pages, the active one and the tool states,
    /// copies and pastes pages, and drives the view. What is drawn on a page (its objects, the
    /// selection, insertion, transformations, export and print) belongs to the native drawing
    /// module, which is not part of these files: those members leave the page as it is, and the
    /// selection is always empty.
    /// </summary>
    public class HN_DrawingGeneratorPresenter : IHN_DrawingGeneratorPresenter
    {
        private readonly IHN_DrawingGeneratorView _view;
        private readonly List<HN_DrawingGeneratorScene> _scenes = new List<HN_DrawingGeneratorScene>();
        private readonly HN_DrawingPickerController _drawingPickerController = new HN_DrawingPickerController();
        private readonly HN_DrawingPickerController _additionalPickerController = new HN_DrawingPickerController();
        private HN_DrawingGeneratorScene _activeScene;
        private bool _snapMode;
        private bool _coordSystem;
        /// <summary>
        /// Both snap display flags start true.
        /// </summary>
        private bool _showSnapLines = true;
        private bool _showSnapPoints = true;

        public HN_DrawingGeneratorPresenter(IHN_DrawingGeneratorView view)
        {
            _view = view;
            // The view is handed the presenter at once, so it can call back before any page
            // exists.
            _view.SetPresenter(this);
        }

        public IReadOnlyList<HN_DrawingGeneratorScene> Scenes
        {
            get { return _scenes; }
        }

        public HN_DrawingGeneratorScene ActiveScene
        {
            get { return _activeScene; }
        }

        public IHN_DrawingPickerController GetDrawingPickerController()
        {
            return _drawingPickerController;
        }

        public IHN_DrawingPickerController GetAdditionalPickerController()
        {
            return _additionalPickerController;
        }

        public void SetDrawingTypePickerView()
        {
            _drawingPickerController.ShowItemsInView();
        }

        public void SetAdditionalTypePickerView()
        {
            _additionalPickerController.ShowItemsInView();
        }

        public void PopulateBSWithAdditionalArticles(bool forceReload)
        {
        }

        public HN_AdditionalPickerItem GetCurrentAdditionalArticle()
        {
            return _drawingPickerController.GetDrawingTypesModel().SelectedAdditionalItem;
        }

        public void EditAdditionalArticle(HN_AdditionalPickerItem item)
        {
        }

        public void InsertDataType(HN_DrawingPickerItem item, PointF position)
        {
        }

        public void InsertAdditionalType(HN_AdditionalPickerItem item, PointF position)
        {
        }

        /// <summary>
        /// A new page after the last one, named by its number, and shown.
        /// </summary>
        public void CreateNewScene()
        {
            var scene = new HN_DrawingGeneratorScene(NewPageName());
            // The page is added to the list and to the view in the same order, so list index and
            // tab index agree.
            _scenes.Add(scene);
            _view.AddDrawing(scene, true);
        }

        public void CreateNewSceneOnIndex(int index)
        {
            var scene = new HN_DrawingGeneratorScene(NewPageName());
            // Insert shifts later pages up, matching the view's insertion at the same index; an
            // index above the count throws ArgumentOutOfRangeException.
            _scenes.Insert(index, scene);
            _view.AddDrawingOnIndex(scene, index, true);
        }

        private string NewPageName()
        {
            // The name comes from the page count, not the position: with 2 pages,
            // CreateNewSceneOnIndex(0) names the new first page Page 3.
            return "Page " + (_scenes.Count + 1);
        }

        public void DeleteScene(HN_DrawingGeneratorScene scene)
        {
            // Only the list and the active page change here, and the view gets no call. The page's
            // manage scene is disposed, so the page must not be used afterwards.
            _scenes.Remove(scene);
            if (_activeScene == scene)
                _activeScene = null;
            scene.GetManageScene().Dispose();
        }

        public void SetActiveScene(HN_DrawingGeneratorScene scene)
        {
            // Only the reference is stored; the view is not told.
            _activeScene = scene;
        }

        public void CompleteDrawingScene(HN_DrawingGeneratorScene scene)
        {
        }

        /// <summary>
        /// The pages at the two places change places, as the view swapped their tabs.
        /// </summary>
        public void UpdateSceneOrder(int source, int destination)
        {
            // This is a swap: pages [A, B, C] with 0 and 2 become [C, B, A]. An index out of range
            // throws ArgumentOutOfRangeException.
            var scene = _scenes[source];
            _scenes[source] = _scenes[destination];
            _scenes[destination] = scene;
        }

        public List<HN_Property> GetProperty()
        {
            return new List<HN_Property>();
        }

        public void UpdatePopupMenuItemsVisibility()
        {
            // Reports an empty selection to the view, with all seven flags false.
            _view.SelectionWasChanged(false, false, false, false, false, false, false);
        }

        public void DeactivateTools()
        {
        }

        public bool SnapModeActive()
        {
            return _snapMode;
        }

        public void SetSnapMode(bool snapMode)
        {
            // The flag is stored first and then passed to the view, so SnapModeActive matches what
            // the view was given.
            _snapMode = snapMode;
            _view.SetSnapMode(snapMode);
        }

        public bool GetCoordSystem()
        {
            return _coordSystem;
        }

        public void SetCoordSystem(bool coordSystem)
        {
            // Unlike snap mode, this is only stored; GetCoordSystem returns it.
            _coordSystem = coordSystem;
        }

        public void ToggleRenderMode()
        {
            // The view holds the render mode; this reads it and writes back the opposite.
            _view.SetRenderMode(!_view.GetRenderMode());
        }

        public bool GetSnappingObjectShowLine()
        {
            return _showSnapLines;
        }

        public bool GetSnappingObjectShowPoints()
        {
            return _showSnapPoints;
        }

        public void CallShowHideSnapLines(bool show)
        {
            // Only stored for the getters; the view is not called.
            _showSnapLines = show;
        }

        public void CallShowHideSnapPoints(bool show)
        {
            _showSnapPoints = show;
        }

        public void CallInsertSnappingGrid()
        {
        }

        public void CallZoomAll()
        {
            _view.ZoomAll();
        }

        public void CallZoomIn()
        {
            _view.ZoomIn();
        }

        public void CallZoomOut()
        {
            _view.ZoomOut();
        }

        public void CallZoomWindow()
        {
            _view.ZoomWindow();
        }

        public void CallCalculator()
        {
        }

        public void CallInsertCrossSection(PointF position)
        {
        }

        public void CallInsertView(PointF position)
        {
        }

        public void CallInsertDxf(PointF position)
        {
        }

        public void CallInsertText(PointF position)
        {
        }

        public void CallInsertPartsList(PointF position)
        {
        }

        public void CallInsertImage(PointF position)
        {
        }

        public void CallDelete()
        {
        }

        public void RotateObject()
        {
        }

        public void MirrorObject()
        {
        }

        public void MirrorVertically()
        {
        }

        public void MirrorHorizontally()
        {
        }

        public void CopySelectedObjects(HN_Scene scene, Control owner, Action<string, object> clipboardInsert)
        {
        }

        public void PasteObjects(HN_Scene scene, HN_ClipboardDrawingItems items, PointF? position)
        {
        }

        public void PasteFromFile(HN_Scene scene, string fileName, PointF? position)
        {
        }

        /// <summary>
        /// Puts the pages on the clipboard: their names, in order.
        /// </summary>
        public void CopyTabsToClipboard(Control owner, Action<string, object> clipboardInsert, List<HN_DrawingGeneratorScene> scenes)
        {
            // One data entry is added per name, so DrawingNames and DrawingData stay the same
            // length and line up by index.
            var information = new HN_ClipboardDrawingInformation();
            foreach (var scene in scenes)
            {
                information.DrawingNames.Add(scene.GetDrawingName());
                information.DrawingData.Add(new byte[0]);
            }
            // Control.Invoke runs the insertion on the thread that owns owner and waits for it to
            // finish, so this may be called from another thread.
            owner.Invoke(new Action(() => clipboardInsert(HN_ClipboardDrawingInformation.GetKey(), information)));
        }

        /// <summary>
        /// A new page after the last one for each page on the clipboard, under its name.
        /// </summary>
        public void PasteTabsFromClipboard(HN_ClipboardDrawingInformation information)
        {
            // Null clipboard content pastes nothing.
            if (information == null)
                return;
            PasteTabsFromClipboardOnIndex(information, _scenes.Count);
        }

        public void PasteTabsFromClipboardOnIndex(HN_ClipboardDrawingInformation information, int index)
        {
            if (information == null)
                return;
            // The index is clamped to the list: with 3 pages, 7 becomes 3 and -2 becomes 0.
            index = Math.Max(0, Math.Min(index, _scenes.Count));
            foreach (var name in information.DrawingNames)
            {
                // Each name becomes a new page inserted after the one before it: names X and Y
                // pasted at 1 into [A, B] give [A, X, Y, B].
                var scene = new HN_DrawingGeneratorScene(name);
                _scenes.Insert(index, scene);
                // The final argument is true only for a name equal to the last name on the
                // clipboard.
                _view.AddDrawingOnIndex(scene, index, name == information.DrawingNames.Last());
                index++;
            }
        }

        public void CallPrint()
        {
        }

        public void CallDWGExport()
        {
        }

        public void CallDXFExport()
        {
        }

        public void CallDWGParams()
        {
        }

        /// <summary>
        /// The new pattern for the hatch gallery (the pattern database itself is the native one).
        /// </summary>
        public HN_HatchItem AppendHatchToDatabase(HN_HatchModel hatch)
        {
            // The model builds the gallery item itself, and the presenter stores nothing.
            return hatch.CreateHatchItem();
        }

        public void AppendMissingLayersToNative(HN_DrawingGeneratorScene scene)
        {
        }

        public void RemoveLayersFromNative(HN_DrawingGeneratorScene scene)
        {
        }
    }
}
