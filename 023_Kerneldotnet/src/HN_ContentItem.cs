/*
 * Pairs a permanent data id with a description for display in item lists. ToString shows only the
 * id's full text when the id is unset or a variable. Otherwise it shows the id followed by " - "
 * and the description.
 */
namespace Kernel.dotnet
{
    public class HN_ContentItem
    {
        private HN_PermanentDataId _id;

        private string _description;

        public HN_PermanentDataId Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public HN_ContentItem(HN_PermanentDataId id, string description)
        {
            _id = id;
            _description = description;
        }

        public HN_ContentItem(string id, string description)
        {
            _id = new HN_PermanentDataId(id);
            _description = description;
        }

        /// <summary>
        /// An empty id and empty description. The id's default separator "/" still shows in its
        /// full text.
        /// </summary>
        public HN_ContentItem()
        {
            _id = new HN_PermanentDataId();
            _description = string.Empty;
        }

        public override string ToString()
        {
            if (this._id.IsNot() || this._id.IsVariable())
            {
                return string.Format("{0}", this._id.FullText());
            }
            // Example: prefix "A", separator "/", id "B" and description "Desc" give "A/B - Desc".
            return string.Format("{0} - {1}", _id.FullText(), _description);
        }
    }
}
