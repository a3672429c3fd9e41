/*
 * Exception raised when a path cannot be built from the given parameters; any additional info is
 * appended directly after the fixed message, and an inner exception may be attached.
 */
using Welnevan.RubyScripting.Utils;
using System;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    public class ScriptPathInstatiationException : Exception
    {
        #region c'tor over c'tor.
        /// <summary>
        /// Chains to the other constructor so the fixed message is built in one place.
        /// </summary>
        public ScriptPathInstatiationException(Exception innerException = null) : this("", innerException) { }
        public ScriptPathInstatiationException(string additionalInfo, Exception innerException = null) :
            base("Can not instantiate Path object with the given parameters!" + additionalInfo, innerException) { }
        #endregion
    }
}
