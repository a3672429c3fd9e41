// IronRuby stand-in (stubs/IronRuby): the kind of a dynamic call site, as 046 names it.
namespace IronRuby.Runtime
{
    public enum CallSiteKind
    {
        Invocation,
    }
}
