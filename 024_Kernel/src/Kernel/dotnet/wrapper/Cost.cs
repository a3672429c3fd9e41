namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// One named cost of a cost supplier.
    /// </summary>
    public class Cost
    {
        public Cost(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public double Value { get; }
    }
}
