/*
 * Exceptions for CSG cases the code cannot handle; the nonmanifold subtype fixes its own message,
 * so callers pass none.
 */
using System;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG {
	/// <summary>Usually indicates a nonmanifold geometry. </summary>
	public class UnsupportedCSGCaseException : Exception {
		public UnsupportedCSGCaseException(String message) : base(message) { }
	}

	public class NonmanifoldCSGResultException : UnsupportedCSGCaseException {
		public NonmanifoldCSGResultException() : base("The given CSG case is not supported, because it would result a nonmanifold geometry!") {

		}
	}
}
