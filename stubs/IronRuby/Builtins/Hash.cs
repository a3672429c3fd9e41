// IronRuby stand-in (stubs/IronRuby): Ruby's Hash, a dictionary of objects to objects.
using System.Collections.Generic;

namespace IronRuby.Builtins
{
    public class Hash : Dictionary<object, object>
    {
    }
}
