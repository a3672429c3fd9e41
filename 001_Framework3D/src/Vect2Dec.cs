/*
 * A mutable two-component decimal vector with component-wise addition, subtraction and negation,
 * scalar multiplication and division, and a length and normalization computed through the decimal
 * Newton square root at a fixed tolerance. Normalize rescales the vector in place, while
 * Normalized returns a new vector and leaves this one unchanged.
 */
using System;


namespace Framework3D
{
	public  struct Vect2Dec
	{
		public  decimal x, y;

		public Vect2Dec(Vect2Dec v)
		{
            x = v.x;
            y = v.y;
        }

		public Vect2Dec(Welnevan.Math.LinearAlgebra.Vect2 v)
		{
			this.x = (decimal)v.x;
			this.y = (decimal)v.y;
		}

		public Vect2Dec(decimal x, decimal y)
		{
            this.x = x;
            this.y = y;
        }
		public static Vect2Dec operator +(Vect2Dec v1, Vect2Dec v2)
		{
			return new Vect2Dec(v1.x+v2.x,v1.y+v2.y);
		}

		public static Vect2Dec operator - (Vect2Dec v1, Vect2Dec v2)
		{
            return new Vect2Dec(v1.x-v2.x, v1.y-v2.y);
		}

		public static Vect2Dec operator *(Vect2Dec v, decimal s)
		{
			return new Vect2Dec(v.x*s,v.y*s);
		}

		public static Vect2Dec operator *(decimal s,Vect2Dec v)
		{
			return new Vect2Dec(v.x*s,v.y*s);
		}

		public static Vect2Dec operator /(Vect2Dec v, decimal d)
		{
			return new Vect2Dec(v.x/d,v.y/d);
		}

		public static Vect2Dec operator -(Vect2Dec v)
		{
			return new Vect2Dec(-v.x,-v.y);
		}
		 
		public void Normalize()
		{
			// For a zero vector the square root returns 0, so this division throws
			// DivideByZeroException.
			decimal D = new decimal(1)/ExtendMath.Sqrt(x*x+y*y,0.000000000000000000000001M);
			this.x*=D;
			this.y*=D;
        }
        public Vect2Dec Normalized
        {
            get
            {
                decimal D = new decimal(1) / ExtendMath.Sqrt(x * x + y * y, 0.000000000000000000000001M);
                return new Vect2Dec(this.x * D, this.y * D);
            }
        }

        /// <summary>
        /// Example: for (3, 4), x*x + y*y is 25 and the length is 5.
        /// </summary>
        public decimal Length
		{
			get {return ExtendMath.Sqrt(x*x+y*y,0.000000000000000000000001M); }
		}

	}
}
