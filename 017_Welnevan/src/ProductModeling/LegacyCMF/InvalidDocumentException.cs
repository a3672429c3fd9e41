/*
 * Exception for a document whose format is invalid, naming the document id and keeping the cause.
 */
using System;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class InvalidDocumentException : Exception
	{
		public InvalidDocumentException(string id, Exception inner) :
			base(string.Format("Document <{0}> format is invalid !", id), inner)
		{
		}
	}
}
