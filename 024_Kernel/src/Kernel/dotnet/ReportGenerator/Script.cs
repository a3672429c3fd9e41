namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// A script of a report: C# statements that return the value a script field shows. The code
    /// runs as a method of the report's generated class (see ReportCodeGenerator), where the entry
    /// points are the fields named after them and the parameters are read through Parameter(name).
    /// </summary>
    public class Script
    {
        public string Name { get; set; }
        public string Code { get; set; }

        public Script(string name, string code)
        {
            Name = name;
            Code = code;
        }
    }

    /// <summary>
    /// A type of object a report starts from (the job, a machine, a drawing): its fields read the
    /// properties of the object registered under this name.
    /// </summary>
    public class StartingLocation
    {
        public string Name { get; }
        public System.Type EntryPointType { get; }

        /// <summary>
        /// The id of the entry point's label (its [ContextClass]).
        /// </summary>
        public int TranslationID { get; }

        public StartingLocation(string name, System.Type entryPointType)
        {
            Name = name;
            EntryPointType = entryPointType;
            TranslationID = ContextClass.CreateFrom(entryPointType)?.TranslateID ?? 0;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// What a context field shows: the path of properties from an entry point to the value (for
    /// example "Job.CustomerAddress.Name") and the types along it.
    /// </summary>
    public class ContextInfo
    {
        public string VariablePath { get; }
        public string TypePath { get; }

        /// <summary>
        /// The last property of the path.
        /// </summary>
        public string Variable
        {
            get { return VariablePath.Substring(VariablePath.LastIndexOf('.') + 1); }
        }

        public ContextInfo(string variablePath, string typePath)
        {
            VariablePath = variablePath;
            TypePath = typePath;
        }
    }

    /// <summary>
    /// The list a table or text frame repeats its content for: the path of a list property from an
    /// entry point; the fields inside read the current item under the path of the list.
    /// </summary>
    public struct CodeListLoop
    {
        public string CodeList { get; }

        public CodeListLoop(string codeList)
        {
            CodeList = codeList;
        }
    }
}
