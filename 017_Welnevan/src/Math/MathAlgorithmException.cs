using System;

namespace Welnevan.Math {

	/// <summary>
	/// Represents an error in math computation.
	/// </summary>
	public class MathAlgorithmException : Exception {

		/// <summary>
		/// Initializes a new instance of the <see cref="MathAlgorithmException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner exception.</param>
		public MathAlgorithmException(string message, Exception innerException = null) : base(message, innerException) {
		}

	}

}
