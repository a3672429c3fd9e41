/*
 * Exception naming the profile that failed; the id is both formatted into the message and kept in
 * ProfileId.
 */
using System;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	public class ResourceProfileException : Exception
	{
		public string ProfileId { get; private set; }
		public ResourceProfileException(string profileId, Exception innerException = null) : base(string.Format("Error in profile {0}!", profileId), innerException)
		{
			this.ProfileId = profileId;
		}
	}
}
