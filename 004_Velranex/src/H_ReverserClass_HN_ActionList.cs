/// <summary>
/// Orders actions by Code, ignoring case under the current culture's rules.
/// </summary>
public class H_ReverserClass_HN_ActionList : System.Collections.IComparer
{
    public virtual int Compare(object x, object y)
    {
        return new System.Collections.CaseInsensitiveComparer().Compare(((HN_Action)x).Code, ((HN_Action)y).Code);
    }
}
