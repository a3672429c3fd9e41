// IronRuby stand-in (stubs/IronRuby): Ruby's String as the host sees it: its text.
namespace IronRuby.Builtins
{
    public class MutableString
    {
        private readonly string _value;

        public MutableString(string value) { _value = value; }

        public override string ToString() => _value;
    }
}
