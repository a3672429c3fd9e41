/*
 * Declares the calls a drawing generator view makes into its presenter: the two picker controllers
 * and their views, the life cycle and order of the scenes (the pages), the drawing tools and
 * commands, copy and paste of objects and of whole scenes, and export, print, hatch and layer
 * updates. Scene operations take the scene or a tab index explicitly. The tool, zoom and insert
 * commands take at most a position, so they act on whatever scene state the implementer holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HClipboard;
using HDialogsDataModels;
using Kernel.dotnet;

namespace HDrawingGeneratorContainer
{
    /// <summary>
    /// The drawing generator's presenter: the pages, the drawing tools of the active page, the
    /// pickers, copy and paste, export and print.
    /// </summary>
    public interface IHN_DrawingGeneratorPresenter
    {
        /// <summary>
        /// There are two picker controllers, one for drawing types and one for additional articles;
        /// each has its own view setter and its own insert method below.
        /// </summary>
        IHN_DrawingPickerController GetDrawingPickerController();
        IHN_DrawingPickerController GetAdditionalPickerController();
        void SetDrawingTypePickerView();
        void SetAdditionalTypePickerView();
        /// <summary>
        /// forceReload is passed through so the caller can ask for a reload even when additional
        /// articles were loaded before.
        /// </summary>
        void PopulateBSWithAdditionalArticles(bool forceReload);
        HN_AdditionalPickerItem GetCurrentAdditionalArticle();
        void EditAdditionalArticle(HN_AdditionalPickerItem item);
        void InsertDataType(HN_DrawingPickerItem item, PointF position);
        void InsertAdditionalType(HN_AdditionalPickerItem item, PointF position);

        void CreateNewScene();
        /// <summary>
        /// Unlike CreateNewScene, this overload puts the new scene at a given tab index.
        /// </summary>
        void CreateNewSceneOnIndex(int index);
        void DeleteScene(HN_DrawingGeneratorScene scene);
        void SetActiveScene(HN_DrawingGeneratorScene scene);
        void CompleteDrawingScene(HN_DrawingGeneratorScene scene);
        /// <summary>
        /// Both arguments are positions in the scene order: the scene at source moves to
        /// destination.
        /// </summary>
        void UpdateSceneOrder(int source, int destination);

        List<HN_Property> GetProperty();
        void UpdatePopupMenuItemsVisibility();
        void DeactivateTools();
        /// <summary>
        /// The snap mode, the coordinate system and the visibility of snap lines and snap points
        /// each have a getter paired with a setter or a show/hide call.
        /// </summary>
        bool SnapModeActive();
        void SetSnapMode(bool snapMode);
        bool GetCoordSystem();
        void SetCoordSystem(bool coordSystem);
        void ToggleRenderMode();
        bool GetSnappingObjectShowLine();
        bool GetSnappingObjectShowPoints();
        void CallShowHideSnapLines(bool show);
        void CallShowHideSnapPoints(bool show);
        void CallInsertSnappingGrid();

        void CallZoomAll();
        void CallZoomIn();
        void CallZoomOut();
        void CallZoomWindow();
        void CallCalculator();
        /// <summary>
        /// Each insert command receives the point where the new object is placed.
        /// </summary>
        void CallInsertCrossSection(PointF position);
        void CallInsertView(PointF position);
        void CallInsertDxf(PointF position);
        void CallInsertText(PointF position);
        void CallInsertPartsList(PointF position);
        void CallInsertImage(PointF position);
        void CallDelete();
        void RotateObject();
        void MirrorObject();
        void MirrorVertically();
        void MirrorHorizontally();

        /// <summary>
        /// The copy writes through the caller's clipboardInsert callback, which takes a string and
        /// an object, rather than through a fixed clipboard. The paste methods take a nullable
        /// position, so a paste may come without a target point.
        /// </summary>
        void CopySelectedObjects(HN_Scene scene, Control owner, Action<string, object> clipboardInsert);
        void PasteObjects(HN_Scene scene, HN_ClipboardDrawingItems items, PointF? position);
        void PasteFromFile(HN_Scene scene, string fileName, PointF? position);
        /// <summary>
        /// Whole scenes travel as tabs. The OnIndex paste variant inserts them at a given tab
        /// position instead of the default place.
        /// </summary>
        void CopyTabsToClipboard(Control owner, Action<string, object> clipboardInsert, List<HN_DrawingGeneratorScene> scenes);
        void PasteTabsFromClipboard(HN_ClipboardDrawingInformation information);
        void PasteTabsFromClipboardOnIndex(HN_ClipboardDrawingInformation information, int index);

        void CallPrint();
        void CallDWGExport();
        void CallDXFExport();
        void CallDWGParams();
        /// <summary>
        /// Takes a hatch model and returns the item that represents it once it has been added.
        /// </summary>
        HN_HatchItem AppendHatchToDatabase(HN_HatchModel hatch);
        /// <summary>
        /// The two layer calls work per scene, one adding the scene's missing layers and one
        /// removing them.
        /// </summary>
        void AppendMissingLayersToNative(HN_DrawingGeneratorScene scene);
        void RemoveLayersFromNative(HN_DrawingGeneratorScene scene);
    }
}
