using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// A picker's view as its controller fills it.
    /// </summary>
    public interface IHN_DrawingPickerView
    {
        void ShowItems(List<HN_DrawingPickerItem> items);
    }
}
