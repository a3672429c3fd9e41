/*
 * Exception for failures while loading Profiles.xml, appending the given cause to a fixed message
 * and keeping the underlying error as inner exception.
 */
using System;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	public class ProfilesXmlLoadingException : Exception
	{
		public ProfilesXmlLoadingException(Exception innerException)
			: this("", innerException)
		{
		}

		public ProfilesXmlLoadingException(string cause, Exception innerException)
			: base("Error loading Profiles.xml! " + cause, innerException)
		{
		}
	}
}
