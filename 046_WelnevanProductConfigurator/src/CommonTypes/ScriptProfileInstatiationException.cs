/*
 * Exception raised when a profile cannot be built from the given parameters. It derives from
 * ProfileException and appends any additional info right after the fixed message.
 */
using Welnevan.RubyScripting.Utils;
using System;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    public class ScriptProfileInstatiationException : ProfileException
    {
        #region c'tor over c'tor.
        /// <summary>
        /// Chains to the other constructor so the fixed message text lives in one place.
        /// </summary>
        public ScriptProfileInstatiationException(Exception innerException = null) : this("", innerException) { }
        public ScriptProfileInstatiationException(string additionalInfo, Exception innerException = null) :
            base("Can not instantiate Profile object with the given parameters!" + additionalInfo, innerException) { }
        #endregion
    }
}
