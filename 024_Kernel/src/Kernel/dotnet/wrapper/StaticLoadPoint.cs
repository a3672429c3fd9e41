namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A static point load.
    /// </summary>
    public class StaticLoadPoint : StaticLoad
    {
        public unsafe StaticLoadPoint(H_StaticPointLoad* t)
            : base((H_StaticLoad*)t)
        {
        }
    }
}
