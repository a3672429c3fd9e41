using System;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a set of parameters for a sphere.
	/// </summary>
	public sealed class SphereParameters : PrimitiveParameters
	{
		/// <summary>
		/// The radius.
		/// </summary>
		public readonly double Radius;
		/// <summary>
		/// The number of segments around the axis.
		/// </summary>
		public readonly int Resolution;

		/// <summary/>
		public SphereParameters (double radius, int resolution)
		{
			Radius = radius;
			Resolution = resolution;
		}

		/// <summary/>
		public override bool Equals (object obj)
		{
			SphereParameters op = obj as SphereParameters;
			return op != null && this.Radius == op.Radius && this.Resolution == op.Resolution;
		}

		/// <summary/>
		public override int GetHashCode ()
		{
			return HashCodeUtil.Hash(Radius, Resolution);
		}

		/// <summary/>
		public override Welnevan.ProductModeling.LegacyCMF.IObjectManager Manager {
			get { return SphereManager.Instance; }
		}

		/// <summary/>
		protected internal override object CreateExtendedParameters (PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<SphereParameters>(this,ctx);
		}

		/// <summary/>
		protected internal override PrimitiveParameters DuplicateCore ()
		{
			return new SphereParameters(this.Radius,this.Resolution);
		}

		/// <summary/>
		public override string ToString ()
		{
			return String.Format("(Radius={0}, Resolution={1})",this.Radius,this.Resolution);
		}
	}
}
