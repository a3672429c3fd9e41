// IronRuby stand-in (stubs/IronRuby): Ruby's Array, a growable list of objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IronRuby.Builtins
{
    public class RubyArray : List<object>
    {
        public RubyArray() { }

        public RubyArray(int capacity) : base(capacity) { }

        public RubyArray(IEnumerable items) : base(items.Cast<object>()) { }
    }
}
