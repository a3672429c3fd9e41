/*
 * Exception type whose message is either built from a format string or passed in directly,
 * optionally wrapping an inner exception.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
	using System;
	using System.Globalization;

	public class CMFException : Exception
	{
		/// <summary>
		/// Formats with the invariant culture, so the message text is the same whatever culture the
		/// current thread uses.
		/// </summary>
		public CMFException(string messageFormat, params object[] args)
			: base(string.Format(CultureInfo.InvariantCulture, messageFormat, args))
		{
		}

		public CMFException(string message, Exception innerException = null)
			: base(message, innerException)
		{
		}
	}
}
