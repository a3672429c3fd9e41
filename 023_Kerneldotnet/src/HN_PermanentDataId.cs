/*
 * Models an id made of a prefix, a separator and the id text. FullText joins them as prefix +
 * separator + id. An id starting with "$" counts as a variable and is returned on its own.
 */
namespace Kernel.dotnet
{
    public partial class HN_PermanentDataId
    {
        private string _prefix;

        private string _id;

        private string _separator;

        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        public string ID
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

        public string Separator
        {
            get
            {
                return _separator;
            }
            set
            {
                _separator = value;
            }
        }

        public HN_PermanentDataId()
        {
            _prefix = string.Empty;
            _id = string.Empty;
            // With an empty prefix and empty id, a default instance's FullText is just "/",
            // because "" is not a variable.
            _separator = "/";
        }

        public string FullText()
        {
            if (IsVariable(_id))
            {
                // Example: id "$inherited" is returned as is, whatever the prefix and separator.
                return _id;
            }
            return string.Format("{0}{1}{2}", _prefix, _separator, _id);
        }

        public bool IsNot()
        {
            return HN_PermanentDataId.IsNot(_id);
        }

        public static bool IsVariable(string id)
        {
            // The length check keeps Substring from failing on an empty id; a null id throws. "$x"
            // gives true, "x$" gives false.
            return id.Length > 0 && id.Substring(0, 1) == "$";
        }

        public bool IsVariable()
        {
            return HN_PermanentDataId.IsVariable(_id);
        }
    }
}
