using System.Collections.Generic;
using HDialogs.CommonControls;
using HDialogsDataModels;

namespace HDialogs
{
    /// <summary>
    /// Joins the additional articles picker to its controller and to the model it writes the
    /// picked article to.
    /// </summary>
    public class Dlg_WU_AdditionalArticlesTypePicker_Impl : IHN_DrawingPickerView
    {
        private readonly Dlg_WU_AdditionalArticlesPicker _picker;
        private IHN_DrawingPickerController _controller;
        private HN_DrawingTypesModel _model;

        public Dlg_WU_AdditionalArticlesTypePicker_Impl(Dlg_WU_AdditionalArticlesPicker picker)
        {
            _picker = picker;
            _picker.SelectionChanged += item =>
            {
                if (_model != null)
                    _model.SelectedAdditionalItem = item;
            };
        }

        public void SetController(IHN_DrawingPickerController controller)
        {
            _controller = controller;
            controller.SetView(this);
        }

        public void BindToModel(HN_DrawingTypesModel model)
        {
            _model = model;
        }

        /// <summary>
        /// The additional picker lists the controller's articles.
        /// </summary>
        public void ShowItems(List<HN_DrawingPickerItem> items)
        {
            _picker.SetItemListForAdditional(_controller.GetAdditionalList());
        }
    }
}
