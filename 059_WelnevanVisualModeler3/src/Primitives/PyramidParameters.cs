/*
 * Holds the readonly inputs of a pyramid, namely a profile shape, a height and a 2D apex, and
 * links them to PyramidManager.Instance through Manager. Equality compares height and apex within
 * ApproximateComparer's tolerance. CreateExtendedParameters wraps the object together with the
 * evaluation context's settings, for use by Evaluate in the base class.
 */
using Welnevan;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling.LegacyCMF;
using System;

namespace Welnevan.VisualModeler3.Primitives
{
	public sealed class PyramidParameters : PrimitiveParameters
	{
		public readonly IProfileShape BaseShape;
		public readonly double Height;
		public readonly Vect2 Apex;

		public PyramidParameters( IProfileShape baseShape, double height, Vect2 apex )
		{
			if( baseShape == null ) throw new ArgumentNullException( "baseShape" );

			BaseShape = baseShape;
			Height = height;
			Apex = apex;
		}

		public override bool Equals( object obj )
		{
			var other = obj as PyramidParameters;
			if( other != null )
			{
				var comparer = ApproximateComparer.Default;
				// Height and Apex are compared within a tolerance, so GetHashCode leaves them
				// out.
				return comparer.Equals( Height, other.Height ) && comparer.Equals( Apex, other.Apex ) && BaseShape.Equals( other.BaseShape );
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return BaseShape.GetHashCode();
		}

		protected internal override PrimitiveParameters DuplicateCore()
		{
			// The copy shares the same BaseShape reference.
			return new PyramidParameters( BaseShape, Height, Apex );
		}

		protected internal override object CreateExtendedParameters( PrimitiveEvaluationContext ctx )
		{
			return new _ExtendedPrimitiveParameters<PyramidParameters>( this, ctx );
		}

		public override IObjectManager Manager
		{
			get { return PyramidManager.Instance; }
		}

		public override string ToString()
		{
			return String.Format( "(Profile={0}, Height={1}), Apex={2}", BaseShape, Height, Apex );
		}
	}
}
