using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// The controller of a picker of the drawing dialogs: the data types, or the additional
    /// articles, that can be inserted.
    /// </summary>
    public interface IHN_DrawingPickerController
    {
        HN_DrawingTypesModel GetDrawingTypesModel();
        List<HN_AdditionalPickerItem> GetAdditionalList();
        void SetView(IHN_DrawingPickerView view);
    }
}
