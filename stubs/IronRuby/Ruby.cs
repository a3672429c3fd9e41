// IronRuby stand-in (stubs/IronRuby): the hosting entry points. A runtime made here has the Ruby language
// registered with the DLR as the stand-in RubyContext, which runs no Ruby.
using Microsoft.Scripting.Hosting;
using IronRuby.Runtime;

namespace IronRuby
{
    public static class Ruby
    {
        public static ScriptRuntime CreateRuntime()
        {
            var setup = new ScriptRuntimeSetup();
            setup.LanguageSetups.Add(new LanguageSetup(typeof(RubyContext).AssemblyQualifiedName, "IronRuby",
                new[] { "IronRuby", "Ruby", "rb" }, new[] { ".rb" }));
            return new ScriptRuntime(setup);
        }

        public static ScriptEngine GetEngine(ScriptRuntime runtime) =>
            runtime.GetEngineByTypeName(typeof(RubyContext).AssemblyQualifiedName);
    }
}
