// IronRuby stand-in (stubs/IronRuby): a Ruby symbol as the host sees it: its name.
namespace IronRuby.Builtins
{
    public sealed class RubySymbol
    {
        private readonly string _name;

        public RubySymbol(string name) { _name = name; }

        public override string ToString() => _name;
    }
}
