using System;

namespace Welnevan.Math {

	/// <summary>
	/// Error for a matrix whose determinant is zero, so that it has no inverse.
	/// </summary>
	public class ZeroDeterminantException : Exception {

		public ZeroDeterminantException(string message) : base(message) { }

		public ZeroDeterminantException() { }
	}
}
