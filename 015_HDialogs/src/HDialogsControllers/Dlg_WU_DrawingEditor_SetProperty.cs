using System.Collections.Generic;
using HDialogsDataModels;

namespace HDialogsControllers
{
    /// <summary>
    /// Shows the properties of the drawing editor's selection.
    /// </summary>
    public delegate void Dlg_WU_DrawingEditor_SetProperty(List<HN_Property> properties);
}
