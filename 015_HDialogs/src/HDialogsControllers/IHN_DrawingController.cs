/*
 * Declares the contract between the drawing editor view and its controller. The two events carry
 * property and selection changes back to the view, and every other member is a command or query
 * the view calls on the controller. The members cover the data type picker, selection and
 * snapping, editing, clipboard transfer and output. Only the signatures are fixed here, so any
 * implementation must provide all of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HClipboard;
using HDialogsDataModels;
using Kernel.dotnet;

namespace HDialogsControllers
{
    /// <summary>
    /// The controller of the drawing editor: the drawing tools, the data type picker, copy and
    /// paste, export and print of one drawing.
    /// </summary>
    public interface IHN_DrawingController
    {
        /// <summary>
        /// Whoever subscribes here is told of changes the controller starts, so the view need not
        /// poll GetProperty or CheckIfSomethingSelected.
        /// </summary>
        event Dlg_WU_DrawingEditor_SetProperty SetPropertyView;
        event Dlg_WU_DrawingEditor_SelectionWasChanged SelectionWasChanged;

        IHN_DrawingPickerController GetDrawingPickerController();
        void SetDrawingTypePickerView();
        void InsertDataType(HN_DrawingPickerItem item, PointF position);

        List<HN_Property> GetProperty();
        void UpdatePopupMenuItemsVisibility();
        void MouseSceneClicked();
        void MouseButtonUp();
        void DeactivateTools();
        bool SnapModeActive();
        void SetSnapMode(bool snapMode);
        bool GetSnappingObjectShowLine();
        bool GetSnappingObjectShowPoints();
        void CallShowHideSnapLines(bool show);
        void CallShowHideSnapPoints(bool show);
        void CallInsertSnappingGrid();
        bool GetIsTitleBlockOrFrame();
        bool CheckIfSomethingSelected();
        void DisableTitleBlocksProperties(bool disable);

        void CallRemoveItem();
        void RotateObject();
        void MirrorObject();
        void MirrorVertically();
        void MirrorHorizontally();
        void InsertText();
        void InsertDxf();
        void InsertBitmap();
        void CreateDrawingFromSelectedGroup(string drawingName);

        /// <summary>
        /// The copy goes out only through the caller's delegate, so the caller chooses the
        /// clipboard target; owner is passed along with it.
        /// </summary>
        void CopySelectedObjects(Control owner, Action<string, object> clipboardInsert);
        /// <summary>
        /// Both paste calls take a nullable position, so a paste may come with or without a target
        /// point.
        /// </summary>
        void PasteObjects(HN_ClipboardDrawingItems items, PointF? position);
        void PasteFromFile(string fileName, PointF? position);

        void Print();
        void ExportDWG();
        void ExportDXF();
        void DWGparameters();
        HN_HatchItem AppendHatchToDatabase(HN_HatchModel hatch);
        void RemoveLayerFromNative(HN_Scene scene);
    }
}
