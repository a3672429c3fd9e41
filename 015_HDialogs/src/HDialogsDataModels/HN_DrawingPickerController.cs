/*
 * Owns a drawing types model, an extra item list and an optional view. ShowItemsInView pushes the
 * model's items to whatever view SetView last gave.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_DrawingPickerController : IHN_DrawingPickerController
    {
        private readonly HN_DrawingTypesModel _model = new HN_DrawingTypesModel();
        private readonly List<HN_AdditionalPickerItem> _additionalList = new List<HN_AdditionalPickerItem>();
        private IHN_DrawingPickerView _view;

        /// <summary>
        /// The getters return the live objects, not copies, so changes through them show up at the
        /// next ShowItemsInView.
        /// </summary>
        public HN_DrawingTypesModel GetDrawingTypesModel()
        {
            return _model;
        }

        public List<HN_AdditionalPickerItem> GetAdditionalList()
        {
            return _additionalList;
        }

        public void SetView(IHN_DrawingPickerView view)
        {
            _view = view;
        }

        /// <summary>
        /// Shows the model's items in the view.
        /// </summary>
        public void ShowItemsInView()
        {
            // Until SetView has been called, or after it was given null, this does nothing.
            _view?.ShowItems(_model.Items);
        }
    }
}
