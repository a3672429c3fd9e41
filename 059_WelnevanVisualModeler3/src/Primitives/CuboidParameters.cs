/*
 * Holds a rectangle and a thickness as the parameters of a cuboid primitive. Instances compare by
 * value. Equals and GetHashCode use the same two fields, so equal instances get equal hashes. The
 * Manager property ties the parameters to CuboidManager.Instance, and DuplicateCore builds a new
 * instance from the same two values.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling.LegacyCMF;
using System;
namespace Welnevan.VisualModeler3.Primitives
{
	public sealed class CuboidParameters : PrimitiveParameters
	{
		public readonly RectangleShape Rectangle;
		public readonly Double Thickness;

		public CuboidParameters(RectangleShape rectangle, Double thickness)
		{
			Rectangle = rectangle;
			Thickness = thickness;
		}

		public override bool Equals(object obj)
		{
			var second = obj as CuboidParameters;
			// Null, or any object that is not a CuboidParameters, is never equal.
			if (second == null)
				return false;

			return Rectangle.Equals(second.Rectangle) && Thickness == second.Thickness;
		}

		public override int GetHashCode()
		{
			// Because hash starts at zero, both shift terms add nothing in the first step, so hash
			// becomes Rectangle's hash plus the constant. The int plus the uint literal widens to
			// long, so this sum cannot overflow.
			Int64 hash = 0;

			// Similar to boost::hash_combine
			hash ^= unchecked(
				Rectangle.GetHashCode() + 0x9e3779b9
				+ (hash << 6)
				+ (hash >> 2)
			);

			// The second step mixes Thickness's hash with shifts of the first result. The cast
			// keeps only the low 32 bits of the 64-bit value.
			return (int)(hash ^ unchecked(
				Thickness.GetHashCode() + 0x9e3779b9
				+ (hash << 6)
				+ (hash >> 2)
			));
		}

		public override IObjectManager Manager
		{
			get { return CuboidManager.Instance; }
		}

		protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<CuboidParameters>(this, ctx);
		}

		protected internal override PrimitiveParameters DuplicateCore()
		{
			return new CuboidParameters(Rectangle, Thickness);
		}

		public override string ToString()
		{
			return string.Format("Rectangle={0}, Thickness={1}", Rectangle, Thickness);
		}
	}
}
