// IronRuby stand-in (stubs/IronRuby): the Ruby language as the DLR sees it. The Ruby interpreter is not rebuilt:
// every script handed to it is reported as an error, which the DLR raises as a SyntaxErrorException. The search
// paths are kept as set.
using System.Collections.Generic;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;

namespace IronRuby.Runtime
{
    public sealed class RubyContext : LanguageContext
    {
        internal const string CannotRun = "Ruby scripts cannot run here: no Ruby interpreter is available.";

        private ICollection<string> _searchPaths = new List<string>();

        public RubyContext(ScriptDomainManager manager, IDictionary<string, object> options) : base(manager) { }

        public override ScriptCode CompileSourceCode(SourceUnit sourceUnit, CompilerOptions options, ErrorSink errorSink)
        {
            errorSink.Add(sourceUnit, CannotRun, SourceSpan.None, 0, Severity.FatalError);
            return null;
        }

        public override ICollection<string> GetSearchPaths() => new List<string>(_searchPaths);

        public override void SetSearchPaths(ICollection<string> paths) => _searchPaths = new List<string>(paths);
    }
}
