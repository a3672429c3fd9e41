/*
 * Orders form language texts by Code without regard to case; any other object passed in fails the
 * cast.
 */
using System.Collections;

namespace Velranex
{
    public class H_ReverserClass_HN_FormLanguageTextList : IComparer
    {
        public virtual int Compare(object x, object y)
        {
            return new CaseInsensitiveComparer().Compare(((HN_FormLanguageText)x).Code, ((HN_FormLanguageText)y).Code);
        }
    }
}
