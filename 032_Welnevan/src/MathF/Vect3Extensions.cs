/*
 * Converts a Vect3 into a Vect3F through the Vect3F constructor that takes one.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF
{
    public static class Vect3Extensions
    {
        public static Vect3F ToVect3F(this Vect3 v)
        {
            return new Vect3F(v);
        }
    }
}
