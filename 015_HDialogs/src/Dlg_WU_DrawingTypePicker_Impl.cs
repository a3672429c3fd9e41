using System.Collections.Generic;
using HDialogsDataModels;

namespace HDialogs
{
    /// <summary>
    /// Joins a data type picker to its controller (as the controller's view) and to the model it
    /// writes the picked item to.
    /// </summary>
    public class Dlg_WU_DrawingTypePicker_Impl : IHN_DrawingPickerView
    {
        private readonly Dlg_WU_DrawingTypePicker _picker;
        private HN_DrawingTypesModel _model;

        public Dlg_WU_DrawingTypePicker_Impl(Dlg_WU_DrawingTypePicker picker)
        {
            _picker = picker;
            _picker.SelectionChanged += item =>
            {
                if (_model != null)
                    _model.SelectedItem = item;
            };
        }

        public void SetController(IHN_DrawingPickerController controller)
        {
            controller.SetView(this);
        }

        public void BindToModel(HN_DrawingTypesModel model)
        {
            _model = model;
            _picker.SetItems(model.Items);
        }

        public void ShowItems(List<HN_DrawingPickerItem> items)
        {
            _picker.SetItems(items);
        }
    }
}
