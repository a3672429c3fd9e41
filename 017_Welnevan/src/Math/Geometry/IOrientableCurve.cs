using System;

using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Passed to GetNormal to choose which of the two regions the normal refers to.
	/// </summary>
	public enum PlaneRegionKind {
		Interior, 
		Exterior
	}
	
	/// <summary>
	/// interface for any closed geometric object that is orientable (i.e. has
	/// an inner and outer side). At the moment it is assumed that there are exactly
	/// two regions of the plane defined by the curve
	/// </summary>
	public interface IOrientableCurve2 : ICurve2
	{
		/// <summary>
		/// Gets the normal at a given point on the curve and for a given side (inside/outside).
		/// No (well-defined) normal (= null) if the pointOnCurve is not contained in the curve.
		/// </summary>
		/// <value>
		/// The normal.
		/// </value>
		Vect2 GetNormal(Vect2 pointOnCurve, PlaneRegionKind kind);
	}
}
