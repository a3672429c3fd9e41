namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// One named LCA indicator value of an EPD.
    /// </summary>
    public class LCAValue
    {
        public LCAValue(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public double Value { get; }
    }
}
