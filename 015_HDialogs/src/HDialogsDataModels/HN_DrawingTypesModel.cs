using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// What the data type and additional article pickers list, and what is picked in them.
    /// </summary>
    public class HN_DrawingTypesModel
    {
        public List<HN_DrawingPickerItem> Items { get; } = new List<HN_DrawingPickerItem>();
        public HN_DrawingPickerItem SelectedItem { get; set; }
        public HN_AdditionalPickerItem SelectedAdditionalItem { get; set; }
    }
}
