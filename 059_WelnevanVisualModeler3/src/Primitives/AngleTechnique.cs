using System;
using System.Text;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Stores a technique of iterative or relative rotation of a contour in subsequent steps
	/// to generate tubes adaptively.
	/// </summary>
	public class AngleTechnique
	{
		/// <summary>
		/// Returns a value indicating whether this object prepresents a single angle or an sequence of angles.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this object provides just a single angle,
		/// <see langword="false"/> otherwise.
		/// </value>
		public bool IsSingle { get; private set; }

		/// <summary>
		/// The single angle (only valid if <see cref="IsSingle"/> is <see langword="true"/>).
		/// </summary>
		public double Angle { get; private set; }

		/// <summary>
		/// The sequence of angles (only available if <see cref="IsSingle"/> is <see langword="false"/>).
		/// </summary>
		public double[] Angles { get; private set; }

		/// <summary>
		/// Instantiates an <see cref="AngleTechnique"/> with a single angle.
		/// </summary>
		/// <param name="angle">A single angle.</param>
		public AngleTechnique (double angle)
		{
			// Angles stays null for a single angle until InitAngles is called.
			this.Angle = angle;
			this.IsSingle = true;
		}

		/// <summary>
		/// Instantiates an <see cref="AngleTechnique"/> with a sequence of angles.
		/// </summary>
		/// <param name="angles">A sequence of angles.</param>
		public AngleTechnique (double[] angles)
		{
			// Copies the caller's array so later changes to it do not alter this technique; a null
			// array throws here.
			Angles = new double[angles.Length];
			angles.CopyTo(Angles,0);
			this.IsSingle = false;
		}

		/// <summary/>
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("(IsSingle=");
			sb.Append(IsSingle);
			sb.Append(", ");
			if (IsSingle) {
				sb.Append("Angle=");
				sb.Append(Angle);
			}
			else {
				sb.Append("Angles={");
				for (int i = 0; i < Angles.Length; i++) {
					sb.Append(Angles[i]);
					if (i < Angles.Length-1)
						sb.Append(", ");
				}
				sb.Append('}');
			}
			sb.Append(')');
			return sb.ToString();
		}

		/// <summary/>
		public override bool Equals (object obj)
		{
			AngleTechnique op = obj as AngleTechnique;
			if (op == null)
				return false;
			// Two single techniques compare only their angle; any Angles filled by InitAngles are
			// ignored.
			if (this.IsSingle && op.IsSingle)
				return (this.Angle == op.Angle);
			if (this.IsSingle != op.IsSingle)
				return false;
			// Reached only when both are sequences, so both Angles arrays are non-null.
			if (this.Angles.Length != op.Angles.Length)
				return false;
			for (int i = 0; i < this.Angles.Length; i++) {
				if (op.Angles[i] != this.Angles[i])
					return false;
			}
			return true;
		}

		/// <summary/>
		public override int GetHashCode ()
		{
			// Hashes only the first angle of a sequence, which is consistent with Equals; an empty
			// sequence throws here.
			return (this.IsSingle? this.Angle.GetHashCode() : this.Angles[0].GetHashCode());
		}

		/// <summary>
		/// Fills all angles in the array with the same angle. Only valid if <see cref="IsSingle"/> is <see langword="true"/>.
		/// </summary>
		/// <param name="angleCount">The number of angles in the array to be filled with the same value.</param>
		public void InitAngles (int angleCount)
		{
			// Does nothing for a sequence; for a single angle it overwrites any earlier Angles
			// array with angleCount copies.
			if (this.IsSingle) {
				Angles = new double[angleCount];
				for (int i = 0; i < angleCount; i++)
					Angles[i] = this.Angle;
			}
		}
	}
}
