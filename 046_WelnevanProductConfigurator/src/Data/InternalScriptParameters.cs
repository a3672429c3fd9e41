/*
 * Serves as the cache key for internal scripts: two instances are equal when their code text and
 * parameter definition collection match, and the hash is computed once in the constructor.
 */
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

            // Both code and parameterDefinitions must be non-null here, since their hash codes are
            // taken; the private setters keep the stored hash consistent with them.
            _hashCode = Code.GetHashCode() ^ parameterDefinitions.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as InternalScriptParameters;
            if (other == null)
                return false;

            // The cheap hash comparison runs first, but equal hashes alone do not decide it, so
            // the code and schema are compared too.
            return _hashCode == other._hashCode && Code == other.Code && ParametersShema == other.ParametersShema;
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }


    }
}
