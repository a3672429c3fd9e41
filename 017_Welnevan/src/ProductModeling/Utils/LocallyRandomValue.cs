namespace Welnevan.ProductModeling.Utils
{
    /// <summary>
    /// A random range ("lrand") drawn from the randomizer it is given, so its values repeat for
    /// the same seed.
    /// </summary>
    public class LocallyRandomValue : RandomValue
    {
        public LocallyRandomValue(double max) : base(max) { }
        public LocallyRandomValue(double min, double max) : base(min, max) { }

        protected override double GetDoubleValueImpl(ValueRandomizer randomizer) { return GetDoubleValueImpl(randomizer.Random); }

        public override RandomValue ToRadian() { return new LocallyRandomValue(Min * Deg2RadScale, Max * Deg2RadScale); }
        public override RandomValue ToDegree() { return new LocallyRandomValue(Min * Rad2DegScale, Max * Rad2DegScale); }

        public override RandomValue Clone()
        {
            return new LocallyRandomValue(Min, Max);
        }
    }
}
