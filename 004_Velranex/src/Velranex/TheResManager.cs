using System.Resources;

namespace Velranex
{
    /// <summary>The resources of the VELRANEX assembly.</summary>
    internal static class TheResManager
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager("Velranex.Resources", typeof(TheResManager).Assembly);
    }
}
