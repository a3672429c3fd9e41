/*
 * Base for balustrading blocks that climb or descend over stairs. Its two parameters are a signed
 * Height and a NumberOfSteps, and the step size and slope are derived from them together with
 * StepLength from the subclass. The parameter getters and setter handle only those two parameters
 * and throw for any other.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public abstract class BalustradingStairBlock : BalustradingBlock
    {
        /// <summary>
        /// Static and writable, and read only in the constructor, so changing it affects only
        /// blocks built afterwards.
        /// </summary>
        public static double DefaultStepHeight = 160.0;

        public double Height { get; protected set; }
        public int NumberOfSteps { get; protected set; }

        public bool HaveStairs { get; protected set; }

        public readonly double HeightMinVal = -10000;
        public readonly double HeightMaxVal = 10000;

        public override bool HasStairComponent
        {
            get { return true; }
        }

        public abstract double StepLength
        {
            get;
        }

        public virtual double StepHeight
        {
            // Uses the absolute value, so a negative (downward) Height still gives a positive
            // step. With the defaults, 2000 / 12 ≈ 166.7.
            get { return System.Math.Abs(Height) / NumberOfSteps; }
        }

        public double HalfStepLength
        {
            get { return StepLength * 0.5; }
        }

        public double StairAngle
        {
            // Slope in radians from rise over run; Atan2 keeps the result defined even if
            // StepLength is zero.
            get { return System.Math.Atan2(StepHeight, StepLength); }
        }

        public virtual bool IsConnectedOnLeft
        {
            get { return false; }
        }
        public virtual bool IsConnectedOnRight
        {
            get { return false; }
        }

        /// <summary>
        /// Example: Height 2000 and DefaultStepHeight 160 give floor(12.5) = 12 steps. The count is
        /// computed only here, so later Height changes do not recompute it.
        /// </summary>
        public BalustradingStairBlock(IViewContext pViewContext = null) : base(pViewContext)
        {
            Height = 2000;
            NumberOfSteps = (int)System.Math.Floor(Height / DefaultStepHeight);
            HaveStairs = true;
        }

        #region Get/Set
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Height:
                    return HeightMinVal;
                case ObjectParameter.NumberOfSteps:
                    // Boxed as int, matching the unboxing in SetParameterImpl.
                    return 1;
                default:
                    throw new Exception("StairBlock has no such parameter.");
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Height:
                    return HeightMaxVal;
                case ObjectParameter.NumberOfSteps:
                    return int.MaxValue;
                default:
                    throw new Exception("StairBlock has no such parameter.");
            }
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Height:
                    return Height;
                case ObjectParameter.NumberOfSteps:
                    return NumberOfSteps;
                default:
                    throw new Exception("StairBlock has no such parameter.");
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> ret = new Dictionary<ObjectParameter, object>();
            ret.Add(ObjectParameter.Height, Height);
            ret.Add(ObjectParameter.NumberOfSteps, NumberOfSteps);
            return ret;
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch(param)
            {
                case ObjectParameter.Height:
                    // Unboxes exactly, so the value must be a boxed double; a boxed int makes the
                    // cast throw. Likewise NumberOfSteps needs a boxed int.
                    Height = (double)value;
                    break;
                case ObjectParameter.NumberOfSteps:
                    NumberOfSteps = (int)value;
                    break;
                default:
                    throw new Exception("StairBlock has no such parameter.");
            }
        }
        #endregion
    }
}
