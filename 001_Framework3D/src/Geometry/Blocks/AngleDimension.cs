/*
 * Dimension that carries a fixed angle: its three base points are NaN, and Value returns the angle
 * passed to the constructor, or 0 after the parameterless one.
 */
using Welnevan.ParametricBlocks;
using Welnevan.Math.LinearAlgebra;


namespace Framework3D.Geometry.Blocks
{
    public class AngleDimension : ParametricObjectDimension
    {
        private double _angleValue;

        public AngleDimension() 
        { }

        public AngleDimension(double angle, ObjectParameter param, ParametricObject obj, bool isLockable=false ,bool isLocked=false )
            : base(Vect3.NaN, Vect3.NaN, Vect3.NaN, param, obj, isLockable , isLocked)
        {
            _angleValue = angle;
        }

        public override double Value
        {
            get
            {
                return _angleValue;
            }
        }

       
    }
}
