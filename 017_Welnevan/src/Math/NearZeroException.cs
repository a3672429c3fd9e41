/*
 * Plain exception type with a parameterless and a message-taking constructor.
 */
using System;

namespace Welnevan.Math {

	public class NearZeroException : Exception {

		public NearZeroException(string message) : base(message) { }

		public NearZeroException() { }
	}
}
