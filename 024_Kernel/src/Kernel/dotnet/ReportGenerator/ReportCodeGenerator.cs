using System.Linq;
using System.Text;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// Writes the C# source of a report's code: one class, Report, whose members are the script
    /// header, a property per entry point named after it, Parameter(name) for the parameters'
    /// values, Run() with the report script, and a method per script that returns what its
    /// field shows.
    /// </summary>
    public class ReportCodeGenerator
    {
        public const string ClassName = "ReportCode.Report";

        /// <summary>
        /// The source; with lineDirectives the header and scripts keep their own line numbers in
        /// the errors of the compiler.
        /// </summary>
        public string GenerateSourceCode(TextStructure structure, bool lineDirectives)
        {
            StringBuilder code = new StringBuilder();
            code.AppendLine("using System;");
            code.AppendLine("using System.Collections.Generic;");
            code.AppendLine("using System.Linq;");
            code.AppendLine("using Kernel.dotnet.wrapper;");
            code.AppendLine("namespace ReportCode");
            code.AppendLine("{");
            code.AppendLine("public class Report");
            code.AppendLine("{");
            code.AppendLine("private readonly IDictionary<string, object> _objects;");
            code.AppendLine("private readonly IDictionary<string, string> _parameters;");
            code.AppendLine("public Report(IDictionary<string, object> objects, IDictionary<string, string> parameters) { _objects = objects; _parameters = parameters; }");
            code.AppendLine("public string Parameter(string name) { string value; return _parameters.TryGetValue(name, out value) ? value : null; }");
            foreach (var type in structure.GetStartingLocations().Select(l => l.EntryPointType).Concat(new[] { typeof(Kernel.dotnet.wrapper.Global) }))
                code.AppendLine(string.Format("public {0} {1} {{ get {{ object o; return _objects.TryGetValue(\"{1}\", out o) ? ({0})o : null; }} }}", type.FullName, type.Name));
            append(code, structure.ScriptHeader, "header", lineDirectives);
            code.AppendLine("public void Run()");
            code.AppendLine("{");
            append(code, structure.ScriptReport, "report", lineDirectives);
            code.AppendLine("}");
            foreach (Script script in structure.ScriptsDefinitions.Values)
            {
                code.AppendLine("public object Script_" + script.Name + "()");
                code.AppendLine("{");
                append(code, script.Code, script.Name, lineDirectives);
                code.AppendLine("}");
            }
            code.AppendLine("}");
            code.AppendLine("}");
            return code.ToString();
        }

        private static void append(StringBuilder code, string part, string name, bool lineDirectives)
        {
            if (lineDirectives)
                code.AppendLine("#line 1 \"" + name + "\"");
            code.AppendLine(part ?? string.Empty);
            if (lineDirectives)
                code.AppendLine("#line default");
        }
    }
}
