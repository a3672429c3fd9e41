/*
 * Pairs the two 3D intersection points of a trilateration solve, which ToString prints as i1 and
 * i2.
 */
using Welnevan.MathF.LinearAlgebra;
using System;
using System.Runtime.CompilerServices;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
	internal class TrilaterationResult
	{
		public Math.LinearAlgebra.Vect3 Intersection1;
		public Math.LinearAlgebra.Vect3 Intersection2;

		public TrilaterationResult(Math.LinearAlgebra.Vect3 i1, Math.LinearAlgebra.Vect3 i2)
		{
			Intersection1 = i1;
			Intersection2 = i2;
		}

		public override string ToString()
		{
			return string.Format("i1 = {0} i2 = {1}", Intersection1, Intersection2);
		}
	}
}
