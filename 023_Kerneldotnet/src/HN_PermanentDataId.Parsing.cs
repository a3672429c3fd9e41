using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
    public partial class HN_PermanentDataId
    {
        /// <summary>
        /// Reads an id written as prefix, "/" and id, as FullText writes it.
        /// </summary>
        public HN_PermanentDataId(string text)
            : this(text, "/")
        {
        }

        /// <summary>
        /// Reads an id written as prefix, separator and id; a variable id, or text without the
        /// separator, is the id alone. Example: ("A,7", ",") gives prefix "A" and id "7".
        /// </summary>
        public HN_PermanentDataId(string text, string separator)
        {
            _prefix = string.Empty;
            _id = text;
            _separator = separator;
            int index = IsVariable(text) ? -1 : text.IndexOf(separator);
            if (index >= 0)
            {
                _prefix = text.Substring(0, index);
                _id = text.Substring(index + separator.Length);
            }
        }

        /// <summary>
        /// True for an empty id, the entry that stands for no object.
        /// </summary>
        public static bool IsNot(string id)
        {
            return string.IsNullOrEmpty(id);
        }

        /// <summary>
        /// The id and the description of each object of the kind of permanent data.
        /// </summary>
        public static unsafe List<Tuple<string, string>> GetAllObjectsByType(ePermanentData type)
        {
            List<Tuple<string, string>> objects = new List<Tuple<string, string>>();
            int count = Module1.PermanentData_Count(type);
            for (int i = 0; i < count; i++)
            {
                objects.Add(new Tuple<string, string>(new string(Module1.PermanentData_Id(type, i)), new string(Module1.PermanentData_Description(type, i))));
            }
            return objects;
        }
    }
}
