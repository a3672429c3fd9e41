// IronRuby stand-in (stubs/IronRuby): the Ruby form of a CLR name: "MyTools" becomes "my_tools", "XMLDocument"
// becomes "xml_document". Null when the name needs no change or is not a plain name of letters and digits.
using System.Text;

namespace IronRuby.Runtime
{
    public static class RubyUtils
    {
        public static string TryMangleName(string name)
        {
            if (string.IsNullOrEmpty(name) || !char.IsLetter(name[0])) return null;
            var sb = new StringBuilder(name.Length + 4);
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (!char.IsLetterOrDigit(c)) return null;
                if (char.IsUpper(c) && i > 0)
                {
                    char prev = name[i - 1];
                    bool nextIsLower = i + 1 < name.Length && char.IsLower(name[i + 1]);
                    if (char.IsLower(prev) || (char.IsUpper(prev) && nextIsLower)) sb.Append('_');
                }
                sb.Append(char.ToLowerInvariant(c));
            }
            var mangled = sb.ToString();
            return mangled == name ? null : mangled;
        }

        public static string TryMangleMethodName(string name) => TryMangleName(name);
    }
}
