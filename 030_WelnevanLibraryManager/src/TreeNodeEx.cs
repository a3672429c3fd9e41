/*
 * Tree node with an Enabled flag that starts true. When no name is given, Name falls back to the
 * text, and Tag always holds the text.
 */
using System.Windows.Forms;

namespace Welnevan.LibraryManager
{
    public class TreeNodeEx : TreeNode
    {
        public bool Enabled
        {
            get;
            set;
        }

        public TreeNodeEx(string text, string name = null) : base(text)
        {
            Name = !string.IsNullOrEmpty(name) ? name : text;
            Tag = text;
            Enabled = true;
        }
    }
}
