namespace Welnevan.ModelMapping.Data
{
    /// <summary>
    /// For use with legacy filesystem repositories (XML-Repositories).
    /// </summary>
    internal class NoManglingStrategy : INameManglingStrategy
    {
        /// <summary>
        /// Identity mapping, so mangled names are real file paths and unmangling always gives back
        /// the input.
        /// </summary>
        public bool IsReversible => true;

        public string Mangle(string rawName) => rawName;

        public string UnMangle(string mangledName) => mangledName;
    }
}
