/*
 * Extends System.Random to build Vect3 and Vect2 values whose components each come from
 * NextDouble, in [0, 1), optionally rounded to a set number of decimal places.
 */
using System;

namespace Welnevan.Math.LinearAlgebra
{
	public static class RandomUtils
	{
	  #region Statics 
		public static Vect3 NextVect3(this Random random, int roundingDigits = int.MaxValue)
		{
			var result = new Vect3(random.NextDouble(), random.NextDouble(), random.NextDouble());

			// int.MaxValue means no rounding; rounding can reach 1, e.g. 0.7 with zero digits
			// becomes 1.0.
			if (roundingDigits != int.MaxValue)
			{
				result.x = System.Math.Round(result.x, roundingDigits);
				result.y = System.Math.Round(result.y, roundingDigits);
				result.z = System.Math.Round(result.z, roundingDigits);
			}
			
			return result;
		}

		public static Vect2 NextVect2(this Random random, int roundingDigits = int.MaxValue)
		{
			var result = new Vect2(random.NextDouble(), random.NextDouble());

			// Same sentinel as NextVect3; Math.Round rejects digit counts outside 0 to 15.
			if (roundingDigits != int.MaxValue)
			{
				result.x = System.Math.Round(result.x, roundingDigits);
				result.y = System.Math.Round(result.y, roundingDigits);
			}

			return result;
		}
	  #endregion
	}
}
