using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// This class stores the script text and the scripts input parameters 
    /// </summary>
    internal sealed class InternalScriptParameters
    {
        int _hashCode;

        public string Code { get; private set; }
        public ParameterDefinitionCollection ParametersShema { get; private set; }

        public InternalScriptParameters(string code, ParameterDefinitionCollection parameterDefinitions)
        {
            Code = code;
            ParametersShema = parameterDefinitions;

            // The hash is computed once, so Code and the definitions must not change after
            // construction.
            _hashCode = Code.GetHashCode() ^ parameterDefinitions.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var obj2 = obj as InternalScriptParameters;
            if (obj2 == null)
                return false;

            // The definitions are compared by reference, so only the same collection instance
            // counts as equal.
            return _hashCode == obj2._hashCode && Code == obj2.Code && ParametersShema == obj2.ParametersShema;
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }


    }
}
