/*
 * Reports a failure while writing a script's change back to a parameter, naming the parameter and
 * keeping the cause.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.RubyScripting
{
	public class ParameterUpdateException : Exception {
		public ParameterUpdateException(ParameterInstance parameter, Exception innerException = null)
			: base(string.Format("Error updating parameter {0}!", parameter.Name), innerException) {
			
		}
	}
}
