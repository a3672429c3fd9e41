using System;

using Welnevan.MathF.Extrusion;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a set of parameters for a prism.
	/// </summary>
	public sealed class PrismParameters : PrimitiveParameters
	{
		/// <summary>
		/// The base profile of the prism.
		/// </summary>
		public readonly IProfileShape BaseShape;

		/// <summary>
		/// The height of the prism.
		/// </summary>
		public readonly double Height;

		/// <summary/>
		public PrismParameters (IProfileShape baseShape, double height)
		{
			// Only the shape is checked; any height, including zero or negative, is accepted.
			if (baseShape == null)
				throw new ArgumentNullException("baseShape");
			this.BaseShape = baseShape;
			this.Height = height;
		}

		/// <summary/>
		public override bool Equals (object obj)
		{
			PrismParameters op = obj as PrismParameters;
			if (op == null)
				return false;
			// Relies on the profile type's own Equals; exact double comparison on the height.
			return (this.Height == op.Height && this.BaseShape.Equals(op.BaseShape));
		}

		/// <summary/>
		public override int GetHashCode ()
		{
			// Standard ×31 mix; the multiplication overflows silently in unchecked context.
			return this.BaseShape.GetHashCode()*31+this.Height.GetHashCode();
		}

		/// <summary/>
		protected internal override PrimitiveParameters DuplicateCore ()
		{
			// The duplicate shares the same profile instance rather than copying it.
			return new PrismParameters(this.BaseShape,this.Height);
		}

		/// <summary/>
		protected internal override object CreateExtendedParameters (PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<PrismParameters>(this,ctx);
		}

		/// <summary/>
		public override Welnevan.ProductModeling.LegacyCMF.IObjectManager Manager {
			get { return PrismManager.Instance; }
		}

		/// <summary/>
		public override string ToString ()
		{
			return String.Format("(Profile={0}, Height={1})",this.BaseShape,this.Height);
		}
	}
}
