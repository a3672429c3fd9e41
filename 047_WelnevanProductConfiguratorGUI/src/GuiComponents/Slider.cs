/*
 * A parameter-bound slider that adds a minimum, maximum and step size to the decimal input base,
 * and it never accepts children. Equality treats each of the three doubles as equal when they
 * differ by less than 0.0001, then defers to the base classes. Cloning copies the three values
 * after the inherited data.
 */
using System;
using System.Linq;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Slider : DecimalComponentBase, IEquatable<Slider>
    {
        public double Min { get; private set; }
        public double Max { get; private set; }
        public double StepSize { get; private set; }

        public Slider() : base() { }

        public Slider(NamedParameterIndex parameterRef, double min, double max, int x, int y, int width, int height, int decimalValue, double stepSize)
            : base(parameterRef, x, y, width, height, decimalValue)
        {
            Min = min;
            Max = max;
            StepSize = stepSize;
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("Slider cannot have children.");
        }

        protected override GuiObject CreateClone()
        {
            return new Slider();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Slider)original;
            this.Min = source.Min;
            this.Max = source.Max;
            this.StepSize = source.StepSize;
        }

        public override bool Equals(object obj)
        {
            Slider o = obj as Slider;
            return (o != null) && Equals(o);
        }

        public bool Equals(Slider other)
        {
            // Example: Min values of 0 and 0.00005 count as equal, while 0 and 0.0002 do not.
            return NearZero(this.Min - other.Min) 
                && NearZero(this.Max - other.Max) 
                && NearZero(this.StepSize - other.StepSize)
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Each value's hash is folded in as hash = 29 * hash + next, so Min, Max and StepSize
            // all affect the result and their order matters.
            int hash = Min.GetHashCode();
            hash = (29 * hash) + Max.GetHashCode();
            hash = (29 * hash) + StepSize.GetHashCode();
            return hash;
        }

        private static bool NearZero(double value, double eps = 0.0001)
        {
            return System.Math.Abs(value) < 0.0001;
        }
    }
}
