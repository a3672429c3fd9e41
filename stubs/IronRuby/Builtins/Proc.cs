// IronRuby stand-in (stubs/IronRuby): a Ruby block passed to the host; call runs it.
using System;

namespace IronRuby.Builtins
{
    public class Proc
    {
        private readonly Delegate _body;

        public Proc(Delegate body) { _body = body; }

        public object call(params object[] args) => _body.DynamicInvoke(args);
    }
}
