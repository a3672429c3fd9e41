namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A static line load.
    /// </summary>
    public class StaticLoadLine : StaticLoad
    {
        public unsafe StaticLoadLine(H_StaticLineLoad* t)
            : base((H_StaticLoad*)t)
        {
        }
    }
}
