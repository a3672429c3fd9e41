using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// Compiles the code of a report (ReportCodeGenerator) into an assembly, kept as bytes with
    /// the report.
    /// </summary>
    public static class CodeCompiler
    {
        public static byte[] CompileStructure(TextStructure structure)
        {
            return CompileStructure(structure, null);
        }

        /// <summary>
        /// The assembly, or null when the code does not compile; each compiler error is appended
        /// to errors with the id 1 and the line of the generated source.
        /// </summary>
        public static byte[] CompileStructure(TextStructure structure, M_Error errors)
        {
            string source = new ReportCodeGenerator().GenerateSourceCode(structure, false);
            string output = Path.Combine(Path.GetTempPath(), "report" + System.Guid.NewGuid().ToString("N") + ".dll");
            CompilerParameters parameters = new CompilerParameters { GenerateInMemory = false, OutputAssembly = output };
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.Core.dll");
            parameters.ReferencedAssemblies.Add(typeof(Kernel.dotnet.wrapper.IEntryPoint).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(M_Error).Assembly.Location);
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
                foreach (CompilerError error in results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning))
                    errors?.AppendError(new ObjectId(1, error.Line), error.ErrorText);
                if (results.Errors.HasErrors || !File.Exists(output))
                    return null;
                byte[] assembly = File.ReadAllBytes(output);
                File.Delete(output);
                return assembly;
            }
        }
    }
}
