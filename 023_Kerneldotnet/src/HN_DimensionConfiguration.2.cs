namespace Kernel.dotnet
{
    public unsafe partial class HN_DimensionConfiguration
    {
        public HN_DimensionConfiguration(H_DimensioningConfig* t)
            : base(t)
        {
            _configuration = t;
        }
    }
}
