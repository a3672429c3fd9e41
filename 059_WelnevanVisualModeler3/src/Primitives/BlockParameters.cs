using System;

using Welnevan.MathF;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a set of parameters for a block.
	/// </summary>
	public sealed class BlockParameters : PrimitiveParameters
	{
		/// <summary>
		/// The x extent.
		/// </summary>
		public readonly double A;
		/// <summary>
		/// The y extent.
		/// </summary>
		public readonly double B;
		/// <summary>
		/// The z extent.
		/// </summary>
		public readonly double C;

		/// <summary/>
		public BlockParameters (double a, double b, double c)
		{
			A = a;
			B = b;
			C = c;
		}

		/// <summary/>
		public override bool Equals (object obj)
		{
			BlockParameters op = obj as BlockParameters;
			if (op == null)
				return false;
			// Exact double comparison; 0.1+0.2 and 0.3 count as different blocks.
			return (this.A == op.A && this.B == op.B && this.C == op.C);
		}

		/// <summary/>
		public override int GetHashCode ()
		{
			// Mixes the three extents in order so that swapping A and B usually changes the hash.
			long result = 0;
			result ^= this.A.GetHashCode()+0x9e3779b9+(result << 6)+(result >> 2);
			result ^= this.B.GetHashCode()+0x9e3779b9+(result << 6)+(result >> 2);
			result ^= this.C.GetHashCode()+0x9e3779b9+(result << 6)+(result >> 2);
			// Keeps only the low 32 bits of the mixed value.
			return (int) result;
		}

		/// <summary/>
		public override Welnevan.ProductModeling.LegacyCMF.IObjectManager Manager {
			get { return BlockManager.Instance; }
		}

		/// <summary/>
		protected internal override object CreateExtendedParameters (PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<BlockParameters>(this,ctx);
		}

		/// <summary/>
		protected internal override PrimitiveParameters DuplicateCore ()
		{
			return new BlockParameters(this.A,this.B,this.C);
		}

		/// <summary/>
		public override string ToString ()
		{
			return String.Format("(A={0}, B={1}, C={2})",this.A,this.B,this.C);
		}
	}
}
