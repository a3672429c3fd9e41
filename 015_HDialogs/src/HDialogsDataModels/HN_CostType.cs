/*
 * Holds two strings for one cost type, with change notification through HN_NotifyModel.Set on each
 * property.
 */
namespace HDialogsDataModels
{
    public class HN_CostType : HN_NotifyModel, IHN_CostType
    {
        private string _text;
        private string _edit;

        /// <summary>
        /// Both defaults apply when a caller omits them; HN_GlassTableModel_CommercialPart passes
        /// only a text and so keeps Edit at "0".
        /// </summary>
        public HN_CostType(string text = "000", string edit = "0")
        {
            _text = text;
            _edit = edit;
        }

        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value, nameof(Text)); }
        }

        public string Edit
        {
            get { return _edit; }
            set { Set(ref _edit, value, nameof(Edit)); }
        }
    }
}
