using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// A data type the drawing dialogs can insert into a drawing (a cross section, a view, a parts
    /// list ...), listed in the data type picker as a tree and dropped on the drawing.
    /// </summary>
    public class HN_DrawingPickerItem
    {
        public HN_DrawingPickerItem(string name, int typeId)
        {
            Name = name;
            TypeId = typeId;
        }

        public string Name { get; }
        public int TypeId { get; }
        public List<HN_DrawingPickerItem> Children { get; } = new List<HN_DrawingPickerItem>();

        public override string ToString()
        {
            return Name;
        }
    }
}
