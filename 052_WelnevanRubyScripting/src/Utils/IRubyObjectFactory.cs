/*
 * Contract for a Ruby-backed object kind: its Ruby class name, definition text appended to a
 * builder, interpreter setup, and creation from constructor arguments.
 */
using System.Text;

namespace Welnevan.RubyScripting.Utils
{
    interface IRubyObjectFactory
    {
        string RubyClassName { get; }
        void AppendRubyDefinitions(StringBuilder bld);
        void Initialize(ScriptInterpreter interpreter);
        object Create(params object[] ctrArgs);
    }
}
