using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HClipboard;
using HDialogs.Drawing;
using HDialogsDataModels;
using Kernel.dotnet;

namespace HDialogsControllers
{
    /// <summary>
    /// Controller of the drawing editor on one drawing: creates the editor on the drawing's model,
    /// keeps the tool states and tells the editor about its selection. What the drawing holds
    /// (its objects, the selection, insertion, transformations, export and print) belongs to the
    /// native drawing module, which is not part of these files: those members leave the drawing
    /// as it is, and the selection is always empty.
    /// </summary>
    public class HN_DrawingController : IHN_DrawingController
    {
        private readonly IHN_DrawingModel _model;
        private readonly HN_DrawingPickerController _drawingPickerController = new HN_DrawingPickerController();
        private bool _snapMode;
        private bool _showSnapLines = true;
        private bool _showSnapPoints = true;

        public event Dlg_WU_DrawingEditor_SetProperty SetPropertyView;
        public event Dlg_WU_DrawingEditor_SelectionWasChanged SelectionWasChanged;

        public HN_DrawingController(IHN_DrawingModel model)
        {
            _model = model;
        }

        /// <summary>
        /// The editor on the drawing, as the program shows it in its ribbon (IRibbonTab).
        /// </summary>
        public Dlg_WU_DrawingEditor CreateView()
        {
            var editor = new Dlg_WU_DrawingEditor();
            editor.SetPresenter(this);
            editor.BindToModel(_model);
            return editor;
        }

        public IHN_DrawingPickerController GetDrawingPickerController()
        {
            return _drawingPickerController;
        }

        public void SetDrawingTypePickerView()
        {
            _drawingPickerController.ShowItemsInView();
        }

        public void InsertDataType(HN_DrawingPickerItem item, PointF position)
        {
        }

        public List<HN_Property> GetProperty()
        {
            return new List<HN_Property>();
        }

        public void UpdatePopupMenuItemsVisibility()
        {
            SelectionWasChanged?.Invoke(false, false, false, false, false, false, false);
        }

        /// <summary>
        /// A click may have changed the selection: the editor shows what it allows and its
        /// properties.
        /// </summary>
        public void MouseSceneClicked()
        {
            UpdatePopupMenuItemsVisibility();
            SetPropertyView?.Invoke(GetProperty());
        }

        public void MouseButtonUp()
        {
            SetPropertyView?.Invoke(GetProperty());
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
            _snapMode = snapMode;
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
            _showSnapLines = show;
        }

        public void CallShowHideSnapPoints(bool show)
        {
            _showSnapPoints = show;
        }

        public void CallInsertSnappingGrid()
        {
        }

        public bool GetIsTitleBlockOrFrame()
        {
            return false;
        }

        public bool CheckIfSomethingSelected()
        {
            return false;
        }

        public void DisableTitleBlocksProperties(bool disable)
        {
        }

        public void CallRemoveItem()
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

        public void InsertText()
        {
        }

        public void InsertDxf()
        {
        }

        public void InsertBitmap()
        {
        }

        public void CreateDrawingFromSelectedGroup(string drawingName)
        {
        }

        public void CopySelectedObjects(Control owner, Action<string, object> clipboardInsert)
        {
        }

        public void PasteObjects(HN_ClipboardDrawingItems items, PointF? position)
        {
        }

        public void PasteFromFile(string fileName, PointF? position)
        {
        }

        public void Print()
        {
        }

        public void ExportDWG()
        {
        }

        public void ExportDXF()
        {
        }

        public void DWGparameters()
        {
        }

        /// <summary>
        /// The new pattern for the hatch gallery (the pattern database itself is the native one).
        /// </summary>
        public HN_HatchItem AppendHatchToDatabase(HN_HatchModel hatch)
        {
            return hatch.CreateHatchItem();
        }

        public void RemoveLayerFromNative(HN_Scene scene)
        {
        }
    }
}
